// Stand-in of the Unity engine (UnityEngine.UI, .Events, .EventSystems): UI components hold their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>A listener without arguments.</summary>
	public delegate void UnityAction();

	/// <summary>An event: listeners added at run time are called by Invoke.</summary>
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>Base of the UI components.</summary>
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	/// <summary>A drawn UI element: its colour.</summary>
	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	/// <summary>A text label.</summary>
	public class Text : Graphic
	{
		string textValue = "";

		public string text
		{
			get { return textValue; }
			set { textValue = value ?? ""; }
		}
	}

	/// <summary>An image: sprite and fill amount.</summary>
	public class Image : Graphic
	{
		float fillAmountValue = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return fillAmountValue; }
			set { fillAmountValue = Mathf.Clamp01(value); }
		}
	}

	/// <summary>Sprites a selectable shows in its states.</summary>
	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
	}

	/// <summary>A UI element that can be pressed or selected.</summary>
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;

		public SpriteState spriteState { get; set; }

		/// <summary>The target image: the Image of the same object unless set.</summary>
		public Image image
		{
			get { return GetComponent<Image>(); }
		}
	}

	/// <summary>A button: onClick is invoked when tapped.</summary>
	public class Button : Selectable
	{
		public UnityEvent onClick { get; set; } = new UnityEvent();
	}

	/// <summary>A toggle: on or off.</summary>
	public class Toggle : Selectable
	{
		public bool isOn { get; set; } = true;
	}

	/// <summary>A slider: value between 0 and 1.</summary>
	public class Slider : Selectable
	{
		float valueValue;

		public float value
		{
			get { return valueValue; }
			set { valueValue = Mathf.Clamp01(value); }
		}
	}

	/// <summary>A text input field.</summary>
	public class InputField : Selectable
	{
		string textValue = "";

		/// <summary>The text; its label, the child "Text" as Unity makes an input field, shows it.</summary>
		public string text
		{
			get { return textValue; }
			set
			{
				textValue = value ?? "";
				Transform label = transform.Find("Text");
				if (label != null) label.GetComponent<Text>().text = textValue;
			}
		}
	}

	/// <summary>A drop-down list: the index of the chosen option.</summary>
	public class Dropdown : Selectable
	{
		public int value { get; set; }
	}

	/// <summary>A scroll view: its normalized positions.</summary>
	public class ScrollRect : UIBehaviour
	{
		public float verticalNormalizedPosition { get; set; } = 1f;

		public float horizontalNormalizedPosition { get; set; }
	}
}
