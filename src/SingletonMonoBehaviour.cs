using UnityEngine;

/// <summary>
/// Base of the scene-wide managers: Instance is the one live component of T in the scene, or null
/// while none exists.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T current;

    public static T Instance
    {
        get
        {
            if (current == null)
            {
                current = (T)FindObjectOfType(typeof(T));
            }
            return current;
        }
    }

    public static T instance
    {
        get { return Instance; }
    }

    protected virtual void Awake()
    {
        CheckInstance();
    }

    //最初のインスタンスならtrue、重複ならfalse
    protected bool CheckInstance()
    {
        if (current == null || current == this)
        {
            current = this as T;
            return true;
        }
        return false;
    }
}
