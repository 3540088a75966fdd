using UnityEngine;
using UniRx;
using UniRx.Triggers;



/// <summary>
/// Hands dataSet to the first collider with a manager that enters the trigger.
/// </summary>
public class AIActionTrigger : MonoBehaviour
{

    public AIActionDataSet dataSet;

    // Use this for initialization
    void Start()
    {
        // Take(1) fires on the first entering collider with a manager, and then stops listening.
        this.OnTriggerEnterAsObservable()
            .Where(x => x.gameObject.GetComponent<AIActionManager>() != null)
            .Take(1)
            .Subscribe(x => {
                AIActionManager am = x.gameObject.GetComponent<AIActionManager>();
                if(am != null)
                {
                    // SetData stops whatever that manager was running.
                    dataSet.SetData(am);
                }
            }).AddTo(gameObject);
    }

}
