// Stand-in for CodeStage Anti-Cheat's ObscuredFloat: holds the float masked with a random key, so its bytes in memory are not the plain value; converts to and from float.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat
    {
        private int _cryptoKey;
        private int _hiddenValue;

        private ObscuredFloat(float value)
        {
            _cryptoKey = Random.Shared.Next();
            _hiddenValue = BitConverter.SingleToInt32Bits(value) ^ _cryptoKey;
        }

        /// <summary>Masks the same value again with a new key.</summary>
        public void RandomizeCryptoKey()
        {
            this = new ObscuredFloat(this);
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return BitConverter.Int32BitsToSingle(value._hiddenValue ^ value._cryptoKey);
        }
    }
}
