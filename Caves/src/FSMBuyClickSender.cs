/*
 * On a click, sends the global "OnBuyClicked" event with the parent object's name as its argument.
 */
using NodeCanvas.Framework;
using UnityEngine;

public class FSMBuyClickSender : MonoBehaviour
{
    public void OnClick()
    {
        Graph.SendGlobalEvent("OnBuyClicked", transform.parent.name);
    }
}
