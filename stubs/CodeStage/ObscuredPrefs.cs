// Replacement for the anti-cheat package's ObscuredPrefs: ints kept in PlayerPrefs XOR a key made from their name.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static int GetInt(string key)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) ^ KeyFor(key) : 0;
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value ^ KeyFor(key));
        }

        static int KeyFor(string key)
        {
            int hash = 0x2F6A91C3;
            foreach (char c in key)
            {
                hash = hash * 31 + c;
            }
            return hash;
        }
    }
}
