// Stand-in for CodeStage Anti-Cheat's obscured types: the value is kept masked with a random key
// and converts to and from the plain type implicitly. The public fields are what JsonUtility saves.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		static readonly Random s_random = new Random();

		public int key;
		public int masked;

		ObscuredInt(int value)
		{
			key = s_random.Next();
			masked = value ^ key;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.masked ^ value.key; }

		public override string ToString() { return ((int)this).ToString(); }
	}

	[Serializable]
	public sealed class ObscuredString
	{
		static readonly Random s_random = new Random();

		public int key;
		public int[] masked;

		public ObscuredString() { }

		ObscuredString(string value)
		{
			key = s_random.Next(1, 0xFFFF);
			masked = Array.ConvertAll(value.ToCharArray(), c => c ^ key);
		}

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value?.ToString(); }

		public override string ToString() { return masked == null ? null : new string(Array.ConvertAll(masked, m => (char)(m ^ key))); }
	}
}
