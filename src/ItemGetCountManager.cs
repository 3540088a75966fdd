/*
 * Counts the distinct item IDs seen in inventory value-change messages and fires each configured
 * event once, when that distinct count first equals the event's value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;

public class ItemGetCountManager : SingletonMonoBehaviour<ItemGetCountManager>
{
    public List<int> itemIDList;

    public List<ItemGetCountEvent> eventList;

    // Start is called before the first frame update
    void Start()
    {
        itemIDList = new List<int>();

        MessageBroker.Default.Receive<EasySelect.EasySelectInventoryItemValueChange>().Where(x => x != null && x.itemData != null)
          .Subscribe(x =>
          {
              AddItem(x);
          }).AddTo(this);
    }

    private void AddItem(EasySelect.EasySelectInventoryItemValueChange d)
    {
        if (d == null || d.itemData == null)
        {
            return;
        }

        //同じ値がなければ追加
        if (!itemIDList.Any(x => x == d.itemData.itemID))
        {
            itemIDList.Add(d.itemData.itemID);
        }

        var count = itemIDList.Count();

        for (int i = 0; i < eventList.Count; i++)
        {
            var data = eventList[i];
            // The count rises by at most one per call, so exact equality is always reached on the
            // way up; a value of 0 never fires, and isExec stops later equal counts from firing
            // again.
            if (!data.isExec && data.value == count)
            {
                data.action.Invoke();
                data.isExec = true;
            }
        }
    }

    public int TotalCount
    {
        get { return itemIDList.Count; }
    }
}

[Serializable]
public class ItemGetCountEvent 
{
    public int value;
    public bool isExec;
    public UnityEvent action;
}
