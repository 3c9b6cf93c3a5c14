using ServersideGameCode;

public enum CoinType
{
    Default,
    Crown
}

/// <summary>
/// A coin or a crown to collect. Its cost is what it adds to the run's coins and score; the costs
/// are the single costs the server counts per coin flag. While the player's magnet power-up runs,
/// a coin within reach flies to the player.
/// </summary>
public class Coin : FlxSprite
{
    public int cost;
    public CoinType type;

    public Coin(double passedX, double passedY, CoinType passedType) : base(passedX, passedY)
    {
        type = passedType;
        if (type == CoinType.Crown)
        {
            loadGraphic(EmbedProvider.Instance().ImgCoinBig, false, false, 16, 16);
            cost = GameConstants.CROWN_COST_SINGLE;
        }
        else
        {
            loadGraphic(EmbedProvider.Instance().ImgCoinSmall, false, false, 16, 16);
            cost = GameConstants.COIN_COST_SINGLE;
        }
    }

    public override void update()
    {
        Player player = Caves.src.Registry.I.player;
        if (!isTaken && player != null && !player.isDead && player.arrPowerupTimer[Powerup.TYPE_MAGNET] > 0)
        {
            double dx = player.x + player.width / 2 - (x + width / 2);
            double dy = player.y + player.height / 2 - (y + height / 2);
            double distance = System.Math.Sqrt(dx * dx + dy * dy);
            if (distance < Powerup.PARAMS_MAGNET_DISTANCE && distance > 0)
            {
                velocity.x = dx / distance * Powerup.PARAMS_MAGNET_SPEED;
                velocity.y = dy / distance * Powerup.PARAMS_MAGNET_SPEED;
            }
        }
        else
        {
            velocity.x = 0;
            velocity.y = 0;
        }
        base.update();
    }
}
