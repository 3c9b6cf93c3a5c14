/*
 * Base HUD that, on show, adds an icon to a table for each activated boost and, on hide, destroys
 * them. Update copies the player's total score into the label every frame.
 */
using Caves.Boost;
using Caves.src;
using UnityEngine;

public class WinPlayBase : WinNGUIElement
{
    public UILabel ScoreText;
    [SerializeField] private UITable _boostTable;

    public override void OnShow()
    {
        base.OnShow();

        Boosts boosts = Boosts.I;

        for (var i = 0; i < boosts.Definition.Length; ++i)
        {
            if (boosts.Activated[i])
            {
                boosts.Definition[i].AddBoostIcon(_boostTable.gameObject);
            }
        }

        _boostTable.Reposition();
    }

    public override void OnHide()
    {
        base.OnHide();
        NGUITools.DestroyChildrenMod(_boostTable.transform);
    }

    public virtual void Update()
    {
        // No player exists, so the label keeps its last text.
        if (Registry.I.player == null)
        {
            return;
        }

        ScoreText.text = Registry.I.player.ScoreCounter.TotalScore.ToString();
    }
}
