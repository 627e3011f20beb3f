// Stand-in for Unity's UI module (UnityEngine.UI) and its events (UnityEngine.Events): state
// only, nothing is drawn; written for this project's scripts, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_Calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// The scripts only name this namespace.
	/// </summary>
	public static class SceneManager { }
}
