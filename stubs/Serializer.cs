// Part of the Unity engine stand-in: what Unity's serializer does for the game's scripts.
// Instantiate copies the serialized fields of a whole subtree; a new component's null strings,
// lists and [Serializable] objects get empty values; after a scene build, null references of
// stand-in types get blank placeholders (missing art). No script of the game serializes an array.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	static class Serializer
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Public or [SerializeField] instance fields, not readonly, of a type Unity
		/// serializes; up the class tree to UnityEngine.Object.</summary>
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] cached;
			if (fieldCache.TryGetValue(type, out cached)) return cached;
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (Serializable(f.FieldType)) fields.Add(f);
				}
			}
			return fieldCache[type] = fields.ToArray();
		}

		static bool Serializable(Type type)
		{
			if (IsList(type)) return Element(type.GetGenericArguments()[0]);
			return !type.IsArray && Element(type);
		}

		static bool Element(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| (type.IsValueType && type.Assembly == typeof(Object).Assembly) || SerializableClass(type);
		}

		static bool SerializableClass(Type type)
		{
			return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly;
		}

		static bool IsList(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		static object NewInstance(Type type)
		{
			return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
		}

		// ---- defaults ----

		/// <summary>Null strings become empty, null lists empty lists, null [Serializable] objects new
		/// ones, as Unity's serializer leaves them.</summary>
		internal static void FillDefaults(object target)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				object value = f.GetValue(target);
				if (value == null)
				{
					if (f.FieldType == typeof(string)) value = string.Empty;
					else if (IsList(f.FieldType) || SerializableClass(f.FieldType)) value = NewInstance(f.FieldType);
					else continue;
					f.SetValue(target, value);
				}
				if (SerializableClass(f.FieldType)) FillDefaults(value);
			}
		}

		/// <summary>Null references of creatable stand-in types get a blank object; a component or
		/// GameObject is made as a child named after the field. The project's own types are left to
		/// the scene builder.</summary>
		internal static void FillPlaceholders(Component owner)
		{
			foreach (FieldInfo f in Fields(owner.GetType()))
			{
				Type type = f.FieldType;
				if (!typeof(Object).IsAssignableFrom(type) || type.Assembly != typeof(Object).Assembly) continue;
				if ((Object)f.GetValue(owner) != null) continue;
				object blank;
				if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					GameObject go = new GameObject(f.Name);
					go.transform.parent = owner.transform;
					blank = type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)go.AddComponent(type);
				}
				else blank = Activator.CreateInstance(type);
				f.SetValue(owner, blank);
			}
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			foreach (Object copy in new List<Object>(map.Values))
				if (copy is Component c) Engine.Added(c);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.active = source.active;
			clone.transform.parent = parent;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = clone;
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(source.GetType()))
				f.SetValue(target, CopyValue(f.GetValue(source), map));
		}

		/// <summary>References into the cloned subtree point at the clones; lists and [Serializable]
		/// objects are copied deep; everything else is copied as it is.</summary>
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (IsList(type))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
				return copy;
			}
			object instance = NewInstance(type);
			CopyFields(value, instance, map);
			return instance;
		}
	}
}
