// Stand-in for the Steamworks.NET sample script SteamManager (global namespace): there is no Steam
// client here; Initialized is true while a SteamManager component is alive in the scene.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager instance;

    public static bool Initialized
    {
        get { return instance != null; }
    }

    void Awake()
    {
        instance = this;
    }
}
