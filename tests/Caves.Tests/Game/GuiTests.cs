/*
 * Builds the Main scene and checks two UI pieces against it: showing and hiding a window through
 * Gui, and a StretchTable that resizes its widget to fit a table's rows. The window prefab is
 * assembled in code from a panel, the window component, a hide counter and a child label driven by
 * RandomTip; Gui then creates it under NGUIRoot. The StretchTable's private row height and shift
 * are set by reflection before the table lays itself out.
 */
using System.Reflection;
using Caves.UI;
using Caves.UI.Parts;
using UnityEngine;
using Xunit;

namespace Caves.Tests.Game
{
    [Collection("Engine")]
    public class GuiTests
    {
        /// <summary>
        /// Counts the OnHide calls that hiding the window delivers to components on the same
        /// object.
        /// </summary>
        private class HideCounter : MonoBehaviour, IOnHideListener
        {
            public int Hides;

            public void OnHide()
            {
                Hides++;
            }
        }

        [Fact]
        public void ShowAndHideRunTheWindowsOnShowAndOnHide()
        {
            GameScene.Build("gui");
            GameObject prefab = new GameObject("WinTips");
            prefab.AddComponent<UIPanel>();
            prefab.AddComponent<WinNGUIElement>();
            prefab.AddComponent<HideCounter>();
            GameObject tip = new GameObject("Tip");
            tip.transform.parent = prefab.transform;
            tip.AddComponent<UILabel>();
            tip.AddComponent<RandomTip>();

            // Created hidden and placed under NGUIRoot, without being registered with Gui.
            WinNGUIElement window = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(prefab);
            Assert.False(window.visible);
            Assert.Equal("NGUIRoot", window.transform.parent.name);

            Gui.show(window);
            Assert.True(window.visible);
            // Showing the window runs RandomTip, which fills the child label with a tip text.
            Assert.StartsWith("INFO_TIP", window.GetComponentInChildren<UILabel>(true).text);

            Gui.hide(window);
            Assert.False(window.visible);
            Assert.Equal(1, window.GetComponent<HideCounter>().Hides);

            // A fade-out overtaken by a new show leaves the window open.
            Gui.animationShowFade(window, 0.2);
            Gui.animationHideFade(window, 0.2);
            Gui.animationShowFade(window, 0.2);
            // RunUntil with a condition that is never true just runs 30 frames, long enough for
            // the 0.2 s fades to finish.
            EngineLoop.RunUntil(() => false, 30);
            Assert.True(window.visible);
            // The overtaken hide never completed, so OnHide was not called again.
            Assert.Equal(1, window.GetComponent<HideCounter>().Hides);

            Gui.animatedHide(window, 0.2);
            // animatedHide leaves the window visible until its fade ends, then hides it within 60
            // frames and calls OnHide a second time.
            Assert.True(window.visible);
            Assert.True(EngineLoop.RunUntil(() => !window.visible, 60));
            Assert.Equal(2, window.GetComponent<HideCounter>().Hides);
        }

        [Fact]
        public void AStretchTableCountsAPartlyFilledLastRow()
        {
            GameScene.Build("gui");
            GameObject box = new GameObject("Box");
            box.AddComponent<UIWidget>().height = 100;
            StretchTable stretch = box.AddComponent<StretchTable>();
            // Rows of 50 and a shift of 10 are private settings, so they are set through
            // reflection.
            typeof(StretchTable).GetField("_rowHeight", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(stretch, 50);
            typeof(StretchTable).GetField("_shift", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(stretch, 10);
            GameObject table = new GameObject("Table");
            table.transform.parent = box.transform;
            table.AddComponent<UITable>().columns = 2;
            // Seven cells in two columns make four rows, the last one half full.
            for (int i = 0; i < 7; i++)
                new GameObject("Cell").transform.parent = table.transform;
            EngineLoop.Frame();

            table.GetComponent<UITable>().Reposition();

            // 4 × 50 + 10 = 210; dropping the partly filled last row would give 160.
            Assert.Equal(4 * 50 + 10, box.GetComponent<UIWidget>().height);
        }
    }
}
