using UnityEngine;

/// <summary>
/// Holds sprite arrays to be assigned in the inspector.
/// </summary>
public class InputItems : MonoBehaviour
{
    public Sprite[] weapons;
    public Sprite[] potions;
    public Sprite[] armor;
}
