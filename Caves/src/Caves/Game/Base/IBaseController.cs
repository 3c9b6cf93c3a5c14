namespace Caves.Game.Base
{
    /// <summary>
    /// A controller that GameManager can register.
    /// </summary>
    public interface IBaseController
    {
    }
}
