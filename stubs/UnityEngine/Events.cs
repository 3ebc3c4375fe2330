// A plain stand-in for Unity's engine (not Unity): the events that UI components raise.
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

/// <summary>
/// Unlike Unity's UnityEvent, this stub has no RemoveListener or RemoveAllListeners.
/// </summary>
public class UnityEvent
{
    readonly List<UnityAction> listeners = new List<UnityAction>();

    public void AddListener(UnityAction call)
    {
        this.listeners.Add(call);
    }

    public void Invoke()
    {
        foreach (var call in this.listeners.ToArray())
        {
            call();
        }
    }
}

public class UnityEvent<T0>
{
    readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

    public void AddListener(UnityAction<T0> call)
    {
        this.listeners.Add(call);
    }

    public void Invoke(T0 arg0)
    {
        foreach (var call in this.listeners.ToArray())
        {
            call(arg0);
        }
    }
}
