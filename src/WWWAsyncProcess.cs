/*
 * Keeps callbacks keyed by string; Add locks the dictionary so concurrent adds are serialized, and
 * a duplicate key throws ArgumentException.
 */
using UnityEngine;
using System.Collections.Generic;

public class WWWAsyncProcess
{
    private Dictionary<string, WWWAsyncCallback> wwwCallbacks = new Dictionary<string, WWWAsyncCallback>();

    public Dictionary<string, WWWAsyncCallback> WWWCallbacks
    {
        get
        {
            return this.wwwCallbacks;
        }
    }

    public void Add(string key, WWWAsyncCallback value)
    {
        lock (this.wwwCallbacks)
        {
            this.wwwCallbacks.Add(key, value);
        }
    }
}
