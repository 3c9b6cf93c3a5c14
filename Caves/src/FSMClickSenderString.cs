/*
 * On a click, sends the global event named Event with the string Id as its argument.
 */
using NodeCanvas.Framework;
using UnityEngine;

public class FSMClickSenderString : MonoBehaviour
{
    public string Event;
    public string Id;

    public void OnClick()
    {
        Graph.SendGlobalEvent(Event, Id);
    }
}
