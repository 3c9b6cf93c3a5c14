namespace Caves.CameraControl
{
    /// <summary>
    /// Moves the camera along the cave and gives the horizontal borders the player is kept within.
    /// </summary>
    public interface ICameraControl
    {
    }
}
