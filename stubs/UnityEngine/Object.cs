// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component and Transform, with
// tags, active objects, templates (prefabs) that nothing updates or finds, Instantiate that clones the
// fields Unity would serialize, and Destroy that takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// False for null and for destroyed objects or components of destroyed objects, as in Unity.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			GameObject owner = obj is Component component ? component.gameObject : obj as GameObject;
			return obj != null && (owner == null || !owner.destroyed);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, null, position);
		}

		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			return Clone(original, parent, original.transform.localPosition);
		}

		/// <summary>
		/// Marks the object; the frame removes it, and its children, at its end.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			obj.destroying = true;
		}

		static GameObject Clone(GameObject original, Transform parent, Vector3 localPosition)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.tag = original.tag;
			clone.SetActive(original.activeSelf);
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { { original, clone } };
			foreach (Component component in original.components)
			{
				map[component] = clone.AddComponent(component.GetType());
			}
			foreach (Component component in original.components)
			{
				CopyFields(component, map[component], map);
			}
			clone.transform.parent = parent;
			clone.transform.localPosition = localPosition;
			if (clone.activeInHierarchy)
			{
				foreach (MonoBehaviour behaviour in clone.components.OfType<MonoBehaviour>())
				{
					Engine.Awake(behaviour);
				}
			}
			return clone;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (Serialized(field.FieldType))
				{
					field.SetValue(target, Copy(field.GetValue(source), map));
				}
			}
		}

		static bool Serialized(Type type)
		{
			if (type.IsArray)
			{
				return Serialized(type.GetElementType());
			}
			if (type.IsGenericType)
			{
				return type.GetGenericTypeDefinition() == typeof(List<>) && Serialized(type.GetGenericArguments()[0]);
			}
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>
		/// A reference to the original object or one of its components becomes the clone's own;
		/// lists, arrays and [Serializable] classes are copied, anything else is shared.
		/// </summary>
		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value is Object original)
			{
				return map.TryGetValue(original, out Object clone) ? clone : original;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Copy(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(list.GetType());
				foreach (object item in list)
				{
					copy.Add(Copy(item, map));
				}
				return copy;
			}
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			object copied = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, copied, map);
			return copied;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroying;
		internal bool destroyed;

		public string tag = "Untagged";

		/// <summary>
		/// A template is never updated, found or touched; it is only there to be instantiated.
		/// </summary>
		public GameObject(string name = "GameObject", bool template = false)
		{
			this.name = name;
			AddComponent<Transform>();
			if (!template)
			{
				scene.Add(this);
			}
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// A Transform, such as a RectTransform, takes the place of the object's transform, keeping
		/// its parent and position.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			if (component is Transform replacement && components.Count > 0)
			{
				replacement.parent = transform.parent;
				replacement.localPosition = transform.localPosition;
				components[0] = component;
			}
			else
			{
				components.Add(component);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return scene.Where(found => found.tag == tag && found.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// Position only: no rotation or scale, so Translate moves by the vector as given.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent { get; set; }
		public Vector3 localPosition { get; set; }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate(Vector3 translation)
		{
			localPosition += translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Rect rect;
	}
}
