/*
 * The callback WWWAsyncProcess keeps under a key, called with the finished request.
 */
using UnityEngine;

public delegate void WWWAsyncCallback(WWW www);
