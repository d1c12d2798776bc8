// Stand-in for Unity's UnityEngine.UI: the members that the project calls. Nothing is drawn.
namespace UnityEngine.UI;

public class Graphic : Component {
    public Color color { get; set; } = new Color(1, 1, 1, 1);
    public RectTransform rectTransform => (RectTransform)transform;
}

public class Image : Graphic {
    public Sprite sprite { get; set; }
}

public class RawImage : Graphic {
    public Texture texture { get; set; }
}

/// <summary>
/// In this stub, text starts as null and fontSize as 0. Unity's Text starts with an empty string
/// and a font size of 14.
/// </summary>
public class Text : Graphic {
    public string text { get; set; }
    public int fontSize { get; set; }
}

public class Button : Component {
    public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

    public class ButtonClickedEvent : Events.UnityEvent {
    }
}
