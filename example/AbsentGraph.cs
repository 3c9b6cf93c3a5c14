// Stand-in for the play-state FSM graph asset (absent, like the scenes): the few calls the start needs.
using System;
using System.Collections;
using System.Collections.Generic;
using Caves.UI.Keyboard;
using NodeCanvas.Framework;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Stands in for the play-state FSM graph asset, which did not come with the code (graphs are engine assets,
    /// like scenes). It plays only the few calls the start needs, on the graph's object and a frame after the
    /// event, as a graph's transition would:
    /// - "OnSignUpStarted": the keyboard and the sign-up window are shown; a second later the keyboard's Enter is
    ///   pressed, so the window submits the name in its field, the one it generated unless one was typed (the
    ///   user's part, played here so the start runs unattended); the window raises "OnSignUpClicked"(name).
    /// - "OnSignUpClicked"(name): both are hidden and PlayStateFSM.Register(name) is called.
    /// - "OnGameDataLoaded": PlayStateFSM.SwitchToMode(PSMode.Menu), and the menu and its header are shown.
    /// Every other event is left to whoever reads the event log (the start prints each one).
    /// </summary>
    public class AbsentGraph : MonoBehaviour
    {
        private readonly Queue<Action> _pending = new Queue<Action>();
        private PlayStateFSM _fsm;

        private void Awake()
        {
            _fsm = GetComponent<PlayStateFSM>();
            Graph.EventSent += OnEvent;
        }

        private void OnDestroy()
        {
            Graph.EventSent -= OnEvent;
        }

        private void Update()
        {
            while (_pending.Count > 0)
                _pending.Dequeue()();
        }

        private void OnEvent(GraphEvent e)
        {
            switch (e.Name)
            {
                case "OnSignUpStarted":
                    _pending.Enqueue(() => StartCoroutine(SignUp()));
                    break;
                case "OnSignUpClicked":
                    _pending.Enqueue(() =>
                    {
                        Gui.hide(_fsm.wPopupSignUp);
                        Gui.hide(_fsm.wKeyboard);
                        _fsm.Register((string)e.Value);
                    });
                    break;
                case "OnGameDataLoaded":
                    _pending.Enqueue(() =>
                    {
                        _fsm.SwitchToMode(PSMode.Menu);
                        Gui.show(_fsm.wMenuHeader);
                        Gui.show(_fsm.wMenu);
                    });
                    break;
            }
        }

        private IEnumerator SignUp()
        {
            // The keyboard first: the window's input field hooks onto the keyboard shown when it is enabled.
            Gui.show(_fsm.wKeyboard);
            Gui.show(_fsm.wPopupSignUp);
            yield return new WaitForSeconds(1);
            ((WinKeyboard)_fsm.wKeyboard).OnEnterPressed();
        }
    }
}
