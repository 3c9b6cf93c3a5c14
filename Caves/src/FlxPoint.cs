/// <summary>
/// Two doubles, used for positions, speeds, sizes and scales.
/// </summary>
public class FlxPoint{
    public double x;
    public double y;

    public FlxPoint(double X = 0, double Y = 0){
        x = X;
        y = Y;
    }
}
