using System;
using System.Reflection;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	/// <summary>
	/// Late binding: instance variables, accesses and methods found by name at run time, by
	/// reflection and without regard to case.
	/// </summary>
	public sealed partial class Functions
	{
		private const BindingFlags LateBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy;

		/// <summary>A usual passed as object arrives boxed: late binding works on what it holds.</summary>
		private static object _Unwrap(object o)
		{
			return o is __Usual ? __Usual.ToObject((__Usual)o) : o;
		}

		/// <summary>A usual converted to the type a field, property or parameter wants.</summary>
		internal static object _ToType(__Usual u, Type t)
		{
			if (t == typeof(__Usual))
				return u;
			if (t.IsByRef)
				t = t.GetElementType();
			object o = __Usual.ToObject(u);
			if (o == null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(o))
				return o;
			if (t == typeof(__VOFloat))
				return (__VOFloat)u;
			if (t == typeof(__Symbol))
				return (__Symbol)u;
			if (t.IsEnum)
				return Enum.ToObject(t, Convert.ToInt64(o));
			if (o is IConvertible && typeof(IConvertible).IsAssignableFrom(t))
				return Convert.ChangeType(o, t, System.Globalization.CultureInfo.InvariantCulture);
			return o;
		}

		private static MemberInfo _FindIVar(Type t, string cName, BindingFlags flags)
		{
			PropertyInfo pi = null;
			try
			{
				pi = t.GetProperty(cName, flags);
			}
			catch (AmbiguousMatchException)
			{
				foreach (PropertyInfo p in t.GetProperties(flags))
					if (String.Equals(p.Name, cName, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0)
					{
						pi = p;
						break;
					}
			}
			if (pi != null && pi.GetIndexParameters().Length == 0)
				return pi;
			return t.GetField(cName, flags);
		}

		/// <summary>Reads an instance variable or access; lSelf also finds non-public ones.</summary>
		internal static __Usual _IVarGet(object oObject, string cName, bool lSelf)
		{
			oObject = _Unwrap(oObject);
			if (oObject == null)
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:IVARGET", "oObject", 1u);
			BindingFlags flags = LateBindingFlags | (lSelf ? BindingFlags.NonPublic : 0);
			MemberInfo mi = _FindIVar(oObject.GetType(), cName, flags);
			if (mi is PropertyInfo && ((PropertyInfo)mi).CanRead)
				return new __Usual(((PropertyInfo)mi).GetValue(oObject, null));
			if (mi is FieldInfo)
				return new __Usual(((FieldInfo)mi).GetValue(oObject));
			Error e = Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:IVARGET", "cName", 2u, "No exported variable " + cName, new __Array((__Usual)cName));
			e.GenCode = 16u;
			throw e;
		}

		public static __Usual IVarGet(object oObject, string cName)
		{
			return _IVarGet(oObject, cName, false);
		}

		public static __Usual IVarPut(object oObject, string cName, __Usual uValue)
		{
			oObject = _Unwrap(oObject);
			if (oObject == null)
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:IVARPUT", "oObject", 1u);
			MemberInfo mi = _FindIVar(oObject.GetType(), cName, LateBindingFlags);
			if (mi is PropertyInfo && ((PropertyInfo)mi).CanWrite)
				((PropertyInfo)mi).SetValue(oObject, _ToType(uValue, ((PropertyInfo)mi).PropertyType), null);
			else if (mi is FieldInfo)
				((FieldInfo)mi).SetValue(oObject, _ToType(uValue, ((FieldInfo)mi).FieldType));
			else
			{
				Error e = Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:IVARPUT", "cName", 2u, "No exported variable " + cName, new __Array((__Usual)cName));
				e.GenCode = 16u;
				throw e;
			}
			return uValue;
		}

		/// <summary>0 when o has no such variable, 1 for a field, 2 for an access.</summary>
		internal static uint _IVarGetInfo(object o, string cName, bool lSelf)
		{
			o = _Unwrap(o);
			if (o == null)
				return 0;
			MemberInfo mi = _FindIVar(o.GetType(), cName, LateBindingFlags | (lSelf ? BindingFlags.NonPublic : 0));
			return mi is FieldInfo ? 1u : mi is PropertyInfo ? 2u : 0u;
		}

		public static bool IsAccess(object o, string cName)
		{
			o = _Unwrap(o);
			if (o == null)
				return false;
			PropertyInfo pi = _FindIVar(o.GetType(), cName, LateBindingFlags) as PropertyInfo;
			return pi != null && pi.CanRead;
		}

		public static bool IsMethod(object o, string cName)
		{
			o = _Unwrap(o);
			if (o == null || String.IsNullOrEmpty(cName))
				return false;
			foreach (MethodInfo m in o.GetType().GetMethods(LateBindingFlags))
				if (!m.IsSpecialName && String.Equals(m.Name, cName, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>True when o's class, or one it derives from, has the name cName.</summary>
		public static bool IsInstanceOf(object o, string cName)
		{
			o = _Unwrap(o);
			if (o == null || String.IsNullOrEmpty(cName))
				return false;
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				if (String.Equals(t.Name, cName, StringComparison.OrdinalIgnoreCase) || String.Equals(t.FullName, cName, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>The class name of o as an upper-case symbol.</summary>
		public static __Symbol ClassName(object o)
		{
			o = _Unwrap(o);
			return new __Symbol(o == null ? "" : o.GetType().Name, true);
		}

		/// <summary>Finds a class by its name or full name in the loaded assemblies, ignoring case.</summary>
		public static Type __FindClass(string cName)
		{
			if (String.IsNullOrEmpty(cName))
				return null;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					types = ex.Types;
				}
				foreach (Type t in types)
					if (t != null && (String.Equals(t.FullName, cName, StringComparison.OrdinalIgnoreCase) || String.Equals(t.Name, cName, StringComparison.OrdinalIgnoreCase)))
						return t;
			}
			return null;
		}

		/// <summary>
		/// Calls the method cName of o. A method with the Clipper calling convention gets the
		/// arguments as one array of usuals, any other one gets them converted to its
		/// parameters.
		/// </summary>
		public static __Usual __InternalSend(object o, string cName, params __Usual[] args)
		{
			o = _Unwrap(o);
			if (o == null)
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:SEND", "o", 1u);
			if (args == null)
				args = new __Usual[0];
			MethodInfo best = null;
			foreach (MethodInfo m in o.GetType().GetMethods(LateBindingFlags))
			{
				if (m.IsSpecialName || !String.Equals(m.Name, cName, StringComparison.OrdinalIgnoreCase))
					continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && ps[0].ParameterType == typeof(__Usual[]))
				{
					best = m;
					break;
				}
				if (ps.Length == args.Length || (best == null && ps.Length >= args.Length))
					best = m;
			}
			if (best == null)
			{
				Error e = Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:SEND", "cName", 2u, "No exported method " + cName, new __Array((__Usual)cName));
				e.GenCode = 13u;
				throw e;
			}
			ParameterInfo[] pars = best.GetParameters();
			object[] callArgs;
			if (pars.Length == 1 && pars[0].ParameterType == typeof(__Usual[]))
				callArgs = new object[] { args };
			else
			{
				callArgs = new object[pars.Length];
				for (int i = 0; i < pars.Length; i++)
					callArgs[i] = i < args.Length ? _ToType(args[i], pars[i].ParameterType) : (pars[i].IsOptional ? pars[i].DefaultValue : _ToType(__Usual._NIL, pars[i].ParameterType));
			}
			object result;
			try
			{
				result = best.Invoke(o, callArgs);
			}
			catch (TargetInvocationException ex)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
			return best.ReturnType == typeof(void) ? __Usual._NIL : new __Usual(result);
		}

		/// <summary>Send(o, symMethod, args...): calls a method by its name.</summary>
		[ClipperCallingConvention("o", "symMethod")]
		public static __Usual Send(params __Usual[] a)
		{
			__Usual o = __GetFParam__(1, a);
			__Usual uMethod = __GetFParam__(2, a);
			__Usual[] args = new __Usual[Math.Max(0, (a == null ? 0 : a.Length) - 2)];
			if (args.Length > 0)
				Array.Copy(a, 2, args, 0, args.Length);
			return __InternalSend(__Usual.ToObject(o), AsString(uMethod), args);
		}

		/// <summary>True while the garbage collector runs; never the case for managed code here.</summary>
		public static bool InCollect()
		{
			return false;
		}

		/// <summary>The class names from t up to its root, as symbols.</summary>
		internal static __Array _ClassTree(Type t)
		{
			__Array aResult = new __Array();
			for (; t != null; t = t.BaseType)
				aResult.Add((__Usual)new __Symbol(t.Name, true));
			return aResult;
		}

		/// <summary>The public methods of t, each name once, as symbols.</summary>
		internal static __Array _MethodList(Type t)
		{
			__Array aResult = new __Array();
			foreach (MethodInfo m in t.GetMethods(LateBindingFlags))
				if (!m.IsSpecialName && AScanExact(aResult, new __Symbol(m.Name, true)) == 0)
					aResult.Add((__Usual)new __Symbol(m.Name, true));
			return aResult;
		}

		/// <summary>The public fields and properties of t, each name once, as symbols.</summary>
		internal static __Array _IVarList(Type t)
		{
			__Array aResult = new __Array();
			foreach (MemberInfo mi in t.GetMembers(LateBindingFlags))
				if ((mi is FieldInfo || mi is PropertyInfo) && AScanExact(aResult, new __Symbol(mi.Name, true)) == 0)
					aResult.Add((__Usual)new __Symbol(mi.Name, true));
			return aResult;
		}
	}
}
