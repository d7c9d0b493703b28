// Stand-in for the Anti-Cheat Toolkit's ObscuredBool: here it holds the bool plainly.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredBool
	{
		private readonly bool _value;

		private ObscuredBool (bool value)
		{
			_value = value;
		}

		public static implicit operator ObscuredBool (bool value) => new ObscuredBool(value);
		public static implicit operator bool (ObscuredBool value) => value._value;
	}
}
