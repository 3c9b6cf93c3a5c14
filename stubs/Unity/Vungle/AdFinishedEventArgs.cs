// Stand-in for the Vungle plug-in's AdFinishedEventArgs: whether the finished ad was watched to the end.
public class AdFinishedEventArgs
{
    private readonly bool _isCompletedView;

    public AdFinishedEventArgs(bool isCompletedView)
    {
        _isCompletedView = isCompletedView;
    }

    public bool IsCompletedView
    {
        get { return _isCompletedView; }
    }
}
