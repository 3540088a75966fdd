/*
 * Records each distinct document the player has read, in the order each was first read; UpdateList
 * skips any asset already in the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DocumentLogManager : SingletonMonoBehaviour<DocumentLogManager>
{

    public List<DocumentData> docList;
    // Start is called before the first frame update
    void Start()
    {
        // The list is rebuilt empty at Start, so entries set in the inspector are discarded.
        docList = new List<DocumentData>();
    }

    public void UpdateList(DocumentData dd)
    {
        if (!docList.Any(x => x == dd))
        {
            docList.Add(dd);
        }
    }

}
