/// <summary>
/// A platform that rides up and down between two heights. It is solid for everything that
/// collides with the world and carries what stands on it.
/// </summary>
public class Elevator : FlxSprite
{
    public const int SPEED = 30;

    private double _top;
    private double _bottom;

    public Elevator(double passedX, double passedTop, double passedBottom) : base(passedX, passedBottom)
    {
        loadGraphic(EmbedProvider.Instance().elevatorPNG, false, false, 32, 8);
        immovable = true;
        _top = passedTop;
        _bottom = passedBottom;
        velocity.y = -SPEED;
    }

    public override void update()
    {
        if (y <= _top)
        {
            velocity.y = SPEED;
        }
        else if (y >= _bottom)
        {
            velocity.y = -SPEED;
        }
        base.update();
    }
}
