using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Menu listing the children of its node, CurrentSize.x * CurrentSize.y entries a page</summary>
public class VtkMenuList : VtkMenu {
    /// <summary>First entry shown by each list whose url is the current url or above it</summary>
    protected static readonly Dictionary<string, int> sSavedFirst = new Dictionary<string, int>();

    protected Vector2 mSize;

    /// <summary>Forgets the page shown by the lists that pUrl is neither at nor below</summary>
    public static void ResetSavePage(string pUrl) {
        foreach (string lUrl in new List<string>(sSavedFirst.Keys)) {
            if (pUrl != lUrl && !pUrl.StartsWith(lUrl + "/")) {
                sSavedFirst.Remove(lUrl);
            }
        }
    }

    protected override void Build() {
        mSize = Manager.CurrentSize;
        sSavedFirst.TryGetValue(mNode.Url, out int lFirst);
        ShowPage(lFirst);
    }

    /// <summary>Shows the page that holds the entry of index pIndex</summary>
    protected virtual void ShowPage(int pIndex) {
        foreach (Transform lChild in transform) {
            Destroy(lChild.gameObject);
        }
        int lPageSize = (int)(mSize.x * mSize.y);
        int lFirst = pIndex / lPageSize * lPageSize;
        sSavedFirst[mNode.Url] = lFirst;
        for (int i = lFirst; i < Math.Min(mNode.Children.Count, lFirst + lPageSize); i++) {
            AddEntry(mNode.Children[i]);
        }
        if (lFirst > 0) {
            AddEntry("Previous", () => ShowPage(lFirst - lPageSize));
        }
        if (lFirst + lPageSize < mNode.Children.Count) {
            AddEntry("Next", () => ShowPage(lFirst + lPageSize));
        }
    }
}
