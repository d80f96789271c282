// Stand-in for the Unity engine: objects, components, behaviours and transforms. Messages are
// found by name on every MonoBehaviour of an object, as the engine finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, DontSave = 52 }

	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>Sends OnDisable to live behaviours, then OnDestroy to awoken ones; their Invokes are dropped.</summary>
		public static void Destroy(Object obj)
		{
			// Destruction happens at once in this stub, whereas Unity defers Destroy until after
			// the current frame's update loop, so in Unity the object can still be used until
			// then.
			if (!Alive(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()) m.Destroyed();
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				Host.StopRoutines(go);
				foreach (Component c in go.components) c.destroyed = true;
				Host.objects.Remove(go);
			}
			else if (obj is Component)
			{
				if (obj is MonoBehaviour) ((MonoBehaviour)obj).Destroyed();
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) return (T)(object)c;
			return null;
		}

		/// <summary>Copies the object, its children and components, each with its own collections; references to
		/// its own parts point at the copy's.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original is Component ? ((Component)(object)original).gameObject : (GameObject)(object)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			foreach (Object o in map.Values) Remap(o, map);
			copy.transform.SetParent(parent, false);
			if (copy.activeInHierarchy) copy.Propagate(true);
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = (GameObject)source.MemberwiseClone();
			copy.id = ++lastId;
			map[source] = copy;
			copy.components = new List<Component>();
			foreach (Component c in source.components)
			{
				Component cc = (Component)c.MemberwiseClone();
				cc.id = ++lastId;
				if (cc is MonoBehaviour) ((MonoBehaviour)cc).awoken = ((MonoBehaviour)cc).started = ((MonoBehaviour)cc).live = false;
				map[c] = cc;
				copy.components.Add(cc);
			}
			copy.transform = (Transform)map[source.transform];
			copy.transform.children = new List<Transform>();
			Host.objects.Add(copy);
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = Copy(child.gameObject, map);
				cc.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					Object target;
					if (v is Object && map.TryGetValue((Object)v, out target))
						f.SetValue(o, target);
					else if (v is Object[])
					{
						var a = (Object[])((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a[i] != null && map.TryGetValue(a[i], out target)) a[i] = target;
						f.SetValue(o, a);
					}
					else if (v is ICollection && !(v is Array))
						f.SetValue(o, Activator.CreateInstance(v.GetType(), v));
				}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; internal set; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Propagate(value);
		}

		internal void Propagate(bool on)
		{
			foreach (Component c in components.ToArray())
			{
				if (on && c is HingeJoint) ((HingeJoint)c).rest = c.transform.localRotation;
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null) continue;
				if (on) m.Wake();
				else m.Sleep();
			}
			if (!on) Host.StopRoutines(this);
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) ((MonoBehaviour)(Component)c).Wake();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			if (!Host.Send(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && m.awoken)
				{
					if (value) m.Wake();
					else m.Sleep();
				}
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float until;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		/// <summary>Awake once, then OnEnable once for each time it becomes active and enabled.</summary>
		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Host.Call(this, "Awake");
			}
			if (enabled && gameObject.activeInHierarchy && !live)
			{
				live = true;
				Host.Call(this, "OnEnable");
			}
		}

		internal void Sleep()
		{
			if (!live) return;
			live = false;
			Host.Call(this, "OnDisable");
		}

		internal void Destroyed()
		{
			Sleep();
			if (awoken) Host.Call(this, "OnDestroy");
		}

		/// <summary>Runs at once up to the first yield; the rest runs after each frame's Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			if (Host.Step(c)) Host.routines.Add(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine) { Host.routines.Remove(routine); }

		public void StopAllCoroutines()
		{
			Host.routines.RemoveAll(c => c.owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => { if (!destroyed) Host.Call(this, methodName); }));
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform p) { SetParent(p, true); }

		/// <summary>
		/// Only position and rotation are kept when worldPositionStays is set; local scale is left
		/// as is, where Unity also adjusts it to keep the world scale. No OnEnable or OnDisable is
		/// sent when the new parent changes whether the object is active in the hierarchy, which
		/// Unity does send.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 p = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
