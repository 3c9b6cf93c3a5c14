namespace Caves.CameraControl
{
    /// <summary>
    /// Moves the camera along the cave and gives the horizontal borders the player is kept within.
    /// </summary>
    public interface ICameraControl
    {
        FlxPoint Position { get; }

        void TrackObject(FlxObject track);

        int BorderLeft { get; }

        int BorderRight { get; }

        void MoveCamera();
    }
}
