using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A style of StreamingAssets/styles.json: its entries' values by name</summary>
public class Style {
    private static JSONNode sStyles;

    private readonly JSONNode mValues;

    private Style(JSONNode pValues) {
        mValues = pValues;
    }

    public static Style GetStyle(string pName) {
        sStyles ??= JSON.Parse(Utils.ReadStreamingAsset("styles.json"));
        return new Style(sStyles[pName]);
    }

    /// <summary>Gives pText the font size and the colour of the text style pName</summary>
    public static void ApplyOnText(string pName, Text pText) {
        Style lStyle = GetStyle(pName);
        pText.fontSize = lStyle.mValues["fontSize"].AsInt;
        ColorUtility.TryParseHtmlString(lStyle.mValues["color"], out Color lColor);
        pText.color = lColor;
    }

    public Color GetColor(InfosEnum pEntry) {
        ColorUtility.TryParseHtmlString(mValues?[pEntry.Name], out Color lColor);
        return lColor;
    }

    /// <summary>The image of pEntry, a file in StreamingAssets; null when the style has none</summary>
    public Texture2D GetTexture2D(InfosEnum pEntry, FilterMode pFilter, TextureWrapMode pWrap) {
        string lFile = mValues?[pEntry.Name];
        if (lFile == null) {
            return null;
        }
        Texture2D lTexture = new Texture2D(2, 2) { filterMode = pFilter, wrapMode = pWrap };
        lTexture.LoadImage(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, lFile)));
        return lTexture;
    }

    public Sprite GetSprite(InfosEnum pEntry) {
        Texture2D lTexture = GetTexture2D(pEntry, FilterMode.Bilinear, TextureWrapMode.Clamp);
        return lTexture == null ? null : Sprite.Create(lTexture, new Rect(0, 0, lTexture.width, lTexture.height), new Vector2(0.5f, 0.5f));
    }
}
