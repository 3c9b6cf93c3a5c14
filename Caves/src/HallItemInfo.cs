/*
 * Widget references for one ranking row: place, league sprite, player, level, and gold, silver and
 * bronze cup counts. It has no logic; callers set the fields.
 */
using UnityEngine;

public class HallItemInfo : WinNGUIElement
{
    public UILabel Place;
    public UISprite League;
    public UILabel Player;
    public UILabel Level;

    public GameObject GoldSprite;
    public UILabel GoldCups;
    public GameObject SilverSprite;
    public UILabel SilverCups;
    public GameObject BronzeSprite;
    public UILabel BronzeCups;
}
