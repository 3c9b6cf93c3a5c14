/*
 * On enable, shows the default sprite of the user's current skin in its UI2DSprite.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;


namespace Caves.UI.Atomic
{
    [ExcludeFromCodeCoverage]
    public class CurrentHatIcon : MonoBehaviour 
    {
        void OnEnable()
        {
           gameObject.GetComponent<UI2DSprite>().sprite2D = Skin.I.info[User.I.skin].img.Default;
        }
    }
}
