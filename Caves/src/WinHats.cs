/*
 * A window that lists skins in a table. Skin.I.addList fills it on show, the children are
 * destroyed on hide, and Redraw clears and refills it. The table is repositioned after each fill
 * so the entries are laid out, and Start launches the state machine on the same object.
 */
using Caves;
using Caves.Outfit;
using Caves.UI.Parts;
using ServersideGameCode;
using ServersideGameCode.Cups;
using ServersideGameCode.ServerMessages.RequestsWithResponses;
using ServersideGameCode.Skin;
using UnityEngine;

public class WinHats : WinNGUIElement
{
    [SerializeField]
    private UITable _table;

    [SerializeField]
    private UIScrollView _scrollView;

    /// <summary>
    /// Destroys the current children before refilling, so the table holds only the new list.
    /// </summary>
    public void Redraw()
    {
        NGUITools.DestroyChildrenMod(_table.transform);
        Skin.I.addList(_table.gameObject);
        _table.Reposition();
    }

    public override void OnShow()
    {
        Skin.I.addList(_table.gameObject);
        _table.Reposition();
        base.OnShow();
    }

    public override void OnHide()
    {
        NGUITools.DestroyChildrenMod(_table.transform);
        base.OnHide();
    }

    public void Start()
    {
        GetComponent<NodeCanvas.StateMachines.FSMOwner>().StartBehaviour();
    }

}
