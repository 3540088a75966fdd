using UnityEngine;

/// <summary>
/// Keeps the ending chosen during play for the ending scene.
/// </summary>
public class EndingIDManager : SingletonMonoBehaviour<EndingIDManager>
{
    public int endingID;

    protected override void Awake()
    {
        if (!CheckInstance())
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this);
    }
}
