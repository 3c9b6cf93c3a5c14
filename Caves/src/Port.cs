/// <summary>
/// Areas of the port from the original game that Implement.that can warn about.
/// </summary>
[System.Flags]
public enum Port
{
    SOUND = 1,
    GRAPHICS = 2,
    INPUT = 4,
    GAME = 8,
    CAMERA = 16,
    SERVER = 32,
    INTERFACE = 64,
    PHYSICS = 128,
    REPLAY = 256
}
