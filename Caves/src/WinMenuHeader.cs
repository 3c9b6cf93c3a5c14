/*
 * A header that shows the player's name, level, current score, leaderboard position with its cup
 * icon, and hat sprite. The text parts are set on show, and the hat sprite is refreshed every
 * frame.
 */
using ServersideGameCode;
using ServersideGameCode.Cups;
using System;
using System.Linq;
using UnityEngine;
using Caves.UI;
using Caves;
using Caves.src;

public class WinMenuHeader : WinNGUIElement
{
    public UILabel NumberText;
    public UILabel NameText;
    public UILabel ScoreText;
    public UILabel LevelText;
    public UI2DSprite HatSprite;
    public UISprite CupSprite;

    public override void OnShow()
    {
        base.OnShow();

        NameText.text = User.I.name;
        LevelText.text = Localization.Get("LEVEL") + " " + User.I.Level;

        // A value of -1 means there is no current score, and it is shown as three dashes.
        ScoreText.text = Registry.I.playerScoreCurrent == -1 ? "---" : Registry.I.playerScoreCurrent.ToString();

        int pos = Leaderboard.PlayerPosition;
        NumberText.text = pos == -1 ? "--" : pos.ToString();        
        // The position is shown 1-based but passed 0-based to SetCupIcon, so position 3 becomes 2.
        // The -1 for no position is passed unchanged.
        Leaderboard.SetCupIcon(CupSprite, pos == -1 ? pos : pos-1, Registry.I.allLeaderbards.Count);
    }


    public void Update()
    {

        // Set every frame, so a skin change appears without reopening the header. It uses the
        // first tile of the skin's big image.
        HatSprite.sprite2D = Skin.I.info[User.I.skin].imgBig.tiles[0];
    }
}
