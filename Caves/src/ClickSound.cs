/*
 * On a click, plays the shared button sound through Sounds.I.playButtonClick.
 */
using Caves.src;
using UnityEngine;

public class ClickSound : MonoBehaviour
{
    public void OnClick()
    {
        Sounds.I.playButtonClick();
    }
}
