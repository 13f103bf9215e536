// Stand-in for the game server: the connection starts after a delay.
using System;
using UnityEngine;

public class Backend : MonoBehaviour
{
    public void InitWithDelay()
    {
        Invoke("Connect", 3f);
    }

    private void Connect()
    {
        Console.WriteLine("backend: connecting");
    }
}
