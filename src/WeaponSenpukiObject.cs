/*
 * Controls the looks and damage mode of the senpuki weapon that TargetRush drives. It shows or
 * hides the front object, scales the rotating part to 2× over 0.5 s or back to 1×, starts rotation
 * with a looping sound, and swaps between two material sets. It also switches the damage object
 * between a walk mode (layer 21, autoDelete off) and a throw mode (layer 18, autoDelete on).
 */
using UnityEngine;
using DG.Tweening;

public class WeaponSenpukiObject : MonoBehaviour
{
    public GameObject frontObject;
    public GameObject rotObject;
    public MeshRenderer targetMesh;
    public Material[] baseMaterial;
    public Material[] changeMaterial;
    public TakeDamageObject dmgObject;
    public RotateObject rot;
    public AudioSource se;

    public void FrontViewChange(bool isShow)
    {
        frontObject.SetActive(isShow);
    }

    public void ResetScale()
    {
        rotObject.transform.localScale = Vector3.one;
    }

    public void BigScale()
    {
        rotObject.transform.DOScale(new Vector3(2.0f, 2.0f, 2.0f), 0.5f);
    }

    public void RotStart()
    {
        rot.isEnabled = true;
        se.loop = true;
        se.Play();
    }

    public void Change()
    {
        targetMesh.materials = changeMaterial;
    }

    /// <summary>
    /// Restores baseMaterial, undoing Change. Unity also calls a method named Reset in the editor
    /// when the component is added or reset.
    /// </summary>
    public void Reset()
    {
        targetMesh.materials = baseMaterial;
    }

    public void WalkDmgMode()
    {
        dmgObject.gameObject.layer = 21;
        dmgObject.autoDelete = false;
    }

    public void ThrowDmgMode()
    {
        dmgObject.gameObject.layer = 18;
        dmgObject.autoDelete = true;
    }
}
