/// <summary>
/// A damaging hazard placed on a 16-pixel grid. The constructor converts tile coordinates to
/// pixels, loads the bottom or top spike image by type and shrinks the hitbox to 10 by 4 inside the
/// 16 by 16 frame. A bottom spike's box sits in the lowest 4 rows, so tile (2, 5) gives a box at
/// (35, 92). A top spike's box stays at the frame top, shifted right 3. Any other type string keeps
/// the base defaults.
/// </summary>
public class Spike : DamagerBase {
    public const string TYPE_BOTTOM = "spike bottom";
    public const string TYPE_TOP = "spike top";

    public string type;

    //embeds
    SpriteContainer ImgSpikeBottom = EmbedProvider.Instance().ImgSpikeBottom;
    SpriteContainer ImgSpikeTop = EmbedProvider.Instance().ImgSpikeTop;
    
    public Spike(string typ, float passedDamage, int passedX, int passedY) : base(passedDamage, passedX * 16, passedY * 16) {
        type = typ;
        
        switch(type) {
            case TYPE_BOTTOM:
                this.loadGraphic(ImgSpikeBottom,false,false,16,16);
                this.width   = 10;
                this.height  = 4;
                this.offset.x= 3;
                this.offset.y= 12;
                this.x += 3;
                this.y += 12;
                break;
            
            case TYPE_TOP:
                this.loadGraphic(ImgSpikeTop,false,false,16,16);
                this.width   = 10;
                this.height  = 4;
                this.offset.x= 3;
                this.offset.y= 0;
                this.x += 3;
                this.y = y;
                break;
        }
    }
}
