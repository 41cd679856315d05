/*
 * Has empty Start and Update methods, so it adds no behaviour.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
    void Start(){
        
    }
    void Update(){
        
    }
}
