namespace Caves.Game.Base
{
    /// <summary>
    /// The view a BaseController owns.
    /// </summary>
    public interface IBaseView
    {
    }
}
