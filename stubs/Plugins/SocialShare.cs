// Stand-in for the Facebook and Twitter sharing plug-ins: no network is reached. Signing in succeeds
// at once, and a post is logged instead of sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SocialShare
{
    static readonly HashSet<string> signedIn = new HashSet<string>();
    static int posts;

    public static void Login(string network, Action onLogin)
    {
        signedIn.Add(network);
        Debug.Log(network + ": signed in");
        onLogin();
    }

    public static void Post(string network, string message, Action<string> onPosted)
    {
        if (!signedIn.Contains(network))
        {
            Debug.Log(network + ": not signed in");
            return;
        }
        Debug.Log(network + ": posted \"" + message + "\"");
        onPosted(network + " post " + ++posts);
    }
}
