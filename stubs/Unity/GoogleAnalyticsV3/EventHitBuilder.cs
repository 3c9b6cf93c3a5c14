// Stand-in for Google Analytics V3's EventHitBuilder: the builder of one event hit; it keeps nothing, as nothing is sent.
public class EventHitBuilder
{
    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        return this;
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        return this;
    }
}
