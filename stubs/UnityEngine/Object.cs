// Stand-in for the Unity engine: objects, components and the GameObjects that hold and wake them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
	}

	public class Transform : Component
	{
		public Transform parent { get; set; }
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		private bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (active)
				Wake(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
					return found;
			}
			return null;
		}

		// As in the engine, activating a GameObject wakes the scripts that were added while it was inactive.
		public void SetActive(bool value)
		{
			active = value;
			if (active)
			{
				// Only Awake is called here, and parents' active state is not checked; Unity also
				// runs OnEnable and wakes a script only when its whole hierarchy is active.
				foreach (Component component in components.ToArray())
					Wake(component);
			}
		}

		private static void Wake(Component component)
		{
			MonoBehaviour script = component as MonoBehaviour;
			if (script == null || script.awoken)
				return;
			script.awoken = true;
			MethodInfo awake = script.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (awake != null)
				awake.Invoke(script, null);
		}
	}
}
