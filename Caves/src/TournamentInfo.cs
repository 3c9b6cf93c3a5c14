/*
 * Widget references for one tournament row: cup, place, hat, player, level, score and medal view.
 */
using UnityEngine;

public class TournamentInfo : WinNGUIElement
{
    public UISprite Cup;
    public UILabel Place;
    public UI2DSprite Hat;
    public UILabel Player;
    public UILabel Level;
    public UILabel Score;
    public Caves.UI.Parts.MedalView MedalView;
}
