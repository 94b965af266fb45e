/*
 * Routes events by their exact class. Listeners added for one class are combined into one
 * delegate, and Raise calls them in the order they were added. Raise looks up T as written at the
 * call, so a listener for a base class is not reached.
 */
using System;
using System.Collections.Generic;

/// <summary> The game's event hub: listeners are kept per event class. </summary>
public class Events
{
    public static Events instance = new Events();

    private Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

    public void AddListener<T>(Action<T> listener)
    {
        listeners.TryGetValue(typeof(T), out Delegate current);
        // With no entry yet, Combine of null and the listener gives the listener itself.
        listeners[typeof(T)] = Delegate.Combine(current, listener);
    }

    public void RemoveListener<T>(Action<T> listener)
    {
        if (listeners.TryGetValue(typeof(T), out Delegate current))
        {
            // Removing the last listener stores null, and Raise then calls nothing.
            listeners[typeof(T)] = Delegate.Remove(current, listener);
        }
    }

    public void Raise<T>(T arg)
    {
        if (listeners.TryGetValue(typeof(T), out Delegate current))
        {
            (current as Action<T>)?.Invoke(arg);
        }
    }
}

public class EventUpdateBalance
{
    public int delta;
}

public class EventItemUpdateCount
{
    public PlayerItemsTemplate item;
    public int delta;
}

public class EventItemDelete
{
    public PlayerItemsTemplate item;
}
