/*
 * Scene-persistent object that relays install and install-cancel notifications, each carrying one
 * string, to whichever static handlers are assigned.
 */
using UnityEngine;

public class PlayGameSDK : MonoBehaviour
{
    public delegate void GameInstalledHandler(string pid);
    public static GameInstalledHandler GameInstalled;

    public static GameInstalledHandler GameInstallCancel;

    // Use this for initialization
    void Start()
    {
        // Kept alive across scene loads.
        GameObject.DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGameInstalled(string pid)
    {
        // Does nothing when no handler is assigned.
        if (GameInstalled != null)
            GameInstalled(pid);

    }

    void OnGameInstallCancel(string pid)
    {
        if (GameInstallCancel != null)
            GameInstallCancel(pid);
    }
}
