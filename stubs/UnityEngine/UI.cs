// Stand-in for Unity's UI, event and input-event parts (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): plain components that keep their values and raise their events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Listeners added in code, and the persistent ones a scene wires, which RemoveAllListeners keeps.
	/// </summary>
	public abstract class UnityEventBase<TAction> where TAction : class
	{
		protected readonly List<TAction> persistent = new List<TAction>();
		protected readonly List<TAction> listeners = new List<TAction>();

		public void AddListener(TAction call) { listeners.Add(call); }
		public void RemoveListener(TAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void AddPersistentListener(TAction call) { persistent.Add(call); }

		protected List<TAction> Calls
		{
			get
			{
				var calls = new List<TAction>(persistent);
				calls.AddRange(listeners);
				return calls;
			}
		}
	}

	public class UnityEvent : UnityEventBase<UnityAction>
	{
		public void Invoke()
		{
			foreach (var call in Calls) call();
		}
	}

	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
	{
		public void Invoke(T0 arg0)
		{
			foreach (var call in Calls) call(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class Toggle : MonoBehaviour
	{
		bool value;

		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

		public bool isOn
		{
			get { return value; }
			set
			{
				if (this.value == value) return;
				this.value = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ScrollRect : MonoBehaviour
	{
		Vector2 position;

		public UnityEvent<Vector2> onValueChanged { get; } = new UnityEvent<Vector2>();

		public float horizontalNormalizedPosition
		{
			get { return position.x; }
			set { SetPosition(new Vector2(value, position.y)); }
		}

		public float verticalNormalizedPosition
		{
			get { return position.y; }
			set { SetPosition(new Vector2(position.x, value)); }
		}

		/// <summary>
		/// This stub raises onValueChanged at once from the setter. Unity's ScrollRect raises it
		/// from LateUpdate after the content has moved, and it reads the normalized positions from
		/// the content bounds.
		/// </summary>
		void SetPosition(Vector2 value)
		{
			if (value.x == position.x && value.y == position.y) return;
			position = value;
			onValueChanged.Invoke(value);
		}
	}

	public class Text : MonoBehaviour
	{
		public string text { get; set; }
	}

	public class Image : MonoBehaviour
	{
		/// <summary>
		/// Unity clamps fillAmount into the range 0 to 1 when it is set, but this stub keeps any
		/// value as given.
		/// </summary>
		public float fillAmount { get; set; } = 1;
		public Sprite sprite { get; set; }
	}

	public class RawImage : MonoBehaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public Vector2 delta { get; set; }
	}
}
