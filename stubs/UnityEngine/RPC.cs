// Stand-in for the Unity 4 engine: the [RPC] attribute, marking a method NetworkView.RPC may call.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute
	{
	}
}
