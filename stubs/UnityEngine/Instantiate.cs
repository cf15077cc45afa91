// Stand-in for the Unity engine: Instantiate's copy of a GameObject hierarchy and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		private static readonly HashSet<Type> Skipped = new HashSet<Type>
		{
			typeof(Object), typeof(Component), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject)
		};

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map, 0);
				}
			}
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			copy.SetActive(source.activeSelf);
			return map[original];
		}

		// New objects and components (inactive root, so nothing runs before the fields are set).
		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			map[source] = copy;
			if (parent == null)
			{
				copy.SetActive(false);
			}
			else
			{
				copy.transform.SetParent(parent, false);
				copy.SetActive(source.activeSelf);
			}
			Transform st = source.transform;
			if (st is RectTransform)
			{
				copy.transform.ReplaceWith(new RectTransform());
			}
			copy.transform.localPosition = parent == null ? st.position : st.localPosition;
			copy.transform.localScale = st.localScale;
			copy.transform.rotation = st.rotation;
			foreach (Component c in source.Components)
			{
				if (c is Transform)
				{
					map[c] = copy.transform;
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.Attach(copy);
				copy.Components.Add(cc);
				EngineHost.Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.Children)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Unity's serialization: public or [SerializeField] fields of scripts, all plain fields of engine types.
		private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (Skipped.Contains(t))
				{
					continue;
				}
				bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serializable(f.FieldType)
						|| !(engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
					{
						continue;
					}
					f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
				}
			}
		}

		private static bool Serializable(Type type)
		{
			if (typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}
			if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}
			if (type.IsArray)
			{
				return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serializable(type.GetGenericArguments()[0]);
			}
			return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null;
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a plain [Serializable] class stays null in the copy. Unity's
			// serializer instead fills such a field with a new empty instance.
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map, depth));
				}
				return copy;
			}
			if (depth > 8)
			{
				return null;
			}
			object instance = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, instance, map, depth + 1);
			return instance;
		}
	}
}
