// Stand-in for NGUI's EventDelegate: a callback kept in a list such as UIButton.onClick and run by Execute.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    /// <summary>Adds a delegate of the callback to the list unless one is there already.</summary>
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Exists(del => del != null && del.mCallback == callback))
            list.Add(new EventDelegate(callback));
    }

    /// <summary>Runs the callback; false when there is none.</summary>
    public bool Execute()
    {
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    /// <summary>Runs every delegate of the list in order (by index, so one added meanwhile runs too).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
            }
        }
    }
}
