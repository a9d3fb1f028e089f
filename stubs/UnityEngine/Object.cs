// Stand-in for the Unity engine (not the engine itself): Object, GameObject and the component
// base classes, as far as the project calls them. Objects live in EngineHost's scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string mName = "";
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// As in Unity, a destroyed object tests false and compares equal to null.
		public static implicit operator bool(Object _object)
		{
			return !ReferenceEquals(_object, null) && !_object.destroyed;
		}

		public static bool operator ==(Object _a, Object _b)
		{
			bool aNull = !_a;
			bool bNull = !_b;
			if(aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b)
		{
			return !(_a == _b);
		}

		public override bool Equals(object _other)
		{
			return _other is Object && this == (Object)_other;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			// Only a GameObject can be the original here, as a component fails the cast, while
			// Unity's Instantiate also accepts a component and clones its object.
			GameObject clone = EngineHost.Clone((GameObject)_original);
			clone.transform.position = _position;
			clone.transform.rotation = _rotation;
			return clone;
		}

		public static void Destroy(Object _object)
		{
			Destroy(_object, 0f);
		}

		// The object goes at the end of the frame in which the delay has passed (scaled time).
		public static void Destroy(Object _object, float _delay)
		{
			EngineHost.ScheduleDestroy(_object, Time.time + _delay);
		}

		public static Object FindObjectOfType(Type _type)
		{
			Object[] found = EngineHost.FindObjects(_type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindSceneObjectsOfType(Type _type)
		{
			return EngineHost.FindObjects(_type);
		}

		public static void DontDestroyOnLoad(Object _target)
		{
			GameObject go = _target is Component ? ((Component)_target).gameObject : (GameObject)_target;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public GameObject() : this("New Game Object") {}

		public GameObject(string _name)
		{
			name = _name;
			transform = new Transform();
			Attach(transform);
			EngineHost.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(component);
			return component;
		}

		internal void Attach(Component _component)
		{
			_component.gameObject = this;
			components.Add(_component);
			if(_component is MonoBehaviour)
				EngineHost.Added((MonoBehaviour)_component);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in components)
			{
				if(component is T && !component.destroyed)
					return (T)component;
			}
			return null;
		}

		public static GameObject Find(string _name)
		{
			foreach(GameObject go in EngineHost.objects)
			{
				if(go.name == _name)
					return go;
			}
			return null;
		}

		// Calls the named method on every behaviour of this object that has one.
		public void SendMessage(string _methodName, object _value)
		{
			foreach(Component component in components.ToArray())
			{
				if(component is MonoBehaviour && component)
					EngineHost.Call((MonoBehaviour)component, _methodName, _value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator _routine)
		{
			EngineHost.StartCoroutine(this, _routine);
		}

		public void StartCoroutine(string _methodName)
		{
			StartCoroutine((IEnumerator)EngineHost.Call(this, _methodName, null));
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopCoroutines(this);
		}
	}

	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform>();
		private Transform mParent;

		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			// Reparenting only updates the child lists: position is a plain field and never
			// becomes relative to the parent, unlike Unity, where the transform keeps its world
			// position and its local position changes.
			set
			{
				if(mParent != null)
					mParent.children.Remove(this);
				mParent = value;
				if(value != null)
					value.children.Add(this);
			}
		}

		public int GetChildCount()
		{
			return children.Count;
		}

		public Transform GetChild(int _index)
		{
			return children[_index];
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}
}
