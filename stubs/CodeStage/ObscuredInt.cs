// Replacement for the anti-cheat package's ObscuredInt: the value is held XOR a random key, never as itself.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int cryptoKey;
        readonly int hiddenValue;

        ObscuredInt(int value)
        {
            cryptoKey = Random.Shared.Next();
            hiddenValue = value ^ cryptoKey;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.hiddenValue ^ value.cryptoKey;
        }

        public static ObscuredInt operator ++(ObscuredInt value)
        {
            return (int)value + 1;
        }

        public static ObscuredInt operator --(ObscuredInt value)
        {
            return (int)value - 1;
        }

        public override string ToString()
        {
            return ((int)this).ToString();
        }
    }
}
