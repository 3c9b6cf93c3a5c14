/*
 * Base widget holder for a mission entry, exposing its mission text label.
 */
using UnityEngine;

public class MissionBaseInfo : WinNGUIElement
{
    public UILabel Mission;
}
