/*
 * On a click, sends the global event named Event with the integer Id, as set by BoostInfo.
 */
using NodeCanvas.Framework;
using UnityEngine;

public class FSMClickSenderInteger : MonoBehaviour
{
    public string Event;
    public int Id;

    public void OnClick()
    {
        Graph.SendGlobalEvent(Event, Id);
    }
}
