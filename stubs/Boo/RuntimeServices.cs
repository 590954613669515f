// Stand-in for Boo's runtime: Boo.Lang.Runtime.RuntimeServices, the late-bound operations
// (slicing, operators, conversions, reflection member access) the ported UnityScript code calls.
// Written for this port from the callers; not the original.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Reflection;
using JsArray = UnityScript.Lang.Array;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance |
			BindingFlags.Static | BindingFlags.DeclaredOnly;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static readonly ConcurrentDictionary<(string, Type, Type), MethodInfo> operators = new();
		static readonly ConcurrentDictionary<(Type, string), MemberInfo> members = new();

		// ---- slicing: target[index] ----

		public static object GetSlice(object target, string member, object[] args)
		{
			if (!string.IsNullOrEmpty(member)) target = GetProperty(target, member);
			switch (target)
			{
				case JsArray a when args.Length == 1: return a[UnboxInt32(args[0])];
				case string s when args.Length == 1: return s[UnboxInt32(args[0])];
				case System.Array sa: return sa.GetValue(args.Select(UnboxInt32).ToArray());
				case IList l when args.Length == 1: return l[UnboxInt32(args[0])];
			}
			return CallBest(target, Indexers(target, args.Length, true), args, "get indexer");
		}

		// The last of args is the value; the ones before it are the indices.
		public static object SetSlice(object target, string member, object[] args)
		{
			if (!string.IsNullOrEmpty(member)) target = GetProperty(target, member);
			object value = args[args.Length - 1];
			object[] index = args.Take(args.Length - 1).ToArray();
			switch (target)
			{
				case JsArray a when index.Length == 1: a[UnboxInt32(index[0])] = value; return value;
				case System.Array sa:
					sa.SetValue(Coerce(value, sa.GetType().GetElementType()), index.Select(UnboxInt32).ToArray());
					return value;
				case IList l when index.Length == 1: l[UnboxInt32(index[0])] = value; return value;
			}
			CallBest(target, Indexers(target, index.Length, false), args, "set indexer");
			return value;
		}

		static IEnumerable<MethodBase> Indexers(object target, int count, bool get)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
				foreach (PropertyInfo p in t.GetProperties(Declared))
					if (p.GetIndexParameters().Length == count && (get ? p.GetGetMethod(true) : p.GetSetMethod(true)) is MethodInfo m)
						yield return m;
		}

		// ---- operators ----

		public static object InvokeBinaryOperator(string op, object a, object b)
		{
			if (op == "op_Equality") return EqualityOperator(a, b);
			if (op == "op_Inequality") return !EqualityOperator(a, b);
			if (op == "op_Addition" && (a is string || b is string)) return Str(a) + Str(b);
			if (IsNumber(a) && IsNumber(b))
			{
				object r = Arithmetic(op, a, b);
				if (r != null) return r;
			}
			MethodInfo m = FindOperator(op, a, b);
			if (m == null) throw new InvalidOperationException(op + " is not defined for " + TypeName(a) + " and " + TypeName(b));
			return Call(m, null, new[] { a, b });
		}

		public static string op_Addition(string a, object b) => a + Str(b);

		public static bool EqualityOperator(object a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (IsNumber(a) && IsNumber(b))
				return a is float || a is double || b is float || b is double
					? Convert.ToDouble(a, Inv) == Convert.ToDouble(b, Inv)
					: Convert.ToDecimal(a, Inv) == Convert.ToDecimal(b, Inv);
			if (a is string || b is string) return a is string sa && b is string sb && sa == sb;
			MethodInfo m = FindOperator("op_Equality", a, b);
			if (m != null) return (bool)Call(m, null, new[] { a, b });
			return a != null && a.Equals(b);
		}

		// Numeric promotion as in C#: double > float > decimal > ulong > long > uint (long when the
		// other side is signed) > int.
		static object Arithmetic(string op, object a, object b)
		{
			TypeCode ca = Type.GetTypeCode(a.GetType()), cb = Type.GetTypeCode(b.GetType());
			bool Either(TypeCode c) => ca == c || cb == c;
			bool Signed(TypeCode c) => c == TypeCode.SByte || c == TypeCode.Int16 || c == TypeCode.Int32;
			if (Either(TypeCode.Double)) return Op(op, Convert.ToDouble(a, Inv), Convert.ToDouble(b, Inv));
			if (Either(TypeCode.Single)) return Op(op, Convert.ToSingle(a, Inv), Convert.ToSingle(b, Inv));
			if (Either(TypeCode.Decimal)) return Op(op, Convert.ToDecimal(a, Inv), Convert.ToDecimal(b, Inv));
			if (Either(TypeCode.UInt64)) return Op(op, Convert.ToUInt64(a, Inv), Convert.ToUInt64(b, Inv));
			if (Either(TypeCode.Int64) || Either(TypeCode.UInt32) && (Signed(ca) || Signed(cb)))
				return Op(op, Convert.ToInt64(a, Inv), Convert.ToInt64(b, Inv));
			if (Either(TypeCode.UInt32)) return Op(op, Convert.ToUInt32(a, Inv), Convert.ToUInt32(b, Inv));
			return Op(op, Convert.ToInt32(a, Inv), Convert.ToInt32(b, Inv));
		}

		static object Op<T>(string op, T x, T y) where T : INumber<T>
		{
			switch (op)
			{
				case "op_Addition": return x + y;
				case "op_Subtraction": return x - y;
				case "op_Multiply": return x * y;
				case "op_Division": return x / y;
				case "op_Modulus": return x % y;
				case "op_GreaterThan": return x > y;
				case "op_GreaterThanOrEqual": return x >= y;
				case "op_LessThan": return x < y;
				case "op_LessThanOrEqual": return x <= y;
				default: return null;
			}
		}

		// A user-defined static operator (e.g. Vector3.op_Multiply) on either operand's type.
		static MethodInfo FindOperator(string op, object a, object b) =>
			operators.GetOrAdd((op, a?.GetType(), b?.GetType()), _ =>
			{
				var found = new List<MethodBase>();
				foreach (object side in new[] { a, b })
					for (Type t = side?.GetType(); t != null; t = t.BaseType)
						found.AddRange(t.GetMethods(Declared).Where(m => m.Name == op && m.IsStatic));
				return (MethodInfo)Pick(found, new[] { a, b });
			});

		// ---- conversions ----

		public static bool ToBool(object value)
		{
			switch (value)
			{
				case null: return false;
				case bool b: return b;
				case string s: return s.Length != 0;
			}
			if (IsNumber(value)) return Convert.ToDouble(value, Inv) != 0;
			// A type's own truth test, e.g. a destroyed engine object is false.
			MethodInfo m = FindConversion(value.GetType(), typeof(bool));
			return m == null || (bool)m.Invoke(null, new[] { value });
		}

		public static int UnboxInt32(object value) => value is int i ? i : Convert.ToInt32(value, Inv);
		public static uint UnboxUInt32(object value) => value is uint u ? u : Convert.ToUInt32(value, Inv);
		public static float UnboxSingle(object value) => value is float f ? f : Convert.ToSingle(value, Inv);

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(string)) return Str(value);
			if (toType == typeof(bool)) return ToBool(value);
			if ((IsNumber(value) || value is string) && IsNumericType(toType))
				return toType.IsEnum ? Enum.ToObject(toType, Convert.ToInt64(value, Inv)) : Convert.ChangeType(value, toType, Inv);
			MethodInfo m = FindConversion(value.GetType(), toType);
			if (m != null) return m.Invoke(null, new[] { value });
			// A single value coerced to an Array starts a new Array holding it.
			if (toType == typeof(JsArray)) return new JsArray(value);
			throw new InvalidCastException("Cannot coerce " + TypeName(value) + " to " + toType.FullName);
		}

		static bool CanCoerce(object value, Type toType)
		{
			if (toType.IsByRef) return false;
			if (value == null) return !toType.IsValueType;
			return toType.IsInstanceOfType(value) || IsNumber(value) && IsNumericType(toType)
				|| FindConversion(value.GetType(), toType) != null;
		}

		// op_Implicit / op_Explicit on either type that takes `from` and gives `to`.
		static MethodInfo FindConversion(Type from, Type to)
		{
			foreach (Type owner in new[] { to, from })
				for (Type t = owner; t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Declared))
						if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && to.IsAssignableFrom(m.ReturnType)
							&& m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(from))
							return m;
			return null;
		}

		internal static bool IsNumber(object value)
		{
			if (value == null || value is char || value is bool) return false;
			TypeCode c = Type.GetTypeCode(value.GetType());
			return c >= TypeCode.SByte && c <= TypeCode.Decimal;
		}

		static bool IsNumericType(Type t)
		{
			TypeCode c = Type.GetTypeCode(t);
			return c >= TypeCode.SByte && c <= TypeCode.Decimal;
		}

		static string Str(object value) =>
			value == null ? "" : value is IFormattable f ? f.ToString(null, Inv) : value.ToString();

		static string TypeName(object value) => value == null ? "null" : value.GetType().FullName;

		// ---- reflection member access (a Type as target means its static members) ----

		public static object GetProperty(object target, string name)
		{
			object instance = Instance(target, out Type type);
			switch (Member(type, name))
			{
				case FieldInfo f: return f.GetValue(f.IsStatic ? null : instance);
				case PropertyInfo p when p.GetGetMethod(true) is MethodInfo g: return g.Invoke(g.IsStatic ? null : instance, null);
			}
			if (name == "length" && instance is string s) return s.Length;
			if (name == "length" && instance is ICollection c) return c.Count;
			throw new MissingMemberException(type.FullName, name);
		}

		// On a boxed struct the box itself is changed (FieldInfo.SetValue writes into the box).
		public static object SetProperty(object target, string name, object value)
		{
			if (!TrySetMember(target, name, value))
				throw new MissingMemberException((target as Type ?? target?.GetType())?.FullName ?? "null", name);
			return value;
		}

		// False when there is no such member or it cannot be written (e.g. a get-only property).
		internal static bool TrySetMember(object target, string name, object value)
		{
			if (target == null) return false;
			object instance = Instance(target, out Type type);
			switch (Member(type, name))
			{
				case FieldInfo f when !f.IsInitOnly && !f.IsLiteral:
					f.SetValue(f.IsStatic ? null : instance, Coerce(value, f.FieldType));
					return true;
				case PropertyInfo p when p.GetSetMethod(true) is MethodInfo s:
					s.Invoke(s.IsStatic ? null : instance, new[] { Coerce(value, p.PropertyType) });
					return true;
			}
			return false;
		}

		public static object Invoke(object target, string name, object[] args)
		{
			object instance = Instance(target, out Type type);
			var found = new List<MethodBase>();
			for (Type t = type; t != null; t = t.BaseType)
				found.AddRange(t.GetMethods(Declared).Where(m => m.Name == name));
			return CallBest(instance, found, args ?? new object[0], type.FullName + "." + name);
		}

		static object Instance(object target, out Type type)
		{
			if (target == null) throw new NullReferenceException("late-bound access on null");
			type = target as Type ?? target.GetType();
			return target is Type ? null : target;
		}

		static MemberInfo Member(Type type, string name) =>
			members.GetOrAdd((type, name), _ =>
			{
				for (Type t = type; t != null; t = t.BaseType)
					foreach (MemberInfo m in t.GetMember(name, MemberTypes.Field | MemberTypes.Property, Declared))
						if (!(m is PropertyInfo p) || p.GetIndexParameters().Length == 0) return m;
				return null;
			});

		static object CallBest(object instance, IEnumerable<MethodBase> methods, object[] args, string what)
		{
			MethodBase m = Pick(methods, args);
			if (m == null) throw new MissingMethodException("No " + what + " takes (" + string.Join(", ", args.Select(TypeName)) + ")");
			return Call(m, m.IsStatic ? null : instance, args);
		}

		static object Call(MethodBase m, object instance, object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			return m.Invoke(instance, args.Select((a, i) => Coerce(a, ps[i].ParameterType)).ToArray());
		}

		// The method with this many parameters that takes the arguments, preferring exact types,
		// then assignable ones, then ones reached by conversion.
		static MethodBase Pick(IEnumerable<MethodBase> methods, object[] args)
		{
			MethodBase best = null;
			int bestScore = -1;
			foreach (MethodBase m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.ContainsGenericParameters || ps.Length != args.Length) continue;
				int score = 0;
				for (int i = 0; i < ps.Length && score >= 0; i++)
				{
					Type pt = ps[i].ParameterType;
					if (args[i] != null && args[i].GetType() == pt) score += 3;
					else if (args[i] != null && pt.IsInstanceOfType(args[i])) score += 2;
					else if (CanCoerce(args[i], pt)) score += 1;
					else score = -1;
				}
				if (score > bestScore) { best = m; bestScore = score; }
			}
			return best;
		}
	}
}
