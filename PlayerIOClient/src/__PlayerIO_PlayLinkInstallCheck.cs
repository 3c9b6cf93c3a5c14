/*
 * Makes sure a native install check runs at most once per app run, and only on iOS. Elsewhere, or
 * once the check is done, the callback runs at once. Otherwise a persistent GameObject with a
 * unique name holds the callback, its scene path goes to the native function, and Done ends the
 * check.
 */
using System;
using UnityEngine;

namespace PlayerIOClient
{
    public class __PlayerIO_PlayLinkInstallCheck : MonoBehaviour
    {
        private Callback callback;
        private static bool doneCheck = false;

        internal static void StartCheck(Callback callback)
        {
            if (doneCheck || Application.platform != RuntimePlatform.IPhonePlayer)
            {
                callback();
                return;
            }
            var ownChild = new GameObject("PlayerIO-" + Guid.NewGuid().ToString().Replace("-", ""));
            DontDestroyOnLoad(ownChild);
            ownChild.AddComponent(typeof(__PlayerIO_PlayLinkInstallCheck));
            ownChild.GetComponent<__PlayerIO_PlayLinkInstallCheck>().callback = callback;

            var go = ownChild;
            // The object was just created with no parent, so the loop leaves the path as "/" plus
            // its name.
            var path = "/" + go.name;
            while (go.transform.parent != null)
            {
                go = go.transform.parent.gameObject;
                path = "/" + go.name + path;
            }
            __PlayerIO_PlayLink_InstallCheck(path);
        }

        [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "__PlayerIO_PlayLink_InstallCheck")]
        private static extern void __PlayerIO_PlayLink_InstallCheck(string callbackReceiverPath);

        /// <summary>
        /// The input string is not read. Setting doneCheck makes later StartCheck calls run their
        /// callback straight away.
        /// </summary>
        public void Done(string input)
        {
            Destroy(gameObject);
            doneCheck = true;
            callback();
        }
    }
}
