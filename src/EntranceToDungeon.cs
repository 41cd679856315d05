/*
 * Acts as a door: when useable and the player is within dis it shows display, and F loads scene.
 * Going to the Hub also advances Stage and clears locked, so a new weapon can be bought.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class EntranceToDungeon : MonoBehaviour
{
    public float dis;
    public TextMeshPro text;
    public bool useable; public string scene; public string display;
    void Update(){
        if (Vector2.Distance(gameObject.transform.position, PlayerVariables.Player.transform.position) <= dis && useable) {
            text.text = display;
            if (Input.GetKeyDown("f")) {
                if(scene == "Hub"){
                    PlayerVariables.Stage += 1;
                    PlayerVariables.locked = false;
                }
                SceneManager.LoadScene(scene);
            }
        }
        else {
            text.text = "";
        }
    }
}
