// Stand-in for Google Analytics V3's EventHitBuilder: holds the category, action, label and value of one event hit.
public class EventHitBuilder
{
    private string _eventCategory = string.Empty;
    private string _eventAction = string.Empty;
    private string _eventLabel = string.Empty;
    private long _eventValue;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        _eventCategory = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        _eventAction = eventAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        _eventLabel = eventLabel;
        return this;
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        _eventValue = eventValue;
        return this;
    }

    public string GetEventCategory()
    {
        return _eventCategory;
    }

    public string GetEventAction()
    {
        return _eventAction;
    }

    public string GetEventLabel()
    {
        return _eventLabel;
    }

    public long GetEventValue()
    {
        return _eventValue;
    }
}
