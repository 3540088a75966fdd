/*
 * Picks hair and face-item parts for an AvatarMaker from two lists by index, shows the current
 * indices on UI labels, and persists the choice with ES3. SetData, the Next/Prev methods and Load
 * all resolve an index into an AvatarCustomData, store the index actually used in currentHairID or
 * currentFaceID, refresh the label, and pass the data to avatar.Custom. The returned GameObject is
 * kept so hair color can be tinted later. Save writes the flags, both indices and the picker
 * color; Load reads them back with defaults of hair 13 and face 0 and reapplies a saved custom
 * color.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using UniRx;

public class AvatarCustomManager : SingletonMonoBehaviour<AvatarCustomManager>
{
    public enum MODE { EDIT, PLAY};

    /// <summary>
    /// In PLAY mode UpdateLabel returns at once, so labels, currentHairData and currentFaceData
    /// stay as they were.
    /// </summary>
    public MODE mode;

    public AvatarMaker avatar;

    public List<AvatarCustomData> hairData;

    public List<AvatarCustomData> faceData;

    public Text hairText;
    public Text faceText;

    /// <summary>
    /// A position in hairData, not an entry's customID; SetData and the step methods overwrite it
    /// with the index they actually used.
    /// </summary>
    public int currentHairID;
    public AvatarCustomData currentHairData;
    public int currentFaceID;
    public AvatarCustomData currentFaceData;

    public bool isCustom = false;
    public bool isCustomColor = false;

    public ColorPicker picker;

    /// <summary>
    /// Objects returned by avatar.Custom; UpdateHairColor and Load tint the renderers under
    /// currentHairObject.
    /// </summary>
    public GameObject currentHairObject;
    public GameObject currentFaceObject;

    void Start()
    {
        UpdateLabel(AvatarMaker.AVATAR_TYPE.HAIR, null);
        UpdateLabel(AvatarMaker.AVATAR_TYPE.FACE_ITEM, null);

        if (avatar != null)
        {
            // Only the first onCreate emission sets the default parts; the subscription is
            // disposed with this GameObject.
            avatar.onCreate.Take(1).Subscribe(x =>
            {
                currentFaceID = 0;
                currentHairID = 13;

                currentHairObject = avatar.Custom(SetData(hairData, currentHairID, AvatarMaker.AVATAR_TYPE.HAIR));
                currentFaceObject = avatar.Custom(SetData(faceData, currentFaceID, AvatarMaker.AVATAR_TYPE.FACE_ITEM));
            }).AddTo(gameObject);
        }
    }

    public void Save()
    {
        ES3.Save<bool>("IsCustom", isCustom);
        ES3.Save<int>("hairID", currentHairID);
        ES3.Save<int>("faceID", currentFaceID);
        ES3.Save<bool>("IsCustomColor", isCustomColor);
        // The picker color is saved whether or not isCustomColor is set; Load applies it only when
        // the saved flag is true.
        ES3.Save<Color>("customColor", picker.PUBLIC_GetColor());
    }

    public void Load()
    {
        if (ES3.KeyExists("IsCustom"))
        {
            isCustom = ES3.Load<bool>("IsCustom");
        }
        else
        {
            isCustom = false;
        }

        // Missing keys fall back to the same defaults as SetDefault: hair 13, face 0.
        if (ES3.KeyExists("hairID"))
        {
            currentHairID = ES3.Load<int>("hairID");
        }
        else
        {
            currentHairID = 13;
        }

        if (ES3.KeyExists("faceID"))
        {
            currentFaceID = ES3.Load<int>("faceID");
        }
        else
        {
            currentFaceID = 0;
        }

        // SetData replaces an out-of-range saved index with 0, e.g. hairID 13 with 10 hair entries
        // loads entry 0 and stores currentHairID as 0.
        var hair = SetData(hairData, currentHairID, AvatarMaker.AVATAR_TYPE.HAIR);
        currentHairObject = avatar.Custom(hair);

        var face = SetData(faceData, currentFaceID, AvatarMaker.AVATAR_TYPE.FACE_ITEM);
        currentFaceObject = avatar.Custom(face);

        // Color is reapplied only after the hair object exists, since it tints renderers under
        // currentHairObject; when the saved flag is false, isCustomColor keeps its earlier value.
        if (ES3.KeyExists("IsCustomColor") && ES3.KeyExists("customColor"))
        {
            var isSavedCustomColor = ES3.Load<bool>("IsCustomColor");
            var color = ES3.Load<Color>("customColor");
            if (isSavedCustomColor && currentHairObject != null)
            {
                isCustomColor = true;
                currentHairObject.GetComponentsInChildren<Renderer>().ToList().ForEach(x => {
                    
                    SetRenderMaterialColor(x, color);

                });
            }
        }
    }

    void SortData()
    {
        hairData = hairData.OrderBy(x => x.customID).ToList();
        faceData = faceData.OrderBy(x => x.customID).ToList();
    }

    public void NextHair()
    {
        var data = GetNextData(hairData, currentHairID, AvatarMaker.AVATAR_TYPE.HAIR);
        currentHairObject = avatar.Custom(data);
        // Cleared so a later Save does not mark the newly picked hair as custom-colored.
        isCustomColor = false;
    }

    public void PrevHair()
    {
        var data = GetPrevData(hairData, currentHairID, AvatarMaker.AVATAR_TYPE.HAIR);
        currentHairObject = avatar.Custom(data);
        isCustomColor = false;
    }

    public void NextFace()
    {
        var data = GetNextData(faceData, currentFaceID, AvatarMaker.AVATAR_TYPE.FACE_ITEM);
        currentFaceObject = avatar.Custom(data);
    }

    public void PrevFace()
    {
        var data = GetPrevData(faceData, currentFaceID, AvatarMaker.AVATAR_TYPE.FACE_ITEM);
        currentFaceObject = avatar.Custom(data);
    }

    public void SetDefault()
    {
        isCustom = false;
        isCustomColor = false;
        currentFaceID = 0;
        currentHairID = 13;

        currentHairObject = avatar.Custom(SetData(hairData, currentHairID, AvatarMaker.AVATAR_TYPE.HAIR));
        currentFaceObject = avatar.Custom(SetData(faceData, currentFaceID, AvatarMaker.AVATAR_TYPE.FACE_ITEM));

        // Persists the reset immediately so a later Load restores these defaults.
        Save();
    }

    /// <summary>
    /// Resolves an absolute index: an index at or past Count falls back to entry 0, and the index
    /// used is written to the matching current ID. The list must be non-empty.
    /// </summary>
    public AvatarCustomData SetData(List<AvatarCustomData> targetData, int currentID, AvatarMaker.AVATAR_TYPE at)
    {
        AvatarCustomData nextData = null;

        if (targetData.Count > currentID)
        {
            nextData = targetData[currentID];

            if (at == AvatarMaker.AVATAR_TYPE.HAIR)
                currentHairID = currentID;
            else if (at == AvatarMaker.AVATAR_TYPE.FACE_ITEM)
                currentFaceID = currentID;
        }
        else
        {
            nextData = targetData[0];

            if (at == AvatarMaker.AVATAR_TYPE.HAIR)
                currentHairID = 0;
            else if (at == AvatarMaker.AVATAR_TYPE.FACE_ITEM)
                currentFaceID = 0;
        }

        UpdateLabel(at, nextData);

        return nextData;
    }


    /// <summary>
    /// Steps forward one and wraps: with 5 entries and currentID 4, nextID 5 is not below Count, so
    /// entry 0 is returned and the ID becomes 0.
    /// </summary>
    public AvatarCustomData GetNextData(List<AvatarCustomData> targetData, int currentID, AvatarMaker.AVATAR_TYPE at)
    {
        var nextID = currentID + 1;
        AvatarCustomData nextData = null;

        if(targetData.Count > nextID)
        {
            nextData = targetData[nextID];

            if (at == AvatarMaker.AVATAR_TYPE.HAIR)
                currentHairID = nextID;
            else if(at == AvatarMaker.AVATAR_TYPE.FACE_ITEM)
                currentFaceID = nextID;
        }
        else
        {
            nextData = targetData[0];

            if (at == AvatarMaker.AVATAR_TYPE.HAIR)
                currentHairID = 0;
            else if (at == AvatarMaker.AVATAR_TYPE.FACE_ITEM)
                currentFaceID = 0;
        }

        UpdateLabel(at, nextData);

        return nextData;
    }

    /// <summary>
    /// Steps back one; from index 0, prevID is -1 and the last entry is chosen, e.g. index 4 with 5
    /// entries.
    /// </summary>
    public AvatarCustomData GetPrevData(List<AvatarCustomData> targetData, int currentID, AvatarMaker.AVATAR_TYPE at)
    {
        var prevID = currentID - 1;
        AvatarCustomData prevData = null;

        if(prevID == -1)
        {
            int lastID = targetData.Count - 1;
            prevData = targetData[lastID];
            if (at == AvatarMaker.AVATAR_TYPE.HAIR)
                currentHairID = lastID;
            else if (at == AvatarMaker.AVATAR_TYPE.FACE_ITEM)
                currentFaceID = lastID;
        }
        else
        {
            prevData = targetData[prevID];
            if (at == AvatarMaker.AVATAR_TYPE.HAIR)
                currentHairID = prevID;
            else if (at == AvatarMaker.AVATAR_TYPE.FACE_ITEM)
                currentFaceID = prevID;
        }


        UpdateLabel(at, prevData);

        return prevData;
    }

    /// <summary>
    /// Records the data later edited by UpdateHairData or UpdateFaceData and shows the index
    /// zero-padded to two digits, e.g. hair index 3 reads HAIR03. Any other AVATAR_TYPE is ignored.
    /// </summary>
    void UpdateLabel(AvatarMaker.AVATAR_TYPE at, AvatarCustomData customData)
    {
        if (mode == MODE.PLAY)
            return;

        if(at == AvatarMaker.AVATAR_TYPE.HAIR)
        {
            currentHairData = customData;
            hairText.text = "HAIR" + currentHairID.ToString("D2");
        }
        else if(at == AvatarMaker.AVATAR_TYPE.FACE_ITEM)
        {
            currentFaceData = customData;
            faceText.text = "FACE" + currentFaceID.ToString("D2");
        }
    }

    /// <summary>
    /// Copies the edited local transform into the tracked hair asset; nothing happens while
    /// currentHairData is null.
    /// </summary>
    public void UpdateHairData(Transform customTarget)
    {
        if (currentHairData != null)
        {
            currentHairData.customPostion = customTarget.transform.localPosition;
            currentHairData.customRotation = customTarget.transform.localEulerAngles;
            currentHairData.customScale = customTarget.transform.localScale;
        }
    }

    public void UpdateFaceData(Transform customTarget)
    {
        if (currentFaceData != null)
        {
            currentFaceData.customPostion = customTarget.transform.localPosition;
            currentFaceData.customRotation = customTarget.transform.localEulerAngles;
            currentFaceData.customScale = customTarget.transform.localScale;
        }
    }

    /// <summary>
    /// Marks the color as custom and tints every matching material under the current hair with the
    /// picker color; with no hair object nothing changes, including the flag.
    /// </summary>
    public void UpdateHairColor()
    {
        if (currentHairObject != null)
        {
            isCustomColor = true;
            currentHairObject.GetComponentsInChildren<Renderer>().ToList().ForEach(x => {

                SetRenderMaterialColor(x, picker.PUBLIC_GetColor());

            });
        }
            
    }

    void SetRenderMaterialColor(Renderer targetRender, Color updateColor)
    {
        // Renderer.materials returns per-renderer material instances, so the tint affects only
        // this renderer; only materials whose name contains CUSTOM in any letter case get
        // _MainColor set.
        targetRender.materials.ToList().ForEach(x =>
        {
            if (x.name.ToUpper().Contains("CUSTOM"))
            {
                x.SetColor("_MainColor", updateColor);
            }
        });
    }
}
