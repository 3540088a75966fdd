/*
 * Logs the scene name and then loads that scene by name, replacing the current one. Rename puts
 * the scene name into the object's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActionLoadScene : AIAction
{
    public string sceneName;
    private void Awake()
    {
        isAsync = false;
    }
    public override bool Exec(AIActionManager manager)
    {
        Debug.Log(sceneName);
        SceneManager.LoadScene(sceneName);
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionLoadScene_" + sceneName;
    }

}
