using UnityEngine;

/// <summary>
/// Static tables for weapon values and potions.
/// </summary>
public class CalcDamage : MonoBehaviour
{
    public static float[] saved = new float[100];

    public struct potionInfo{
        public string name;
        public int val;
        public float CoolDown; public float Duration;
    }

    public static potionInfo[] Potions = new potionInfo[100];

    static CalcDamage() {
        string[] names = {"", "Healing", "Swiftness", "Strength", "Iron Skin", "Regeneration", "Fury", "Luck", "Greed", "Vigour"};
        for (int i = 1; i <= 9; i++) {
            Potions[i].name = names[i];
        }
    }

    public static float CalculateDmg(int stage) {
        // Stage 1 is the sum of slots 1 and 2, stage 2 is (a * b) ^ 2 + (c * d) + e over slots
        // 1..5, as PickUp shows them; every other stage gets 0.
        if (stage == 1) {
            return saved[1] + saved[2];
        }
        else if (stage == 2) {
            return (saved[1] * saved[2]) * (saved[1] * saved[2]) + saved[3] * saved[4] + saved[5];
        }
        else {
            return 0;
        }
    }
}
