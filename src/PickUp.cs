/*
 * Offers a weapon whose damage is a random equation chosen by PlayerVariables.Stage. Start rolls
 * the numbers, and Update shows cost and equation near the player while locked is false, or Ex
 * once a weapon is bought. A click within range with enough money pays, hands the numbers to
 * CalcDamage and locks further purchases.
 */
using UnityEngine;
using TMPro;

public class PickUp : MonoBehaviour {
    public TextMeshPro cost;
    public TextMeshPro equation;
    public string disEquation;
    public float dis;
    public int Cost;
    public float[] data = new float[100];
    public GameObject Ex;
    public GameObject coin;
    void Start() {
        stagecalc();
    }
    void Update() {
        if (Vector2.Distance(gameObject.transform.position, PlayerVariables.Player.transform.position) <= dis && !PlayerVariables.locked) {
            cost.text = Cost.ToString();
            equation.text = disEquation;
            coin.SetActive(true);
        }
        else {
            coin.SetActive(false);
            cost.text = "";
            equation.text = "";
        }
        if (Vector2.Distance(gameObject.transform.position, PlayerVariables.Player.transform.position) <= dis && PlayerVariables.locked) {
            Ex.SetActive(true);
        }
        else {
            Ex.SetActive(false);
        }
    }
    void OnMouseDown(){
        if (Vector2.Distance(gameObject.transform.position, PlayerVariables.Player.transform.position) <= dis && !PlayerVariables.locked && PlayerVariables.money >= Cost) {
            PlayerVariables.money -= Cost;
            // Assigning the array makes CalcDamage.saved refer to this data, which CalculateDmg
            // then reads for the current stage.
            CalcDamage.saved = data;
            PlayerVariables.currentDmg = CalcDamage.CalculateDmg(PlayerVariables.Stage);
            PlayerVariables.locked = true;
            PlayerVariables.Weapon = 1;
            Destroy(gameObject);
        }
    }
    private void stagecalc() {
        switch (PlayerVariables.Stage) {
            case 1:
                // Integer Random.Range excludes 9, so each number is 1..8; any stage other than 1
                // or 2 leaves data at zero.
                data[1] = Random.Range(1, 9);
                data[2] = Random.Range(1, 9);
                disEquation = data[1].ToString() + " + " + data[2].ToString();
                break;
            case 2:
                data[1] = Random.Range(1, 9);
                data[2] = Random.Range(1, 9);
                data[3] = Random.Range(1, 9);
                // data[4] repeats data[2]; for 3, 4, 2, 4, 5 the damage is (3*4)^2 + 2*4 + 5 =
                // 157.
                data[4] = data[2];
                data[5] = Random.Range(1, 9);
                disEquation = "(" + data[1].ToString() + " * " + data[2].ToString() + ") ^ 2 + (" + data[3].ToString() + " * " + data[4].ToString() + ") + " + data[5].ToString();
                break;
        }
    }
}
