// Stand-in for CodeStage Anti-Cheat's ObscuredInt: holds the int masked with a random key, so its bytes in memory are not the plain value; converts to and from int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private int _cryptoKey;
        private int _hiddenValue;

        private ObscuredInt(int value)
        {
            _cryptoKey = Random.Shared.Next();
            _hiddenValue = value ^ _cryptoKey;
        }

        /// <summary>Masks the same value again with a new key.</summary>
        public void RandomizeCryptoKey()
        {
            this = new ObscuredInt(this);
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value._hiddenValue ^ value._cryptoKey;
        }
    }
}
