/*
 * Fills a grid, on show, with increment and decrement rows that each edit one private instance
 * field of the HealthSettings singleton, found by name through reflection, then lays out the grid
 * and resets the scroll view; hiding destroys the rows again.
 */
using System.Reflection;
using Caves.Logic;
using Caves.UI.Parts;
using UnityEngine;

namespace Caves.UI
{
    /// <summary>
    /// Debug window whose rows edit private HealthSettings fields found through reflection.
    /// </summary>
    public class WinDebug : WinNGUIElement
    {
        [SerializeField]
        private UIGrid _grid;

        [SerializeField]
        private UIScrollView _scrollView;

        [SerializeField]
        private GameObject _incDecPrefab;

        public override void OnShow()
        {
            var incDecObject = NGUITools.AddChild(_grid.gameObject, _incDecPrefab);
            var incDec = incDecObject.GetComponent<DebugIncDec>();
            // The field is looked up by its exact name with non-public instance flags, so renaming
            // it in HealthSettings breaks this row.
            var fi = HealthSettings.I.GetType().GetField("_startDamage", BindingFlags.NonPublic | BindingFlags.Instance);
            incDec.InitFloat(10, 10000000, 10, HealthSettings.I, fi);

            var incDecObject2 = NGUITools.AddChild(_grid.gameObject, _incDecPrefab);
            var incDec2 = incDecObject2.GetComponent<DebugIncDec>();
            var fi2 = HealthSettings.I.GetType().GetField("_damageIncreasePerMap", BindingFlags.NonPublic | BindingFlags.Instance);
            incDec2.InitFloat(1, 10000000, 1, HealthSettings.I, fi2);

            // Layout and scroll reset run after both rows exist so that they are included.
            _grid.Reposition();
            _scrollView.ResetPosition();

            base.OnShow();
        }

        public override void OnHide()
        {
            // Rows added on show are destroyed here so repeated shows do not pile them up.
            NGUITools.DestroyChildrenMod(_grid.transform);
            base.OnHide();
        }
    }
}
