// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform, coroutines and the inspector attributes): plain C#
// written for this project's scripts, not Unity's code. Poses are kept in world space: moving a
// parent does not move its children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] string m_Name = "";

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		internal virtual bool alive { get { return !m_Destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			if (a is null && b is null)
			{
				return true;
			}
			if (b is null)
			{
				return !a.alive;
			}
			if (a is null)
			{
				return !b.alive;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && o.alive; }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && !alive; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name here. Unity's Object.ToString adds the type in parentheses, as in
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return PlayerLoop.instantiate(original); }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { PlayerLoop.destroy(obj); }

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Active scene objects only: prefabs and inactive objects are not found.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in PlayerLoop.sm_Objects)
			{
				if (!go.alive || !go.activeInHierarchy)
				{
					continue;
				}
				if (go is T)
				{
					found.Add(go as T);
				}
				foreach (Component c in go.m_Components)
				{
					if (c is T && c.alive)
					{
						found.Add(c as T);
					}
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		Transform m_Transform;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Transform = (Transform)attach(typeof(Transform));
			PlayerLoop.sm_Objects.Add(this);
			PlayerLoop.sm_Roots.Add(m_Transform);
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}

		public string tag
		{
			get { return m_Tag; }
			// This stub stores any string as the tag. Unity throws when a tag that is not defined
			// in the tag manager is assigned.
			set { m_Tag = value; }
		}

		/// <summary>
		/// Objects that become active get Awake if they never had it; Start follows before their
		/// first update.
		/// </summary>
		public void SetActive(bool value)
		{
			m_ActiveSelf = value;
			if (value && activeInHierarchy && !m_IsAsset)
			{
				PlayerLoop.awakeHierarchy(this);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T && c.alive)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(m_Transform is RectTransform))
			{
				RectTransform rect = new RectTransform();
				rect.m_GameObject = this;
				m_Transform.replaceBy(rect);
				m_Components[m_Components.IndexOf(m_Transform)] = rect;
				m_Transform = rect;
				return rect;
			}
			Component c = attach(type);
			if (c is MonoBehaviour && activeInHierarchy && !m_IsAsset)
			{
				PlayerLoop.awake((MonoBehaviour)c);
			}
			return c;
		}

		internal Component attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour)
			{
				PlayerLoop.sm_Behaviours.Add((MonoBehaviour)c);
			}
			return c;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override bool alive { get { return !m_Destroyed && m_GameObject != null && !m_GameObject.m_Destroyed; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so setting it calls nothing. In Unity, enabled is a
		/// property, and changing it runs OnEnable or OnDisable on an active object.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken;
		[NonSerialized] internal bool m_Started;

		/// <summary>
		/// Runs the routine at once up to its first yield; the player loop resumes it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return PlayerLoop.startCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			PlayerLoop.stopCoroutines(this);
		}

		/// <summary>
		/// Calls the named method after time seconds of game time, even if the object was
		/// deactivated meanwhile.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.sm_Invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, time = Time.time + time });
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 m_Position;
		Quaternion m_Rotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 position
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		public Quaternion rotation
		{
			get { return m_Rotation; }
			set { m_Rotation = value.normalized; }
		}

		public Vector3 eulerAngles
		{
			get { return m_Rotation.eulerAngles; }
			set { m_Rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return m_Rotation * Vector3.forward; }
			set { m_Rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public int childCount { get { return m_Children.Count; } }

		public void SetParent(Transform newParent)
		{
			siblings.Remove(this);
			m_Parent = newParent;
			siblings.Add(this);
		}

		List<Transform> siblings { get { return m_Parent != null ? m_Parent.m_Children : PlayerLoop.sm_Roots; } }

		public int GetSiblingIndex() { return siblings.IndexOf(this); }
		public void SetAsLastSibling() { SetSiblingIndex(siblings.Count - 1); }

		public void SetSiblingIndex(int index)
		{
			List<Transform> list = siblings;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			m_Position += relativeTo == Space.Self ? m_Rotation * translation : translation;
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			rotation = relativeTo == Space.Self ? m_Rotation * turn : turn * m_Rotation;
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }

		internal virtual void copyPose(Transform from)
		{
			m_Position = from.m_Position;
			m_Rotation = from.m_Rotation;
			m_LocalScale = from.m_LocalScale;
		}

		internal void replaceBy(Transform other)
		{
			other.copyPose(this);
			int index = GetSiblingIndex();
			siblings[index] = other;
			other.m_Parent = m_Parent;
			other.m_Children = m_Children;
			foreach (Transform child in m_Children)
			{
				child.m_Parent = other;
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;

		internal override void copyPose(Transform from)
		{
			base.copyPose(from);
			RectTransform rect = from as RectTransform;
			if (rect != null)
			{
				anchoredPosition = rect.anchoredPosition;
				sizeDelta = rect.sizeDelta;
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
