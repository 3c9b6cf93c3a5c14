/*
 * Server-request state whose one-time send starts an in-app purchase for the product id on the
 * blackboard; the base class shows the processing indicator.
 */
using Caves.InApps;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State")]
    public class MakePurchaseState : RequestServerStateBase
    {
        public BBParameter<string> InApp;

        protected override void SendToServer()
        {
            InAppBehaviour.I.InAppManager.StartPurchase(InApp.value);
        }
    }
}
