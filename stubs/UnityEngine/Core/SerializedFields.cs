// Stand-in for the Unity engine's serialization as Instantiate uses it: not Unity's code. The clone gets the
// serialized fields (public or [SerializeField], and the stand-in's own state) of the original; references into
// the cloned hierarchy point at the clones; other fields keep the clone's own initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class SerializedFields
	{
		static readonly Assembly s_engine = typeof(Object).Assembly;

		internal static void Copy(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) { continue; }
					object v = f.GetValue(src);
					f.SetValue(dst, CopyValue(v, f.FieldType, map, f.GetValue(dst)));
				}
			}
		}

		/// <summary>
		/// A new component gets the serializer's defaults, as in the engine: empty strings, empty arrays and lists,
		/// and new instances of [Serializable] classes in its null serialized fields.
		/// </summary>
		internal static void InitDefaults(object obj, int depth = 0)
		{
			if (depth > 7) { return; }
			for (Type t = obj.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				if (t.Assembly == s_engine) { continue; }
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(obj) != null) { continue; }
					Type ft = f.FieldType;
					if (ft == typeof(string)) { f.SetValue(obj, string.Empty); }
					else if (ft.IsArray && ft.GetArrayRank() == 1) { f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0)); }
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(obj, Activator.CreateInstance(ft)); }
					else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
						&& ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object v = Activator.CreateInstance(ft);
						f.SetValue(obj, v);
						InitDefaults(v, depth + 1);
					}
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsLiteral || f.IsInitOnly || f.IsStatic) { return false; }
			if (f.DeclaringType.Assembly == s_engine || f.DeclaringType.Assembly.GetName().Name == "DOTween") { return true; }
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType, true);
		}

		/// <summary>The types the engine's serializer keeps: primitives, strings, enums, engine objects and structs,
		/// [Serializable] classes and structs, and one-level arrays and lists of those.</summary>
		static bool IsSerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) { return true; }
			if (allowCollection && t.IsArray && t.GetArrayRank() == 1) { return IsSerializableType(t.GetElementType(), false); }
			if (allowCollection && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { return IsSerializableType(t.GetGenericArguments()[0], false); }
			if (t.IsValueType && t.Assembly == s_engine) { return true; }
			return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Type type, Dictionary<object, object> map, object fresh)
		{
			if (v == null) { return null; }
			if (v is Object o) { return map.TryGetValue(o, out object m) ? m : o; }
			Type vt = v.GetType();
			if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) { return v; }
			if (v is Events.UnityEventBase) { return Events.UnityEventBase.CopyPersistent((Events.UnityEventBase)v, (Events.UnityEventBase)(fresh ?? Activator.CreateInstance(vt)), map); }
			if (v is Array arr)
			{
				Array n = Array.CreateInstance(vt.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) { n.SetValue(CopyValue(arr.GetValue(i), vt.GetElementType(), map, null), i); }
				return n;
			}
			if (v is IList list && vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(vt);
				foreach (object e in list) { n.Add(CopyValue(e, vt.GetGenericArguments()[0], map, null)); }
				return n;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(vt);
				Copy(v, n, map);
				return n;
			}
			return v;
		}
	}
}
