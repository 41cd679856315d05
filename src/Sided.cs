/*
 * UI callbacks that set Movement.side like Side does, also logging each call.
 */
using UnityEngine;

public class Sided : MonoBehaviour
{
    public void Left(){
        Movement.side = true;
        Debug.Log("sent Left");
    }
    public void Right(){
        Movement.side = false;
        Debug.Log("sent Right");
    }
}
