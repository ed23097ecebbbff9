// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, ScriptableObject): a plain replacement, no rendering and no physics, that lets the game's
// scripts run. Instantiate copies an object tree, Destroy makes an object compare equal to null, and
// activation sends OnEnable/OnDisable as the engine does; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public string name
		{
			get { Component c = this as Component; return c != null && c.gameObject != null ? c.gameObject.name : objectName; }
			// In Unity, setting a component's name renames its GameObject; here the value goes to
			// a field that the getter reads only when the component has no GameObject.
			set { objectName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Copies the whole tree of a GameObject (or of a component's GameObject): new component
		/// instances, public fields copied, references into the tree pointed at the copies.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// Unity can also copy an Object that is neither a GameObject nor a Component, such as
			// a ScriptableObject; here that cast throws.
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(root, null, map);
			copy.name = root.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			// Unity sends Awake and then OnEnable to new behaviours; this stub sends only
			// OnEnable, through Engine.Refresh, and no Awake.
			Engine.Refresh(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.active = source.active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.Attach(parent);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var component in source.components)
			{
				if (component is Transform) continue;
				var c = (Component)Activator.CreateInstance(component.GetType(), true);
				var b = c as Behaviour;
				if (b != null) b.enabledField = ((Behaviour)component).enabledField;
				copy.Attach(c);
				map[component] = c;
			}
			foreach (var child in source.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				// Only public fields are copied; Unity also copies private fields marked
				// SerializeField, which in this copy keep the values a new instance starts with.
				foreach (var field in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					field.SetValue(target, Remap(field.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as a plain serializable class, is shared by the original
			// and the copy here, while Unity copies it by value.
			return value;
		}

		/// <summary>
		/// Destroys at once: OnDisable is sent, coroutines stop, and the object compares equal to null.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Unity destroys at the end of the frame, but here the rest of the frame already sees
			// the object as null, and Destroy sends no OnDestroy.
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.transform.Attach(null);
				DestroyTree(go);
				return;
			}
			Component c = obj as Component;
			if (c != null && c.gameObject != null)
			{
				c.gameObject.components.Remove(c);
				DestroyComponent(c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			foreach (var c in go.components.ToArray())
			{
				DestroyComponent(c);
			}
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			c.destroyed = true;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Engine.Refresh(b);
			}
		}
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour) Engine.Refresh((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components)
			{
				T found = c as T;
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// The components of this object and of all below it, depth first.
		/// </summary>
		public List<T> GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			var found = new List<T>();
			if (!includeInactive && !activeInHierarchy) return found;
			foreach (var c in components)
			{
				if (c is T) found.Add(c as T);
			}
			foreach (var child in transform.children)
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.Register((MonoBehaviour)c);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null) Engine.Refresh(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool wasEnabled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Send(this, methodName), methodName);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Send(this, methodName, value), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null);
		}
	}

	public class Transform : Component
	{
		Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// <summary>
		/// Setting the parent keeps the world position and rotation, as the engine does.
		/// </summary>
		public Transform parent
		{
			get { return parentField; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				Engine.Refresh(gameObject);
			}
		}

		public Vector3 position
		{
			// No scale enters this sum, while Unity's world position also applies the parents'
			// scale.
			get { return parentField == null ? localPosition : parentField.rotation * localPosition + parentField.position; }
			set { localPosition = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position); }
		}

		public Quaternion rotation
		{
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		internal void Attach(Transform newParent)
		{
			if (parentField != null) parentField.children.Remove(this);
			parentField = newParent;
			if (newParent != null) newParent.children.Add(this);
		}
	}
}
