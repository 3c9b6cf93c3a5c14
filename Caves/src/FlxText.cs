using UnityEngine;

/// <summary>
/// A line of text shown by the label of a prefab copy (the prefab sets font and style). The copy
/// is a child of unityGO, so it moves, scales and flickers with the sprite; draw also hands the
/// label this sprite's colour and alpha.
/// </summary>
public class FlxText : FlxSprite{
    private string _text;
    private readonly UILabel _label;

    public FlxText(double X, double Y, int Width, int Size, string Text, GameObject Prefab) : base(X, Y){
        width = Width;

        GameObject labelObject = Object.Instantiate(Prefab, unityGO.transform);
        _label = labelObject.GetComponent<UILabel>();
        text = Text;
    }

    public string text{
        get { return _text; }
        set {
            _text = value;
            _label.text = value;
        }
    }

    /// <summary>
    /// The label's depth: a higher layer is drawn over a lower one.
    /// </summary>
    public void SetLayer(int Layer){
        _label.depth = Layer;
    }

    public override void draw(){
        base.draw();
        _label.color = FH.convertColorInt((int)color, alpha);
    }
}
