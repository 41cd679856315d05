/*
 * Sells one random potion: Start picks an index 1..9 into CalcDamage.Potions. While the player is
 * within dis it shows cost and potion name, and F with enough money pays, sets
 * PlayerVariables.Potion and destroys the pickup.
 */
using UnityEngine;
using TMPro;

public class PotionPickUp : MonoBehaviour
{
    public TextMeshPro cost;
    public TextMeshPro equation;
    public float dis;
    public int Cost;
    public int potion;
    void Start() {
        stagecalc();
    }
    void Update() {
        if (Vector2.Distance(gameObject.transform.position, PlayerVariables.Player.transform.position) <= dis) {
            cost.text = Cost.ToString();
            equation.text = CalcDamage.Potions[potion].name;
            if (Input.GetKeyDown("f") && PlayerVariables.money >= Cost) {
                PlayerVariables.money -= Cost;
                PlayerVariables.Potion = potion;
                Destroy(gameObject);
            }
        }
        else {
            cost.text = "";
            equation.text = "";
        }
    }
    private void stagecalc() {
        potion = Random.Range(1, 10);
    }
}
