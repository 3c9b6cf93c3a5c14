/*
 * Builds a horizontally tiled background from three copies of the first sprite tile: a centre
 * copy, one to its left and one to its right. Each draw repositions the copies against the camera
 * scroll to give a parallax effect. When constantY is false the object is a child of the main
 * camera and is placed in camera-local space; otherwise it is left unparented and pinned to the
 * camera's world x at a fixed y. A static counter gives each new backdrop the next sorting order,
 * so later backdrops draw above earlier ones in the same sorting layer.
 */
using Caves.CameraUtils;

public class FlxBackdrop : FlxObject{
    /// <summary>
    /// Shared by all instances and incremented once per constructor, so each backdrop's three
    /// renderers get one distinct sortingOrder.
    /// </summary>
    private static int order = 0;

    private double _scrollX;
    private double _scrollY;

    /// <summary>
    /// Width of one tile in pixels, used as the period of the horizontal wrap in draw.
    /// </summary>
    private int _scrollW;

    private bool _repeatX;

    // Layout
    private bool _constantY;
    private float _constantYvalue;

    /**
     * Instantiates a backdrop.
     * 
     * @param Graphic        Image asset.
     * @param ScrollX        Amount the image should scroll automatically along the X axis.
     * @param ScrollY        Amount the image should scroll automatically along the Y axis.
     * @param RepeatX        repeat in x
     */
    public FlxBackdrop(SpriteContainer bitmap, double scrollX, double scrollY, bool repeatX, string layerName = "Backdrop", bool constantY = false, float constantYvalue = 0) : base(){
        // With constantY the object keeps no camera parent, because draw then sets its world
        // position directly.
        if(!constantY)
            unityGO.transform.parent = UnityEngine.Camera.main.transform; //Make backdrop like child of camera. It also will be moved by camera

        unityGO.name = GetType().ToString();

        var spriteRenderer             = unityGO.AddComponent<UnityEngine.SpriteRenderer>();
                                         spriteRenderer.sprite = bitmap.tiles[0];
                                         spriteRenderer.sortingLayerName = layerName;
                                         spriteRenderer.sortingOrder = order;
    
        //Make Left part of BG
        var leftPartObject = new UnityEngine.GameObject("Left");
                                         leftPartObject.transform.parent = unityGO.transform;
        var leftRenderer   = leftPartObject.AddComponent<UnityEngine.SpriteRenderer>();
                                         leftRenderer.sprite = bitmap.tiles[0];
                                         leftRenderer.sortingLayerName = layerName;
                                         leftRenderer.sortingOrder = order;
        var leftPos    = leftPartObject.transform.localPosition;     
                                         // The left and right copies sit one tile width on each
                                         // side of the centre copy, so the group covers three tile
                                         // widths. Shifting it left by less than one tile in draw
                                         // still leaves the centre span covered.
                                         leftPos.x     = -bitmap.tiles[0].rect.width;
                                         leftPartObject.transform.localPosition = leftPos;
    
        //Make Right part of BG
        var rightPartObject = new UnityEngine.GameObject("Right");
                                         rightPartObject.transform.parent = unityGO.transform;
        var rightRenderer   = rightPartObject.AddComponent<UnityEngine.SpriteRenderer>();
                                         rightRenderer.sprite = bitmap.tiles[0];
                                         rightRenderer.sortingLayerName = layerName;
                                         rightRenderer.sortingOrder = order;
        var rightPos    = rightPartObject.transform.localPosition;     
                                         rightPos.x      = bitmap.tiles[0].rect.width;
                                         rightPartObject.transform.localPosition = rightPos;

        // Incremented only after all three renderers have taken the same value.
        order++;

        _scrollW = (int)bitmap.tiles[0].rect.width;

        _repeatX = repeatX;

        _scrollX = scrollX;
        _scrollY = scrollY;

        _constantY      = constantY;
        _constantYvalue = constantYvalue;

    }

    public override void draw(){
        double flashPointX = 0;
        double flashPointY = 0;

        flashPointX = FlxG.camera.scroll.x;
        flashPointY = FlxG.camera.scroll.y;

        double tx = 0;
        if(_repeatX){
            // The wrap keeps tx in (-_scrollW, 0]. For example, with width 64, x 0, scroll.x 150
            // and _scrollX 0.5, 75 % 64 is 11, which is above zero, so tx becomes -53. A negative
            // sum such as -75 gives -11 and is kept.
            tx = (x + flashPointX * _scrollX) % _scrollW;
            if(tx > 0){
                tx -= _scrollW;
            }
        }else{
            tx = (x + flashPointX * _scrollX);
        }
            
        // In this mode the backdrop follows the camera's world x exactly at the fixed y, with z 0,
        // so no horizontal parallax or wrap is applied.
        if(_constantY)
            unityGO.transform.position = new UnityEngine.Vector3(UnityEngine.Camera.main.transform.position.x, _constantYvalue, 0); 
        else{
            // The local y becomes RealGameHeight/2 minus scroll.y times _scrollY, because ty is
            // negated below. For example, height 320, scroll.y 100 and _scrollY 0.2 give ty -140
            // and local y 140.
            double ty = -(UnityEngine.Camera.main.GetComponent<CameraKeepWidth>().RealGameHeight/2) + flashPointY * _scrollY;
            unityGO.transform.localPosition = new UnityEngine.Vector3((float)tx, (float)-ty, unityGO.transform.localPosition.z);
        }

    }
}
