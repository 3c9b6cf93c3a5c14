/*
 * FSM state that fades in an optional modal and applies a visibility rule to each of up to five
 * sub-elements, then finishes itself 0.3 seconds after entry. Unassigned slots are skipped. On
 * exit it hides the listed elements in reverse order and then the modal, so the modal fades out
 * last.
 */
using System.Collections.Generic;
using System.Linq;
using Caves.src;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;
using UnityEngine;

namespace Caves.Nodes
{
	[Category("Caves State")]
	public class SubMenuState : FSMState
	{
		/// <summary>
		/// SetVisible shows on entry and hides on exit; SetVisibleAndKeepAfterExit shows on entry
		/// only; SetInvisible hides on entry only; SetInvisibleOnExit is untouched on entry and
		/// hidden on exit.
		/// </summary>
		public enum ElementState {
			SetVisible,
			SetVisibleAndKeepAfterExit,
			SetInvisible,
			SetInvisibleOnExit
		} 

		[BlackboardOnly]
    	public BBParameter<WinNGUIElement> Modal;

		[BlackboardOnly]
		public BBParameter<WinNGUIElement> SubElement1;
		public BBParameter<ElementState> SubElement1State;
		
		[BlackboardOnly]
		public BBParameter<WinNGUIElement> SubElement2;
		public BBParameter<ElementState> SubElement2State;

		[BlackboardOnly]
		public BBParameter<WinNGUIElement> SubElement3;
		public BBParameter<ElementState> SubElement3State;

		[BlackboardOnly]
		public BBParameter<WinNGUIElement> SubElement4;
		public BBParameter<ElementState> SubElement4State;

		[BlackboardOnly]
		public BBParameter<WinNGUIElement> SubElement5;
		public BBParameter<ElementState> SubElement5State;

		/// <summary>
		/// Pairs a sub-element with its rule so entry and exit can loop over them.
		/// </summary>
		class MenuSwitch
		{
			public BBParameter<WinNGUIElement> Element;
			public BBParameter<ElementState> State;
		}

		private float _animationTime = 0;

		/// <summary>
		/// Yields slots 1 to 5 in order, skipping any that are null or marked none.
		/// </summary>
		IEnumerable<MenuSwitch> SubElements()
		{
			if (SubElement1 != null && !SubElement1.isNone)
				yield return new MenuSwitch() {Element = SubElement1, State = SubElement1State};
			if (SubElement2 != null && !SubElement2.isNone)
				yield return new MenuSwitch() {Element = SubElement2, State = SubElement2State};
			if (SubElement3 != null && !SubElement3.isNone)
				yield return new MenuSwitch() {Element = SubElement3, State = SubElement3State};
			if (SubElement4 != null && !SubElement4.isNone)
				yield return new MenuSwitch() {Element = SubElement4, State = SubElement4State};
			if (SubElement5 != null && !SubElement5.isNone)
				yield return new MenuSwitch() {Element = SubElement5, State = SubElement5State};
		}

        protected override void OnEnter()
        {
			if(!Modal.isNone)
				Gui.animationShowFade(Modal.value, 0.2);

			foreach (var se in SubElements())
			{
				// Visibility is checked first, so an already shown element is not faded in again
				// and an already hidden one is not faded out.
				if ((se.State.value == ElementState.SetVisible || se.State.value == ElementState.SetVisibleAndKeepAfterExit) && !se.Element.value.visible)
					Gui.animationShowFade(se.Element.value, 0.2);
				else if(se.State.value == ElementState.SetInvisible && se.Element.value.visible)
					Gui.animationHideFade(se.Element.value, 0.2);
			}
			// Restarts the timer that OnUpdate uses to finish the state.
			_animationTime = 0;
        }

		protected override void OnExit()
		{
			foreach (var se in SubElements().Reverse())
			{
				if(se.State.value == ElementState.SetVisible || se.State.value == ElementState.SetInvisibleOnExit)
					Gui.animationHideFade(se.Element.value, 0.2);					
			}

			if (!Modal.isNone)
				Gui.animationHideFade(Modal.value, 0.2);
		}

		protected override void OnUpdate()
		{
			_animationTime += Time.deltaTime;
			// Finishes once 0.3 seconds have passed, which is after the 0.2 second fades started
			// on entry.
			if (_animationTime >= 0.3f)
			{
				Finish();
			}
		}
	}
}
