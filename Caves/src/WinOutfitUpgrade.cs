/*
 * Lists one upgrade row per ability of the outfit chosen in UnlockedOutfitView, under that
 * outfit's localized name. OnShow builds the rows, lays out the grid and rewinds the scroll view,
 * and OnHide destroys them. Redraw rebuilds them in place without moving the scroll position.
 */
using Caves.Outfit;
using Caves.UI.Parts;
using NodeCanvas.StateMachines;
using ServersideGameCode.Outfits;
using UnityEngine;

public class WinOutfitUpgrade : WinNGUIElement
{
    [SerializeField] private UIGrid _grid;
    [SerializeField] private UIScrollView _scrollView;
    [SerializeField] private UILabel _title;

    public void Start()
    {
        GetComponent<FSMOwner>().StartBehaviour();
    }

    public override void OnShow()
    {
        BuildView();
        _grid.Reposition();
        _scrollView.ResetPosition();
        base.OnShow();
    }

    public override void OnHide()
    {
        NGUITools.DestroyChildrenMod(_grid.transform);
        base.OnHide();
    }

    public void Redraw()
    {
        NGUITools.DestroyChildrenMod(_grid.transform);
        BuildView();
        _grid.Reposition();
    }

    /// <summary>
    /// Read from a static on UnlockedOutfitView, so that value must be set before this window is
    /// shown or redrawn.
    /// </summary>
    public int OutfitChosen { get { return UnlockedOutfitView.HackOutfitChosen; } }

    private void BuildView()
    {
        var outfitId = OutfitChosen;
        var outfitDefinition = Outfits.I.Definition[outfitId];

        var outfitName = outfitDefinition.Key;

        _title.text = Localization.Get(outfitName);

        // Each row gets the outfit id and its ability index, so an outfit with three abilities
        // yields rows 0, 1 and 2.
        for (var i = 0; i < outfitDefinition.Abilities.Length; ++i)
        {
            var outfitInfo = NGUITools.AddChild(_grid.gameObject, NewUIProvider.Instance().OutfitUpgradeInfo);

            var behaviour = outfitInfo.GetComponent<OutfitUpgradeInfo>();

            behaviour.Init(outfitId, i);
        }
    }
}
