// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredString: a class holding the string in plain memory;
// a null string converts to a null ObscuredString and back, == compares the held strings.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        private readonly string value;

        private ObscuredString(string value) { this.value = value; }

        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
        public static implicit operator string(ObscuredString value) => value?.value;

        public static bool operator ==(ObscuredString a, ObscuredString b) => a?.value == b?.value;
        public static bool operator !=(ObscuredString a, ObscuredString b) => !(a == b);

        public bool Equals(ObscuredString other) => other != null && value == other.value;
        public override bool Equals(object obj) => obj is ObscuredString o && Equals(o);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value;
    }
}
