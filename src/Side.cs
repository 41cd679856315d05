/*
 * UI callbacks that set Movement.side; Left makes the player face mirrored.
 */
using UnityEngine;

public class Side : MonoBehaviour
{
    public void Left(){
        Movement.side = true;
    }
    public void Right(){
        Movement.side = false;
    }
}
