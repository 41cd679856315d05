/*
 * Runs a proximity dialogue. While the player stands within dis, each F press moves to the next
 * entry of say and types it into texty one character every 0.05 seconds. disObj shows only once
 * the first line has been passed.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Cat : MonoBehaviour
{
    public int line;
    public string[] say;
    public TextMeshPro texty;
    public float dis;
    public GameObject disObj;
    void Update() {
        if(Vector2.Distance(gameObject.transform.position, PlayerVariables.Player.transform.position) <= dis){
            if(line > 0){
                disObj.SetActive(true);
            }
            if (Input.GetKeyDown("f") && line < say.Length - 1) {
                // Stopping the running typing coroutine keeps two lines from interleaving when F
                // is pressed mid-line.
                StopAllCoroutines();
                line += 1;
                texty.text = "";
                StartCoroutine(writeText());
            }
        }
        else{
            disObj.SetActive(false);
        }
    }

    System.Collections.IEnumerator writeText() {
        char[] temp = say[line].ToCharArray();
        for (int i = 0; i <= temp.Length - 1; i++) {
            texty.text += temp[i];
            yield return new WaitForSeconds(0.05f);
        }
    }
}
