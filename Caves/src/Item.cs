/// <summary>
/// A power-up to pick up; powerup is the Powerup.TYPE_* it starts. It is tinted with that
/// power-up's colour.
/// </summary>
public class Item : FlxSprite
{
    public int powerup;

    public Item(double passedX, double passedY, int passedPowerup) : base(passedX, passedY)
    {
        powerup = passedPowerup;
        loadGraphic(EmbedProvider.Instance().ImgItem, false, false, 16, 16);
        color = Powerup.I.info[powerup].color & 0xFFFFFF;
    }
}
