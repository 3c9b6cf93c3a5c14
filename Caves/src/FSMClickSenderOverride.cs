/*
 * Like FSMClickSender, but takes the name from _event, so "Shop" sends "OnShopClicked" whatever
 * the object is called.
 */
using NodeCanvas.Framework;
using UnityEngine;

public class FSMClickSenderOverride : MonoBehaviour
{
    [SerializeField]
    private string _event;

    public void OnClick()
    {
        Graph.SendGlobalEvent("On" + _event + "Clicked");
    }
}
