/*
 * Keeps a list of IEventListener objects and forwards each Notify call to all of them in the order
 * they were added.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;

public class CEventMessageManager
{
    private ArrayList mListeners = new ArrayList();

    public void AddListener(IEventListener listener)
    {
        // Duplicates are ignored, so a listener is called once per Notify.
        if (!mListeners.Contains(listener))
        {
            mListeners.Add(listener);
        }
    }

    public void RemoveListener(IEventListener listener)
    {
        mListeners.Remove(listener);
    }

    public void Notify(GEventType type, GEventTypeState state, params object[] objects)
    {
        IEventListener listener = null;
        // Count is read on every pass, so a listener added during Notify is also called in that
        // same round.
        for (int i = 0; i < mListeners.Count; i++)
        {
            listener = mListeners[i] as IEventListener;
            listener.onState(type, state, objects);
        }
    }
}
