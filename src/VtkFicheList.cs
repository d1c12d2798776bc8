using System.Collections;
using UnityEngine;

/// <summary>List of fiches, with a "Map" entry that shows or hides the map beside it</summary>
public class VtkFicheList : VtkMenuList, IResizable {
    protected override void ShowPage(int pIndex) {
        base.ShowPage(pIndex);
        AddEntry("Map", Manager.SwitchMapNavigation);
    }

    /// <summary>Lays the list again for pSize, from the entry shown first</summary>
    public IEnumerator Resize(Vector2 pSize, float pDuration) {
        mSize = pSize;
        ShowPage(sSavedFirst[mNode.Url]);
        yield break;
    }
}
