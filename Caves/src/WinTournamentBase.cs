/*
 * On show lays out whatever children the derived window has placed in the grid and rewinds the
 * scroll view. On hide it destroys them.
 */
using UnityEngine;

public class WinTournamentBase : WinNGUIElement
{
    [SerializeField] protected UIGrid _grid;
    [SerializeField] protected UIScrollView _scrollView;

    public override void OnShow()
    {
        _grid.Reposition();
        _scrollView.ResetPosition();
        base.OnShow();
    }

    public override void OnHide()
    {
        NGUITools.DestroyChildrenMod(_grid.transform);
        base.OnHide();
    }
}
