/*
 * Has no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Test : MonoBehaviour
{
    
}
