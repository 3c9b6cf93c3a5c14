/*
 * Lists every defined outfit, one OutfitInfoUI row per index, and on show scrolls to the player's
 * current outfit. Rows are built on show and destroyed on hide, and Redraw rebuilds them without
 * resetting the scroll.
 */
using Caves.Outfit;
using Caves.UI.Parts;
using NodeCanvas.StateMachines;
using ServersideGameCode.Outfits;
using UnityEngine;

public class WinOutfits : WinNGUIElement
{
    [SerializeField] private UIGrid _grid;
    [SerializeField] private UIScrollView _scrollView;

    public void Start()
    {
        GetComponent<FSMOwner>().StartBehaviour();
    }

    public override void OnShow()
    {
        BuildView();
        _grid.Reposition();
        _scrollView.ResetPosition();

        // Scrolls one cell height per outfit index, so with 100-unit cells and outfit 3 it moves
        // 300 units. The clamp below keeps high indices from scrolling past the end of the list.
        _scrollView.MoveRelative(new Vector3(0, _grid.cellHeight * User.I.Outfit, 0));
        _scrollView.RestrictWithinBounds(true, true, true);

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

    private void BuildView()
    {
        for (var i = 0; i < Outfits.I.Definition.Length; ++i)
        {
            var outfit = NGUITools.AddChild(_grid.gameObject, NewUIProvider.Instance().OutfitInfo);

            var behaviour = outfit.GetComponent<OutfitInfoUI>();

            behaviour.Init(i);
        }
    }
}
