/*
 * Draws a dialog frame as three flat textures, a top bar, a content area and a bottom bar, and
 * moves and resizes it over time. It keeps a web view placed inside the content area. Animate sets
 * either the current location or an animation target. OnGUI then eases from the current rect to
 * the target each frame, commits the target when time runs out, and calls the stored callback
 * after drawing.
 */
using System;
using UnityEngine;

public class __PlayerIO_DialogBox_Animations : MonoBehaviour
{
    Texture2D topBar;
    Texture2D bottomBar;
    Texture2D content;

    internal PlayerIOClient.Internal.__PlayerIO_UWebViewInterop WebView;
    internal bool WebViewLoaded;

    /// <summary>
    /// Shared by every dialog. GetScreenRect subtracts these when limiting size to the screen.
    /// </summary>
    internal static int Margin;
    internal static int BarHeight;

    internal enum Anchor { Top, Center }
    internal class Location
    {
        public int Width;
        public int Height;
        public Anchor Anchor;

        /// <summary>
        /// Size is limited to the screen minus margins, and the height also loses two bars. On an
        /// 800x600 screen with Margin 10 and BarHeight 20, a 1000x300 request becomes 780x300.
        /// Center places it at (10, 150); Top puts y at -340, fully above the screen.
        /// </summary>
        public Rect GetScreenRect()
        {
            var rectWidth = Math.Min(Width, Screen.width - Margin * 2);
            var rectHeight = Math.Min(Height, Screen.height - Margin * 2 - BarHeight * 2);
            switch (Anchor)
            {
                case Anchor.Center: return new Rect((Screen.width / 2) - (rectWidth / 2), (Screen.height / 2) - (rectHeight / 2), rectWidth, rectHeight);
                case Anchor.Top: return new Rect((Screen.width / 2) - (rectWidth / 2), -rectHeight - BarHeight * 2, rectWidth, rectHeight);
                default: throw new NotImplementedException();
            }
        }
    }
    Location current;

    float animationStart, animationEnd;
    Location animationTarget;
    PlayerIOClient.Callback animationCallback;
    Rect lastDraw;

    public void Start()
    {
        topBar = createTexture("topbar", new Color(0.078f, 0.569f, 0.824f, 255));
        content = createTexture("content", Color.white);
        bottomBar = createTexture("bottombar", new Color(0.078f, 0.569f, 0.824f, 255));
    }

    /// <summary>
    /// Each texture is a 10x10 block of one colour, stretched when drawn.
    /// </summary>
    Texture2D createTexture(string name, Color color)
    {
        var texture = new Texture2D(10, 10);
        for (var x = 0; x != texture.width; x++) for (var y = 0; y != texture.height; y++) texture.SetPixel(x, y, color);
        texture.Apply();
        return texture;
    }

    internal void Animate(Anchor anchor, int contentWidth, int contentHeight, bool loading, float duration, PlayerIOClient.Callback animationCallback)
    {
        // If an animation is already running, current is snapped to the last drawn size with the
        // new anchor, so the new motion starts where the frame was.
        if (duration > 0)
        {
            if (animationTarget != null) current = new Location() { Anchor = anchor, Height = (int)lastDraw.height, Width = (int)lastDraw.width };
            animationTarget = new Location() { Anchor = anchor, Height = contentHeight, Width = contentWidth };
            animationStart = Time.time;
            animationEnd = Time.time + duration;
            this.animationCallback = animationCallback;
        }
        else
        {
            // A duration of zero or less skips animating and replaces current at once. Any pending
            // target and callback are left in place.
            current = new Location() { Anchor = anchor, Height = contentHeight, Width = contentWidth };
        }
    }

    public void OnGUI()
    {
        PlayerIOClient.Callback toCall = null;

        // current must have been set by Animate before the first OnGUI.
        var rect = current.GetScreenRect();
        if (animationTarget != null)
        {
            var total = animationEnd - animationStart;
            var elapsed = Time.time - animationStart;
            // value is the fraction of the duration that has passed. For example, 0.3 s into a 1 s
            // animation gives 0.3, and SmoothStep eases each coordinate between the current and
            // target rects.
            var value = elapsed / total;

            // At or past the end, the target becomes current. The callback is taken out before
            // drawing and invoked last, so it can start another animation.
            if (value >= 1)
            {
                this.current = animationTarget;
                toCall = animationCallback;
                animationCallback = null;
                animationTarget = null;
            }
            else
            {
                var targetRect = animationTarget.GetScreenRect();
                rect = new Rect(Mathf.SmoothStep(rect.x, targetRect.x, value),
                    Mathf.SmoothStep(rect.y, targetRect.y, value),
                    Mathf.SmoothStep(rect.width, targetRect.width, value),
                    Mathf.SmoothStep(rect.height, targetRect.height, value));
            }
        }

        // A very low GUI depth makes these draws appear above other GUI.
        GUI.depth = -99999; 
        // The bars sit outside the content rect, one BarHeight above it and one below it.
        GUI.DrawTexture(new Rect(rect.x, rect.y - BarHeight, rect.width, BarHeight), topBar);
        GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width, rect.height), content);
        GUI.DrawTexture(new Rect(rect.x, rect.y + rect.height, rect.width, BarHeight), bottomBar);
        lastDraw = rect;


        // The web view is shown only when no animation is running and its page has loaded. While
        // the frame rests but the page has not loaded, it is shown as loading.
        var visible = animationTarget == null && WebViewLoaded;
        var loading = animationTarget == null && !WebViewLoaded;
        // UpdateDisplay takes y before x.
        WebView.UpdateDisplay((int)rect.y, (int)rect.x, (int)rect.width, (int)rect.height, visible, loading);

        if (toCall != null) toCall.Invoke();
    }
}
