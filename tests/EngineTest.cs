using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

// The engine and network stand-ins keep one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test in an empty scene, this client the master of a new room.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        PhotonNetwork.IsMasterClient = true;
        PhotonNetwork.CurrentRoom = new Room();
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys) Input.Press(key);
        for (int i = 0; i < count; i++) Engine.Step();
    }
}
