using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs callbacks posted from any thread on the main thread, in the next Update
/// </summary>
public class DelayedCallHandler : MonoBehaviour
{
    private static List<System.Action> calls = new List<System.Action>();

    public static void Post(System.Action call)
    {
        lock (calls)
        {
            calls.Add(call);
        }
    }

    private void Update()
    {
        System.Action[] to_run;
        lock (calls)
        {
            to_run = calls.ToArray();
            calls.Clear();
        }
        for (int i = 0; i < to_run.Length; i++)
        {
            to_run[i]();
        }
    }
}
