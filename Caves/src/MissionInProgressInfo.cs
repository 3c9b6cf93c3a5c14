/*
 * Mission entry that adds a reward label, a new-mission marker and a checkbox object.
 */
using UnityEngine;

public class MissionInProgressInfo : MissionBaseInfo
{
    public UILabel Reward;

    public GameObject NewMission;
    public GameObject Checkbox;
}
