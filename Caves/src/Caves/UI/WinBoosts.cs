/*
 * A window that lists one boost info entry per boost definition in a table. Entries are built when
 * the window is shown, destroyed when it is hidden, and cleared and rebuilt on Redraw. The table
 * is repositioned after each build so the new children are laid out. Start launches the state
 * machine on the same object.
 */
using Caves.Boost;
using Caves.UI.Parts;
using UnityEngine;

namespace Caves.UI
{
    public class WinBoosts : WinNGUIElement
    {
        [SerializeField]
        private UITable _table;

        /// <summary>
        /// Clears the table before building, so calling this while the window is shown replaces the
        /// entries instead of adding a second set.
        /// </summary>
        public void Redraw()
        {
            NGUITools.DestroyChildrenMod(_table.transform);
            BuildView();
            _table.Reposition();
        }

        private void BuildView()
        {
            for (int i = 0; i < Boosts.I.Definition.Length; i++)
            {
                var infoObject = NGUITools.AddChild(_table.gameObject, NewUIProvider.Instance().BoostInfo);
                var boostInfo = infoObject.GetComponent<BoostInfo>();
                // Each entry gets its index into Boosts.I.Definition, not the definition itself.
                boostInfo.Init(i);
            }

        }

        public override void OnShow()
        {
            BuildView();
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

}
