using UnityEngine;

/// <summary>
/// Returning to the hub lets the shop sell again.
/// </summary>
public class HubSpawn : MonoBehaviour
{
    void Start(){
        PlayerVariables.locked = false;
    }
}
