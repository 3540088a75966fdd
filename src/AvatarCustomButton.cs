/*
 * Wires both the next and previous buttons to UpdateAvatar, with the subscriptions disposed
 * alongside this GameObject, then resets currentID to 0 and calls UpdateAvatar once at start.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class AvatarCustomButton : MonoBehaviour
{
    public Button nextButton;
    public Button prevButton;
    public Text label;
    public int currentID;

    void Start()
    {
        currentID = 0;

        nextButton.OnClickAsObservable().Subscribe(x =>
        {
            UpdateAvatar();
        }).AddTo(gameObject);

        prevButton.OnClickAsObservable().Subscribe(x =>
        {
            UpdateAvatar();
        }).AddTo(gameObject);

        UpdateAvatar();
    }

    void UpdateAvatar()
    {

    }
}
