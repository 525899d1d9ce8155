// Stand-in for the UnityScript/Boo runtime: UnityScript.Lang.UnityBuiltins, the global functions of UnityScript.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
