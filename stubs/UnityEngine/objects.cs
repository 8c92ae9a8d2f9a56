// Stand-in for Unity's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class Object
	{
		string ownName;
		internal bool destroyed;
		public virtual string name { get { return ownName; } set { ownName = value; } }
		// false once destroyed
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// copies a prefab with its components; references to the prefab's own parts point at the copy's
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, since any other Object fails the cast, and
			// only the object's own components are cloned. Unity also copies components, but it
			// clones the whole child hierarchy as well.
			GameObject prefab = (GameObject)original, copy = new GameObject(prefab.name + "(Clone)");
			copy.tag = prefab.tag;
			copy.layer = prefab.layer;
			copy.components.Clear();
			var map = new Dictionary<object, object> { { prefab, copy } };
			foreach (Component c in prefab.components)
			{
				Component clone = c.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			copy.transform = (Transform)map[prefab.transform];
			foreach (Component clone in copy.components)
				for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(clone);
						if (value != null && map.ContainsKey(value))
							f.SetValue(clone, map[value]);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// at the end of the frame
		public static void Destroy(Object obj) { Player.doomed.Add((GameObject)obj); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		// a template for Instantiate: neither updates nor collides
		public bool prefab;
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}
		public void SetActive(bool value) { active = value; }
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Player.Call(b, methodName, value);
		}
		public static GameObject Find(string name) { return Player.Live().FirstOrDefault(o => o.name == name); }
		public static GameObject FindWithTag(string tag) { return Player.Live().FirstOrDefault(o => o.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Read-only here, unlike Unity, where a component's tag can also be set.
		/// </summary>
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal override Component Copy()
		{
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.awoken = b.started = false;
			return b;
		}
		public void Invoke(string methodName, float time) { Player.invokes.Add(new Player.Invocation(this, methodName, time, 0)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.invokes.Add(new Player.Invocation(this, methodName, time, repeatRate)); }
		public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		// runs the named method as a coroutine, with its argument if it takes one
		public void StartCoroutine(string methodName, object value = null) { Player.Call(this, methodName, value); }
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		// a child is placed relative to its parent
		public Vector3 position
		{
			// Position ignores every parent's localScale here, unlike Unity, where a parent's
			// scale also scales the child's offset.
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public void LookAt(Transform target)
		{
			if (target.position != position)
				rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }
}
