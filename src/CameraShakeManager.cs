/*
 * Shakes the camera root's local position with DOTween, keeping one tween so that a new shake
 * cancels any shake still running.
 */
using UnityEngine;
using DG.Tweening;

public class CameraShakeManager : SingletonMonoBehaviour<CameraShakeManager>
{
    public GameObject camRoot;
    public float duration = 1;
    public float strength = 1;
    public int vibrato = 10;
    private Tweener tw;
    public void Shake()
    {
        if (tw != null && tw.IsPlaying())
        {
            tw.Kill();
        }
        // Recentres first so an interrupted shake leaves no offset.
        camRoot.transform.localPosition = Vector3.zero;
        tw = camRoot.transform.DOShakePosition(duration, strength, vibrato);
    }
}
