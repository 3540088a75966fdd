/*
 * Once avatar signals creation while useCustom is true, hands it to the AvatarCustomManager
 * singleton and calls Load; the one-shot subscription is disposed with this GameObject.
 */
using UnityEngine;
using UniRx;

[DisallowMultipleComponent]
public class AvatarCustomBridge : MonoBehaviour
{
    public AvatarMaker avatar;
    public bool useCustom = true;

    private void Awake()
    {
        avatar.createComplate.Where(x => useCustom).Take(1).Subscribe(x =>
        {
            SingletonMonoBehaviour<AvatarCustomManager>.Instance.avatar = avatar;
            SingletonMonoBehaviour<AvatarCustomManager>.Instance.Load();
        }).AddTo(gameObject);
    }
}
