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

    public static float CalculateDmg(int stage) {
        // Only stage 1 has a formula, the sum of slots 1 and 2; every other stage gets 0.
        if (stage == 1) {
            return saved[1] + saved[2];
        }
        else {
            return 0;
        }
    }
}
