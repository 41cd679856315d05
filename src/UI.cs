/*
 * Each frame shows alive enemies and money, and scales bar by the health fraction, so 3 of 5
 * health gives 0.6.
 */
using UnityEngine;
using TMPro;

public class UI : MonoBehaviour
{
    public TextMeshProUGUI coins;
    public TextMeshProUGUI enemies;
    public GameObject bar;
    void Update()
    {
        enemies.text = EnemeySpawner.alive.ToString();
        coins.text = PlayerVariables.money.ToString();
        bar.transform.localScale = new Vector2(1f/PlayerVariables.maxhealth * PlayerVariables.health, 1);
    }
}
