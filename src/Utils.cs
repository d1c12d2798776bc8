using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Utils {
    /// <summary>The text of a file of StreamingAssets, null when there is no such file</summary>
    public static string ReadStreamingAsset(string pFile) {
        string lPath = Path.Combine(Application.streamingAssetsPath, pFile);
        return File.Exists(lPath) ? File.ReadAllText(lPath) : null;
    }

    /// <summary>Sizes pImage to cover pMask, keeping the aspect ratio of its texture</summary>
    public static void FitRectTr(RawImage pImage, RectTransform pMask) {
        if (pImage.texture == null) {
            return;
        }
        float lScale = Math.Max(pMask.sizeDelta.x / pImage.texture.width, pMask.sizeDelta.y / pImage.texture.height);
        pImage.rectTransform.sizeDelta = new Vector2(pImage.texture.width * lScale, pImage.texture.height * lScale);
    }
}
