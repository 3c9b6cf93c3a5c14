/*
 * On enable, sets its UISprite to the sprite named by the current outfit's Key, and skips this
 * while outfit definitions are not loaded.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Caves.UI.Atomic
{
    [ExcludeFromCodeCoverage]
    public class CurrentOutfitIcon : MonoBehaviour
    {
        void OnEnable()
        {
            if (Outfit.Outfits.I.Definition != null)
            {
                gameObject.GetComponent<UISprite>().spriteName = Outfit.Outfits.I.Definition[User.I.Outfit].Key;
            }
        }
    }
}
