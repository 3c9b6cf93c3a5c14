/*
 * On a click, sends a global event built from this object's name: "Play" gives "OnPlayClicked".
 */
using NodeCanvas.Framework;
using UnityEngine;

public class FSMClickSender : MonoBehaviour 
{
    public void OnClick()
    {
        Graph.SendGlobalEvent("On" + name + "Clicked");
    }
}
