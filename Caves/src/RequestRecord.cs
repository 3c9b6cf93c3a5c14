/// <summary>
/// Flags and values for the current run's events. Player sets the power-up, death and revive fields
/// on Registry's shared instance.
/// </summary>
public class RequestRecord
{
    public bool Coordinates;
    public bool Poweruptaken;
    public bool Death;
    public bool DeathRevive;
    public int Coin = 0;
    public int Crown = 0;
    public bool Timestamp;
    public bool Speedhack;
    public bool DoubleJump;
    public int PowerupType;
    public double PowerupDuration;
    public int SpeedhackValue;
}
