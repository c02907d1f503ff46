// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): just the members the game's scripts, the example and the tests call. Unity does
// not run here; Engine.cs drives the lifecycle this file declares.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here, so a component throws InvalidCastException,
			// where Unity copies its object and returns the copied component.
			return Clone.Copy((GameObject)original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone.Copy((GameObject)original, position, rotation);
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object target)
		{
			if (target != null)
				Engine.pendingDestroy.Add(target);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// On a child this marks the root's whole tree, where Unity acts only on root objects.
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keptOnLoad = true;
		}

		internal object MemberwiseCopy() { return MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isAsset;
		bool active = true;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool IsAsset { get { return transform.root.gameObject.isAsset; } }

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			if (!Engine.building && activeInHierarchy && !IsAsset)
				Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		// The object itself first, then its children depth first; active objects only.
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : class
		{
			if (!activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool wasActive = activeInHierarchy;
			active = value;
			Engine.HierarchyChanged(this, wasActive);
		}

		// Messages reach active objects only, disabled components included.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, methodName, value == null ? new object[0] : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started, enableSent;

		// Switches Update and OnEnable/OnDisable.
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour && gameObject.activeInHierarchy && awoken)
					Engine.SendEnable((MonoBehaviour)this, value);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitingOn;
		internal float resumeTime;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName);
			IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.coroutines.RemoveAll(c => c.owner == (object)this && c.methodName == methodName);
		}
	}

	// Instantiate: copies the tree with its components and their field values, pointing references
	// that lead into the tree at the copy's own parts.
	static class Clone
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Copy(GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = Engine.building;
			Engine.building = true;
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component && !(pair.Value is Transform))
					Remap(pair.Value, map);
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			Engine.building = wasBuilding;
			if (!wasBuilding && copy.activeInHierarchy)
				Engine.Activate(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.layer = original.layer;
			copy.tag = original.tag;
			Transform from = original.transform, to = copy.transform;
			to.SetParentLocal(parent);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component component in original.components.Skip(1))
			{
				// Every field is copied, private and unserialised ones too, and references outside
				// the tree stay shared; Unity copies only serialised fields and gives the rest
				// their initial values.
				Component clone = (Component)component.MemberwiseCopy();
				if (clone is Behaviour)
					((Behaviour)clone).awoken = ((Behaviour)clone).started = ((Behaviour)clone).enableSent = false;
				map[component] = copy.Attach(clone);
			}
			foreach (Transform child in from.children)
				CopyTree(child.gameObject, to, map);
			if (!original.activeSelf)
				copy.SetActive(false);
			return copy;
		}

		static void Remap(Object clone, Dictionary<Object, Object> map)
		{
			for (Type type = clone.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(Fields))
				{
					object value = field.GetValue(clone);
					if (value is Object && map.ContainsKey((Object)value))
						field.SetValue(clone, map[(Object)value]);
					else if (value is Array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType()))
					{
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
							if (array.GetValue(i) is Object && map.ContainsKey((Object)array.GetValue(i)))
								array.SetValue(map[(Object)array.GetValue(i)], i);
						field.SetValue(clone, array);
					}
					else if (value is IList && value.GetType().IsGenericType)
					{
						IList list = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in (IList)value)
							list.Add(item is Object && map.ContainsKey((Object)item) ? map[(Object)item] : item);
						field.SetValue(clone, list);
					}
				}
			}
		}
	}
}
