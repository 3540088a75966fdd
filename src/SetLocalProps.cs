/*
 * Fills the DunGen LocalPropSet's weighted prop list from this object's direct children. It can
 * also show all of them, hide all of them, or show one at random. AddItems replaces the list with
 * one GameObjectChance per child. Show, Hide and RandView act on whatever the list currently
 * holds.
 */
using System.Collections.Generic;
using DunGen;
using UnityEngine;

[RequireComponent(typeof(LocalPropSet))]
public class SetLocalProps : MonoBehaviour
{
    public void AddItems() {
        var localProp = gameObject.GetComponent<LocalPropSet>();
        // Each entry keeps the GameObjectChance default weights; only Value is set.
        localProp.Props.Weights = new List<GameObjectChance>();
        for(int i = 0; i < localProp.transform.childCount; i++) {
            localProp.Props.Weights.Add(SetData(localProp.transform.GetChild(i)));
        }
    }

    public GameObjectChance SetData(Transform target) {
        return new GameObjectChance() {
            Value = target.gameObject
        };
    }

    public void Show() {
        var localProp = gameObject.GetComponent<LocalPropSet>();
        for(int i = 0; i < localProp.Props.Weights.Count; i++) {
            localProp.Props.Weights[i].Value.SetActive(true);
        }
    }

    public void Hide() {
        var localProp = gameObject.GetComponent<LocalPropSet>();
        for (int i = 0; i < localProp.Props.Weights.Count; i++) {
            localProp.Props.Weights[i].Value.SetActive(false);
        }
    }

    public void RandView() {
        var localProp = gameObject.GetComponent<LocalPropSet>();
        for (int i = 0; i < localProp.Props.Weights.Count; i++) {
            localProp.Props.Weights[i].Value.SetActive(false);
        }

        // Everything is hidden first, so only the chosen entry is left active.
        localProp.Props.Weights.RandomAt().Value.SetActive(true);
    }
}
