/*
 * Turns each Escape key press, which Unity also reports for the Android back button, into an
 * OnBackClicked event on this object's state machine.
 */
using UnityEngine;
using DG.Tweening;
using NodeCanvas.StateMachines;
using NodeCanvas.Framework;


public class AndroidBackButton : MonoBehaviour 
{
    private FSMOwner _fsm;
    
    private void Awake() 
	{
        _fsm = GetComponent<FSMOwner>();
	}
	
	private void Update() 
	{
	    if (Input.GetKeyDown(KeyCode.Escape))
	    {
            _fsm.SendEvent("OnBackClicked");
	    }
	}
}
