/*
 * Abstract base for the skill-button input handler. The static Current points at the live
 * instance, CtrlBtns lists the control buttons, and mCurHandleBtn is the button currently pressed.
 * Subclasses implement pointer down, up, drag and cancel, plus the state resets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	public abstract class SkillSenderBase : MonoBehaviour
	{
		public static SkillSenderBase Current;
		public List<SkillBtnLogic> CtrlBtns = new List<SkillBtnLogic>();
		/// <summary>
		/// Null whenever no press is active. SkillSender refuses a new press while it is set.
		/// </summary>
		public SkillBtnLogic mCurHandleBtn;

		public abstract bool OnPointDown(UnityEngine.EventSystems.PointerEventData eventData, SkillBtnLogic btn);

		public abstract void OnPointUp(UnityEngine.EventSystems.PointerEventData eventData, SkillBtnLogic btn);

		public abstract void OnDrag(UnityEngine.EventSystems.PointerEventData eventData, SkillBtnLogic btn);

		public abstract void OnCancel(UnityEngine.EventSystems.PointerEventData eventData, SkillBtnLogic btn);

		public abstract void ResetUIState();

		public abstract void ClearSkillCtrl();
	}
}
