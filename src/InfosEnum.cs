/// <summary>A named entry of the style or of the data of a menu</summary>
public abstract class InfosEnum {
    /// <summary>
    /// Name is the key that Style.GetColor and GetTexture2D look up in a style of styles.json.
    /// </summary>
    public string Name { get; }
    public InfosType Type { get; }
    public string Description { get; }
    public Template Template { get; }

    protected InfosEnum(string pName, InfosType pType, string pDescription, Template pTemplate) {
        Name = pName;
        Type = pType;
        Description = pDescription;
        Template = pTemplate;
    }

    public abstract EnumerationType GetEnumType();

    /// <summary>
    /// VertikalMenuStyle answers "VertikalMenu" here, and Style and Menu from the other two
    /// getters, for every one of its entries.
    /// </summary>
    public abstract string GetRefClassName();

    public abstract MenuType GetMenuType();
}

public enum InfosType {
    Image,
    Color,
    Vector4,
    String,
}

public enum EnumerationType {
    Style,
    Data,
}

public enum MenuType {
    Menu,
    Breadcrumb,
}

public enum Template {
    Vertikal,
    Vertikeasy,
}
