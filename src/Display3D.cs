/*
 * Keeps the data nodes shown on the map: ShowData adds each node that has a map place, never
 * twice, and HideGroup removes the shown nodes of one group.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The objects shown on the map</summary>
public class Display3D : MonoBehaviour {
    public List<DataNode> Shown { get; } = new List<DataNode>();

    public void ShowData(List<DataNode> pNodes) {
        foreach (DataNode lNode in pNodes) {
            if (lNode.MapObject != null && !Shown.Contains(lNode)) {
                Shown.Add(lNode);
            }
        }
    }

    public void HideGroup(string pGroup) {
        Shown.RemoveAll(n => n.MapObject.Group == pGroup);
    }
}
