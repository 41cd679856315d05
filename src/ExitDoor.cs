/*
 * Defines an empty collision handler, so touching it does nothing.
 */
using UnityEngine;

public class ExitDoor : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D col) {
    }
}
