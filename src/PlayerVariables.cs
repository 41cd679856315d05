/*
 * Static player state shared by every script across scene loads: money, stage, health, chosen
 * items, current damage, and the locked and combat flags.
 */
using UnityEngine;

public class PlayerVariables : MonoBehaviour{
    public static GameObject Player;
    public static int money = 10;
    public static int Stage = 1;
    public static int health = 5; public static int maxhealth = 5;

    public static float currentDmg = 2;
    public static int Potion; public static int Armor; public static int Weapon;
    public static float[] CurrentValues;
    public static bool locked;
    public static bool combat;
}
