/*
 * Passes Unity messages and per-frame calls from this component to its Owner. Page-loaded and
 * page-message strings become the matching TriggerEvent kinds.
 */
using UnityEngine;

public class __PlayerIO_UWebView_CallbackReceiver : MonoBehaviour
{
    internal PlayerIOClient.Internal.__PlayerIO_UWebViewInterop Owner;

    public void UWebViewLoaded(string message)
    {
        Owner.TriggerEvent(PlayerIOClient.Internal.__PlayerIO_UWebViewInterop.__PlayerIO_UWebViewInterop_Event.PageLoaded, message);
    }

    public void UWebViewMessage(string message)
    {
        Owner.TriggerEvent(PlayerIOClient.Internal.__PlayerIO_UWebViewInterop.__PlayerIO_UWebViewInterop_Event.MessageFromPage, message);
    }

    /// <summary>
    /// Owner must be set before Unity's first Update or OnGUI on this component.
    /// </summary>
    public void Update()
    {
        Owner.OnUpdate();
    }

    public void OnGUI()
    {
        Owner.OnGUI();
    }
}
