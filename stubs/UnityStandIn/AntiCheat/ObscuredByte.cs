// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredByte: holds the byte in plain memory (no memory-hack guard).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredByte : IEquatable<ObscuredByte>
    {
        private readonly byte value;

        private ObscuredByte(byte value) { this.value = value; }

        public static implicit operator ObscuredByte(byte value) => new ObscuredByte(value);
        public static implicit operator byte(ObscuredByte value) => value.value;
        /// <summary>
        /// Only ++ exists here; the toolkit's ObscuredByte also defines --.
        /// </summary>
        public static ObscuredByte operator ++(ObscuredByte a) => new ObscuredByte((byte)(a.value + 1));

        public bool Equals(ObscuredByte other) => value == other.value;
        public override bool Equals(object obj) => obj is ObscuredByte o && value == o.value;
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
    }
}
