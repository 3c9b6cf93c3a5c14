/// <summary>
/// Base of everything that hurts the player on touch (spikes, skeletons). The position is in world
/// pixels; subclasses place their hitbox from there.
/// </summary>
public class DamagerBase : FlxSprite
{
    /// <summary>
    /// Health taken from the player per hit.
    /// </summary>
    public float Damage { get; private set; }

    public DamagerBase(float passedDamage, int passedX, int passedY) : base(passedX, passedY)
    {
        Damage = passedDamage;
    }
}
