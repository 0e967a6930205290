using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the app anew on a new device with a new store account, and reads what the app logged.
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(log);
        Frame.Reset();
        PlayerPrefs.DeleteAll();
        GoogleIAB.Reset();
    }

    protected string Log => log.ToString();

    protected int Occurrences(string text) => Log.Split(text).Length - 1;

    public void Dispose() => Console.SetOut(console);
}
