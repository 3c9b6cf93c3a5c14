/*
 * Handles in-app purchases through Unity IAP and confirms them only after the game server verifies
 * them. Initialize registers twelve consumable products and starts the store, and OnInitialized
 * stores the controller that StartPurchase needs. ProcessPurchase sends each receipt to the server
 * and leaves it pending. The server answers through ResponseVerifyPurchaseSucceed, which confirms
 * the purchase and grants the reward, or through ResponseVerifyPurchaseFailed. Every outcome
 * reaches the UI as a global NodeCanvas event.
 */
using System;
using Caves.System.Time;
using Caves.src;
using Newtonsoft.Json;
using PlayerIOClient;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Caves.InApps
{
    
    public class InAppManager : IStoreListener
    {                
        private IStoreController controller;
        private IExtensionProvider extensions;
        private bool _initialized;
        
        public void Initialize()
        {            
            // The flag is set as soon as initialization is requested, so later calls do nothing
            // whether the store then succeeds or fails.
            if (_initialized)
            {
                return;
            }
            
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Each game-side product id maps to a Google Play store id. Ids that start with
            // ProductDiamonds grant gems and all others grant coins, and this is decided when the
            // purchase is verified.
            builder.AddProduct("Product1",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.coins1", "GooglePlay"}});
            builder.AddProduct("Product2",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.coins2", "GooglePlay"}});
            builder.AddProduct("Product3",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.coins3", "GooglePlay"}});
            builder.AddProduct("Product4",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.coins4", "GooglePlay"}});
            builder.AddProduct("Product5",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.coins5", "GooglePlay"}});
            builder.AddProduct("Product6",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.coins6", "GooglePlay"}});
                                                                
            builder.AddProduct("ProductDiamonds1",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.gems1", "GooglePlay"}});
            builder.AddProduct("ProductDiamonds2",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.gems2", "GooglePlay"}});
            builder.AddProduct("ProductDiamonds3",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.gems3", "GooglePlay"}});
            builder.AddProduct("ProductDiamonds4",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.gems4", "GooglePlay"}});
            builder.AddProduct("ProductDiamonds5",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.gems5", "GooglePlay"}});
            builder.AddProduct("ProductDiamonds6",  ProductType.Consumable, new IDs() {{"com.ixvitro.caves.gems6", "GooglePlay"}});
                                                                

            // The call is asynchronous: the store answers later through OnInitialized or
            // OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
            _initialized = true;
        }


        public IStoreController Controller { get { return controller; } }
        public IExtensionProvider Extensions { get { return extensions; } }

        public void OnInitialized(IStoreController pcontroller, IExtensionProvider pextensions)
        {
            Debug.Log("InApp initialized");
            // Until this runs, controller is null and StartPurchase fails at once.
            controller = pcontroller;
            extensions = pextensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("InApp initialize failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var id = e.purchasedProduct.definition.id;
            Debug.Log("Start verifying " + id);
            var receipt = e.purchasedProduct.receipt;
            // The receipt is a JSON object: its Store field names the store and its Payload holds
            // that store's own receipt data.
            var obj = JsonConvert.DeserializeObject<global::System.Collections.Generic.Dictionary<string,object>>(receipt);
            var Store = (string)obj["Store"];
            var Payload = (string)obj["Payload"];
            if(Store == "GooglePlay")
            {
                // For Google Play the payload is itself JSON, and its json and signature fields go
                // to the server to be checked.
                var Payload2 = JsonConvert.DeserializeObject<global::System.Collections.Generic.Dictionary<string, object>>(Payload);
                string json = (string)Payload2["json"];
                string signature = (string)Payload2["signature"];
                Registry.I.connection.Send("RequestVerifyPurchase", id, Store, json, signature);
            }
            else if(Store == "AppleAppStore")
            {
                // The App Store payload is sent whole, with a fixed string in the signature slot.
                Registry.I.connection.Send("RequestVerifyPurchase", id, Store, Payload, "applepayload");
            }


            // Pending keeps the transaction open until ResponseVerifyPurchaseSucceed confirms it.
            // This also applies to receipts from any other store, for which nothing is sent.
            return PurchaseProcessingResult.Pending;
        }
        
        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            // A user cancel raises OnPurchaseCancelled; every other reason raises
            // OnPurchaseFailed.
            if (reason == PurchaseFailureReason.UserCancelled)
            {
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnPurchaseCancelled");
            }
            else
            {
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnPurchaseFailed");
            }
            Debug.LogWarning("Purchase " + product.definition.id + " failed:" + reason);
        }

        public void StartPurchase(string purchase)
        {
            if (controller != null)
            {
                controller.InitiatePurchase(purchase);
            }
            else
            {
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnPurchaseFailed");
            }
        }

        public void ResponseVerifyPurchaseSucceed(Message m)
        {
            NodeCanvas.Framework.Graph.SendGlobalEvent("OnPurchaseSucceed");

            // The first string of the reply is the game-side product id, such as Product1. It is
            // used both to confirm the store transaction and to look up the reward.
            var productId = m.GetString(0);
            
            controller.ConfirmPendingPurchase(controller.products.WithID(productId));                        
            
            // The id must be a key of the rewards table, or the lookup throws after the purchase
            // has already been confirmed.
            var reward = Registry.I.inAppRewards[productId];
            if(productId.StartsWith("ProductDiamonds"))
            {
                User.I.addDiamonds(reward, Caves.System.GemsAdd.InApp);
            }
            else
            {
                User.I.addCoins(reward, Caves.System.CoinsAdd.InApp);
            }
            Caves.System.Analitika.purchase(productId, reward);
        }

        public void ResponseVerifyPurchaseFailed(Message m)
        {
            NodeCanvas.Framework.Graph.SendGlobalEvent("OnPurchaseFailed");
        }
    }
    
}
