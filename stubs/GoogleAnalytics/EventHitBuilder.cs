// Stands in for Google Analytics v3's event hit: the event's fields, set fluently.
public class EventHitBuilder
{
    private string _category = "";
    private string _action = "";
    private string _label = "";
    private long _value;

    public EventHitBuilder SetEventCategory(string category)
    {
        _category = category;
        return this;
    }

    public string GetEventCategory()
    {
        return _category;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        _action = action;
        return this;
    }

    public string GetEventAction()
    {
        return _action;
    }

    public EventHitBuilder SetEventLabel(string label)
    {
        _label = label;
        return this;
    }

    public string GetEventLabel()
    {
        return _label;
    }

    public EventHitBuilder SetEventValue(long value)
    {
        _value = value;
        return this;
    }

    public long GetEventValue()
    {
        return _value;
    }
}
