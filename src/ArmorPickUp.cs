/*
 * Attaches no behaviour, because Start and Update are both empty.
 */
using UnityEngine;

public class ArmorPickUp : MonoBehaviour
{
    void Start(){
        
    }
    void Update() {
        
    }
}
