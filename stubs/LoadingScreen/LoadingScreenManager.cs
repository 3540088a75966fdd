// Stand-in for the Loading Screen Studio asset (Michsky.LSS.LoadingScreenManager): no loading
// screen; LoadScene hands the scene straight on to SceneManager.LoadScene.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Michsky.LSS
{
    public class LoadingScreenManager : MonoBehaviour
    {
        public void LoadScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
