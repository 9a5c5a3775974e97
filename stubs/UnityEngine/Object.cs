// Stand-in for the Unity engine's objects: Object, GameObject, Component, MonoBehaviour and Transform,
// with only the members the game's scripts call and the few the host (Host.cs) needs.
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
		public virtual string name { get; set; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		// As in Unity, a destroyed object equals null and converts to false.
		public static bool operator ==(Object a, Object b) =>
			ReferenceEquals(a, null) || ReferenceEquals(b, null) ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		internal Object Clone() => (Object)MemberwiseClone();

		/// <summary>
		/// Destroys at once in this stub, taking a GameObject and its children out of the scene
		/// immediately; Unity waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g) g.DestroyTree();
			else obj.destroyed = true;
		}

		/// <summary>
		/// Takes only a GameObject here, so the cast fails for a component; Unity also accepts a
		/// component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		/// <summary>A copy of the object with its components and children, awake at once.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = (original as GameObject ?? ((Component)original).gameObject).Copy(null);
			copy.transform.position = position;
			Host.Awaken(copy);
			return original is GameObject ? copy : copy.transform;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		/// <summary>Host side: adds a script with the serializer's defaults ("" strings, new GUIStyles).</summary>
		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null)
					f.SetValue(c, f.FieldType == typeof(string) ? "" : f.FieldType == typeof(GUIStyle) ? new GUIStyle() : null);
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

		/// <summary>
		/// Matches only a whole name in this stub, while Unity's Find also accepts a path with
		/// slashes.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		/// <summary>Calls the method on every script of the object; one that returns IEnumerator runs as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
			{
				var method = Host.Method(script, methodName);
				if (method == null) continue;
				received = true;
				if (Host.Invoke(script, method, method.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
					script.StartCoroutine(routine);
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal void DestroyTree()
		{
			destroyed = true;
			Host.objects.Remove(this);
			foreach (var c in components) c.destroyed = true;
			foreach (var child in transform.children.ToList()) child.gameObject.DestroyTree();
		}

		internal GameObject Copy(Transform parent)
		{
			var g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			g.transform.eulerAngles = transform.eulerAngles;
			foreach (var c in components.Skip(1))
			{
				var k = (Component)c.Clone();
				k.gameObject = g;
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				g.components.Add(k);
			}
			foreach (var child in transform.children.ToList()) child.gameObject.Copy(g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Host.StartCoroutine(this, Repeat(methodName, time, repeatRate));

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Host.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	/// <summary>Position is the parent's position plus localPosition; parents are not rotated or scaled.</summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, eulerAngles, localScale = Vector3.one;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				var kept = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = kept;
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		/// <summary>
		/// Looks only at direct children by whole name in this stub, while Unity's FindChild also
		/// follows a path with slashes.
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		public void LookAt(Transform target)
		{
			var d = target.position - position;
			eulerAngles = new Vector3(-(float)(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI),
				(float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}
}
