// Stand-in of the Unity engine's UI event system (UnityEngine.EventSystems): the data of a pointer (touch or mouse) event.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			eligibleForClick = false;
			pointerId = -1;
			position = Vector2.zero;
			delta = Vector2.zero;
			pressPosition = Vector2.zero;
			clickTime = 0f;
			clickCount = 0;
			button = InputButton.Left;
		}

		public GameObject pointerEnter { get; set; }

		public GameObject pointerPress { get; set; }

		public GameObject rawPointerPress { get; set; }

		public GameObject pointerDrag { get; set; }

		public bool eligibleForClick { get; set; }

		public int pointerId { get; set; }

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }

		public Vector2 pressPosition { get; set; }

		public float clickTime { get; set; }

		public int clickCount { get; set; }

		public bool dragging { get; set; }

		public InputButton button { get; set; }

		// The camera of the canvas the press went to; null for a screen-space overlay canvas, as here.
		public Camera pressEventCamera { get; internal set; }

		public override string ToString()
		{
			return "Position: " + position + "\nDelta: " + delta + "\npointerPress: " + pointerPress + "\npointerEnter: " + pointerEnter;
		}
	}
}
