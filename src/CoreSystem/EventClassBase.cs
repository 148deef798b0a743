/*
 * Lets a subclass run its own instance methods by name, either directly or as functions inside an
 * NCalc expression. ExecNcalc fills the expression's parameters through ParameterSetter, sends
 * each function call to a same-named method with the same argument count, converts the arguments
 * to that method's parameter types, and afterwards reports changed parameters through
 * ParameterGetter. Exceptions thrown by an invoked method are rethrown without the reflection
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NCalc;

namespace CoreSystem
{
	/// <summary>
	/// ノードイベントの基底: イベント名や NCalc の式からこのクラスのメソッドを呼ぶ
	/// </summary>
	public abstract class EventClassBase
	{
		public enum EventType
		{
			Init,
			Tag,
			Scene,
			Pre,
			Post,
			End,
			Load,
			Select,
		}

		protected UserDataSet _userData
		{
			get { return UserDataSet.Save; }
		}

		/// <summary>
		/// 式のパラメーターを設定する
		/// </summary>
		public virtual void ParameterSetter(Dictionary<string, object> pam)
		{
		}

		/// <summary>
		/// 式の評価後のパラメーターを戻す
		/// </summary>
		public virtual void ParameterGetter(string name, object value)
		{
		}

		public abstract object CallFunction(string name, object[] arg);

		public abstract object CallEventFunction(string name, object[] arg);

		/// <summary>
		/// 引数なしのメソッドを名前で呼ぶ (無い場合は null)
		/// </summary>
		protected object ExecEventFunction(string name)
		{
			// Only a parameterless method matches; public and non-public instance methods are both
			// searched, and a missing name gives null rather than an error.
			MethodInfo mi = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (mi == null)
			{
				return null;
			}
			return Invoke(mi, null);
		}

		/// <summary>
		/// NCalc の式を評価する: 関数はこのクラスのメソッド、パラメーターは ParameterSetter の値
		/// </summary>
		protected object ExecNcalc(string name)
		{
			var pam = new Dictionary<string, object>();
			ParameterSetter(pam);
			var e = new Expression(name);
			foreach (var p in pam)
			{
				e.Parameters[p.Key] = p.Value;
			}
			// 同じ式が全てのイベントクラスに渡る: このクラスに無い関数やパラメーターは null (何もしない)
			e.EvaluateFunction += (fname, args) =>
			{
				MethodInfo mi = FindMethod(fname, args.Parameters.Length);
				args.Result = mi == null ? null : Invoke(mi, Convert(mi.GetParameters(), args.EvaluateParameters()));
			};
			e.EvaluateParameter += (pname, args) =>
			{
				args.Result = null;
			};
			object ret = e.Evaluate();
			foreach (var p in e.Parameters)
			{
				// 式の中で変わったパラメーターだけを戻す (関数が直接変えたフラグを古い値で上書きしない)
				object before;
				if (!pam.TryGetValue(p.Key, out before) || !Equals(before, p.Value))
				{
					ParameterGetter(p.Key, p.Value);
				}
			}
			return ret;
		}

		MethodInfo FindMethod(string name, int count)
		{
			foreach (MethodInfo mi in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// The first method with this name and parameter count wins, so overloads that
				// differ only in parameter types are not told apart.
				if (mi.Name == name && mi.GetParameters().Length == count)
				{
					return mi;
				}
			}
			return null;
		}

		static object[] Convert(ParameterInfo[] ps, object[] values)
		{
			var ret = new object[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				Type t = ps[i].ParameterType;
				object v = values[i];
				// Nulls, values that already fit and object parameters pass through; a string
				// becomes bool by bool.Parse, a single value is wrapped for an object[] parameter,
				// and anything else goes through ChangeType with invariant culture, e.g. an int 3
				// into a float parameter becomes 3f.
				if (v == null || t.IsInstanceOfType(v) || t == typeof(object))
				{
					ret[i] = v;
				}
				else if (t == typeof(bool) && v is string s)
				{
					ret[i] = bool.Parse(s);
				}
				else if (t == typeof(object[]))
				{
					ret[i] = new object[] { v };
				}
				else
				{
					ret[i] = System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			return ret;
		}

		object Invoke(MethodInfo mi, object[] args)
		{
			try
			{
				return mi.Invoke(this, args);
			}
			catch (TargetInvocationException ex)
			{
				// Unwraps the reflection wrapper so callers see the exception the invoked method
				// itself threw.
				throw ex.InnerException ?? ex;
			}
		}
	}
}
