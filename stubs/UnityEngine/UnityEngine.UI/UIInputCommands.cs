// Stand-in of the Unity engine's UI input module: what the player's typed `click`, `type` and `dump` do to the UI, as a touch and the on-screen keyboard would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// Found by the engine loop, which hands it the object at the command's path.
	internal class UIInputCommands : IEngineCommandHandler
	{
		public bool Click(GameObject go)
		{
			string result = Press(go);
			if (result == null)
			{
				return false;
			}
			Console.WriteLine(result);
			return true;
		}

		public bool Type(GameObject go, string text)
		{
			string result = Edit(go, text);
			if (result == null)
			{
				return false;
			}
			Console.WriteLine(result);
			return true;
		}

		public string Describe(GameObject go)
		{
			return DescribeUI(go);
		}

		// The scene's event system; the engine's scenes with UI carry one, so one is made if the scene lacks it.
		private static EventSystem CurrentEventSystem()
		{
			EventSystem es = EventSystem.current;
			if (es == null)
			{
				GameObject go = new GameObject("EventSystem");
				es = go.AddComponent<EventSystem>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			return es;
		}

		// A press reaches only what a CanvasGroup above it lets take presses.
		private static bool BlocksRaycasts(GameObject target)
		{
			Transform t = target.transform;
			while (t != null)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled)
				{
					if (!group.blocksRaycasts)
					{
						return false;
					}
					if (group.ignoreParentGroups)
					{
						break;
					}
				}
				t = t.parent;
			}
			return true;
		}

		private static string Name(GameObject go)
		{
			return go == null ? "nothing" : go.name;
		}

		// A touch on the object, pressed and released on it: enter, down, up, click, exit, each to the nearest object (it or a parent) that handles it.
		// Null when nothing on it or above it handles a press.
		internal static string Press(GameObject target)
		{
			if (target == null || !target.activeInHierarchy)
			{
				return "click: " + Name(target) + " is not active";
			}
			if (!BlocksRaycasts(target))
			{
				return "click: " + Name(target) + " takes no presses (a CanvasGroup above it lets them through)";
			}
			if (ExecuteEvents.GetEventHandler<IPointerDownHandler>(target) == null && ExecuteEvents.GetEventHandler<IPointerUpHandler>(target) == null && ExecuteEvents.GetEventHandler<IPointerClickHandler>(target) == null)
			{
				return null;
			}
			EventSystem es = CurrentEventSystem();
			Vector3 world = target.transform.position;
			PointerEventData pointer = new PointerEventData(es);
			pointer.pointerId = 0;
			pointer.button = PointerEventData.InputButton.Left;
			pointer.position = new Vector2(world.x, world.y);
			pointer.delta = Vector2.zero;
			pointer.pressPosition = pointer.position;
			pointer.eligibleForClick = true;
			pointer.clickCount = 1;
			pointer.clickTime = Time.unscaledTime;
			es.pointerOverUI = true;
			List<GameObject> entered = new List<GameObject>();
			try
			{
				for (Transform t = target.transform; t != null; t = t.parent)
				{
					entered.Add(t.gameObject);
					ExecuteEvents.Execute(t.gameObject, pointer, ExecuteEvents.pointerEnterHandler);
				}
				pointer.pointerEnter = target;

				// A press away from the selected object deselects it.
				GameObject selectHandler = ExecuteEvents.GetEventHandler<ISelectHandler>(target);
				if (selectHandler != es.currentSelectedGameObject)
				{
					es.SetSelectedGameObject(null, pointer);
				}

				GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerDownHandler);
				if (pressed == null)
				{
					pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
				}
				pointer.pointerPress = pressed;
				pointer.rawPointerPress = target;

				ExecuteEvents.Execute(pointer.pointerPress, pointer, ExecuteEvents.pointerUpHandler);
				GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
				bool clicked = false;
				if (pointer.pointerPress != null && pointer.pointerPress == clickHandler && pointer.eligibleForClick)
				{
					clicked = ExecuteEvents.Execute(pointer.pointerPress, pointer, ExecuteEvents.pointerClickHandler);
				}
				pointer.eligibleForClick = false;
				pointer.pointerPress = null;
				pointer.rawPointerPress = null;

				// The finger lifts: the pointer leaves.
				foreach (GameObject go in entered)
				{
					ExecuteEvents.Execute(go, pointer, ExecuteEvents.pointerExitHandler);
				}
				pointer.pointerEnter = null;
				return "click: " + Name(target) + (clicked ? " -> clicked " + Name(clickHandler) : (pressed != null ? " -> pressed " + Name(pressed) : " -> no handler"));
			}
			finally
			{
				es.pointerOverUI = false;
			}
		}

		// A touch on the field, the on-screen keyboard's text, then the keyboard closed (which ends the edit); on a slider, its
		// value. Null when the object has neither.
		internal static string Edit(GameObject target, string text)
		{
			if (target == null || !target.activeInHierarchy)
			{
				return "type: " + Name(target) + " is not active";
			}
			InputField field = target.GetComponent<InputField>();
			if (field == null || !field.isActiveAndEnabled)
			{
				return Slide(target, text);
			}
			Press(target);
			if (field == null || !field.IsActive() || !field.IsInteractable())
			{
				return "type: " + Name(target) + " takes no text";
			}
			field.ActivateInputField();
			field.ReceiveKeyboardText(text);
			field.DeactivateInputField();
			return "type: " + Name(target) + " text=" + Quote(field.text);
		}

		// A slider dragged to the typed value (its onValueChanged hears the change). Null when the object has no slider.
		internal static string Slide(GameObject target, string text)
		{
			Slider slider = target.GetComponent<Slider>();
			if (slider == null || !slider.isActiveAndEnabled)
			{
				return null;
			}
			float value;
			if (!slider.IsInteractable() || !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return "type: " + Name(target) + " takes a number between " + Number(slider.minValue) + " and " + Number(slider.maxValue);
			}
			slider.value = value;
			return "type: " + Name(target) + " slider=" + Number(slider.value);
		}

		private static string Quote(string s)
		{
			return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
		}

		private static string Number(float f)
		{
			return f.ToString("0.###", CultureInfo.InvariantCulture);
		}

		// What `dump` shows of an object's UI: each text and each control's value ("" when it has none).
		internal static string DescribeUI(GameObject go)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Component c in go.GetComponents<Component>())
			{
				Behaviour b = c as Behaviour;
				if (b == null || !b.enabled)
				{
					continue;
				}
				string part = null;
				if (c is Text)
				{
					part = "text=" + Quote(((Text)c).text);
				}
				else if (c is InputField)
				{
					part = "input=" + Quote(((InputField)c).text);
				}
				else if (c is Toggle)
				{
					part = "toggle=" + (((Toggle)c).isOn ? "on" : "off");
				}
				else if (c is Slider)
				{
					part = "slider=" + Number(((Slider)c).value);
				}
				else if (c is Scrollbar)
				{
					part = "scrollbar=" + Number(((Scrollbar)c).value);
				}
				else if (c is Dropdown)
				{
					Dropdown d = (Dropdown)c;
					string caption = d.value >= 0 && d.value < d.options.Count ? d.options[d.value].text : null;
					part = "dropdown=" + d.value + (caption != null ? " " + Quote(caption) : "");
				}
				else if (c is Button)
				{
					part = "button";
				}
				else if (c is ScrollRect)
				{
					ScrollRect s = (ScrollRect)c;
					part = "scroll=(" + Number(s.horizontalNormalizedPosition) + "," + Number(s.verticalNormalizedPosition) + ")";
				}
				else if (c is EventTrigger)
				{
					part = "trigger";
				}
				if (part == null)
				{
					continue;
				}
				Selectable sel = c as Selectable;
				if (sel != null && !sel.IsInteractable())
				{
					part += " (not interactable)";
				}
				if (sb.Length > 0)
				{
					sb.Append(' ');
				}
				sb.Append(part);
			}
			return sb.ToString();
		}
	}
}
