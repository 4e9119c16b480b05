// Stand-in for Unity's UI (UnityEngine.UI), UnityEvents (UnityEngine.Events) and event system
// (UnityEngine.EventSystems): the state and callbacks the game uses, nothing drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void Invoke()
		{
			foreach(UnityAction call in calls.ToArray())
				call();
		}
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			calls.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach(UnityAction<T0> call in calls.ToArray())
				call(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;

		internal override Component Clone()
		{
			Button copy = (Button)base.Clone();
			copy.onClick = new UnityEvent();
			return copy;
		}
	}

	/// <summary>
	/// Setting isOn to a new value calls the onValueChanged listeners.
	/// </summary>
	public class Toggle : Behaviour
	{
		bool _isOn;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public bool interactable = true;

		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if(_isOn == value)
					return;
				_isOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		public GameObject currentSelectedGameObject { get; private set; }

		void Awake()
		{
			current = this;
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}
}
