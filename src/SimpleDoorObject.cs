/*
 * Opens and closes a door part with DOTween: ROTATE doors tween target's local Euler angles, and
 * MOVE doors tween its local position, between the open and close vectors. Each call kills the
 * running sequence before building a new one, so a later call takes over from wherever the door
 * is. isOpen records the intended end state, and sounds play through MasterAudio at this
 * transform.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class SimpleDoorObject : MonoBehaviour
{
    [SerializeField]public DOORTYPE doorType;
    
    [SerializeField]public GameObject target;
    
    [SerializeField]public bool isOpen = false;
    
    [SerializeField]public Vector3 open;

    [SerializeField] public Vector3 close;
    
    [SerializeField] public Ease easeType = Ease.Linear;

    [SerializeField] public float duration = 0.5f;
    
    [SerializeField] public string seOpenName = "";
    [SerializeField] public string seCloseName = "";
    
    
    private Sequence sq;
    
    void Start()
    {
    }

    public enum DOORTYPE
    {
        ROTATE,
        MOVE,
    }
    
    
    public void Toggle()
    {
        if (sq != null)
        {
            sq.Kill();
        }

        sq = DOTween.Sequence();
        
        // Chooses the direction from isOpen, which flips as soon as a tween is queued rather than
        // when it finishes.
        if (!isOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }

    public void Open()
    {
        if (sq != null)
        {
            sq.Kill();
        }

        sq = DOTween.Sequence();
        
        
        // If the door is already open, no tween is built, but the open sound below still plays.
        if (!isOpen)
        {
            if (doorType == DOORTYPE.ROTATE)
            {
                sq.Append(target.transform.DOLocalRotate(open, duration).SetEase(easeType));
            }
            else if(doorType == DOORTYPE.MOVE) 
            {
                sq.Append(target.transform.DOLocalMove(open, duration).SetEase(easeType));
  
            }
            
            
            // Set when the tween starts, so a Toggle mid-swing closes from the current pose.
            isOpen = true;
        }
        MasterAudio.PlaySound3DAtTransform(seOpenName,transform);
    }

    public void Close()
    {
        if (sq != null)
        {
            sq.Kill();
        }

        sq = DOTween.Sequence();
        
        if (isOpen)
        {
            if (doorType == DOORTYPE.ROTATE)
            {
                sq.Append(target.transform.DOLocalRotate(close, duration).SetEase(easeType));
            }
            else if(doorType == DOORTYPE.MOVE) 
            {
                sq.Append(target.transform.DOLocalMove(close, duration).SetEase(easeType));
  
            }
            
            isOpen = false;
        }
        MasterAudio.PlaySound3DAtTransform(seCloseName,transform);
    }

    /// <summary>
    /// Plays a full cycle in one sequence: open sound, swing to open, close sound, swing to close,
    /// taking 2 × duration in total (1 s at the 0.5 default).
    /// </summary>
    public void OpenClose()
    {
        if (sq != null)
        {
            sq.Kill();
        }

        sq = DOTween.Sequence();
        
        sq.AppendCallback(() =>
        {
                    MasterAudio.PlaySound3DAtTransform(seOpenName,transform);


            
        });

        if (doorType == DOORTYPE.ROTATE)
        {
            sq.Append(target.transform.DOLocalRotate(open, duration).SetEase(easeType));
        }
        else if(doorType == DOORTYPE.MOVE) 
        {
            sq.Append(target.transform.DOLocalMove(open, duration).SetEase(easeType));

        }

        sq.AppendCallback(() =>
        {
            MasterAudio.PlaySound3DAtTransform(seCloseName,transform);


            
        });

        if (doorType == DOORTYPE.ROTATE)
        {
            sq.Append(target.transform.DOLocalRotate(close, duration).SetEase(easeType));
        }
        else if(doorType == DOORTYPE.MOVE) 
        {
            sq.Append(target.transform.DOLocalMove(close, duration).SetEase(easeType));

        }

        // Set to false at once because the sequence ends in the closed pose.
        isOpen = false;
    }
}
