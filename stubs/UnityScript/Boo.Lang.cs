// Stand-in for the UnityScript/Boo runtime: the Boo.Lang namespace, which some scripts import without using any of it.
namespace Boo.Lang
{
	internal static class Namespace
	{
	}
}
