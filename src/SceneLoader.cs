using Michsky.LSS;
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    public LoadingScreenManager loadManager;
    public string loadSceneName;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Loads the scene named in loadSceneName through the loading screen.
    /// </summary>
    public void LoadScene()
    {
        loadManager.LoadScene(loadSceneName);
    }

}
