// Stand-in for the Unity 4 engine: RequireComponent (AddComponent adds the required component first).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type Internal_Type;
		public RequireComponent(Type requiredComponent) { Internal_Type = requiredComponent; }
	}
}
