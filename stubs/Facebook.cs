// Stand-in for the Facebook SDK for Unity (a sign-in service, not rebuilt): Init initialises at once, and a login
// answers a result with no error that grants the permissions asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.MiniJSON
{
    // Only named by a using; a namespace of another assembly needs a type to be seen.
    static class Json { }
}

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            Debug.Log("FB initialised");
            onInitComplete();
        }

        public static void ActivateApp() => Debug.Log("FB app activated");

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string granted = string.Join(", ", permissions ?? new string[0]);
            Debug.Log("FB login with read permissions: " + granted);
            callback?.Invoke(new LoginResult { granted = granted });
        }

        class LoginResult : ILoginResult
        {
            public string granted;
            public string Error => null;
            public bool Cancelled => false;
            public override string ToString() => "logged in, granted: " + granted;
        }
    }
}
