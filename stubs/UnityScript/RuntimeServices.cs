// Stand-in for the UnityScript/Boo runtime: Boo.Lang.Runtime.RuntimeServices, the dynamic helpers compiled scripts call.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Converts a value to the given type: as is when it already is one, numbers by value,
		// else through a user-defined implicit or explicit conversion of either type.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
				return Convert.ChangeType(value, toType);
			MethodInfo conversion = FindConversion(toType, value.GetType(), toType) ?? FindConversion(value.GetType(), value.GetType(), toType);
			if (conversion != null)
				return conversion.Invoke(null, new object[] { value });
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
		}

		static MethodInfo FindConversion(Type owner, Type from, Type to)
		{
			foreach (MethodInfo method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if ((method.Name == "op_Implicit" || method.Name == "op_Explicit") && method.ReturnType == to
					&& method.GetParameters()[0].ParameterType.IsAssignableFrom(from))
					return method;
			}
			return null;
		}

		// Equality as the script wrote `==`: a type's own == operator first (so a destroyed engine
		// object equals null), numbers by value, else Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			MethodInfo op = FindEquality(lhs, rhs);
			if (op != null)
				return (bool)op.Invoke(null, new object[] { lhs, rhs });
			if (lhs == null || rhs == null)
				return false;
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			return lhs.Equals(rhs);
		}

		static MethodInfo FindEquality(object lhs, object rhs)
		{
			foreach (object side in new object[] { lhs, rhs })
			{
				if (side == null)
					continue;
				foreach (MethodInfo method in side.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
				{
					if (method.Name != "op_Equality")
						continue;
					ParameterInfo[] parameters = method.GetParameters();
					if (Accepts(parameters[0].ParameterType, lhs) && Accepts(parameters[1].ParameterType, rhs))
						return method;
				}
			}
			return null;
		}

		static bool Accepts(Type type, object value)
		{
			return value == null ? !type.IsValueType : type.IsInstanceOfType(value);
		}

		static bool IsNumber(object value)
		{
			switch (Type.GetTypeCode(value.GetType()))
			{
			case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
			case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
			case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
				return true;
			}
			return false;
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
