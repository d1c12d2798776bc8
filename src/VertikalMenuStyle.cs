/// <summary>
/// Style entries of the Vertikal menus: each static field names a key of a style in styles.json,
/// with its kind and a description, and every entry reports the Style kind, the Menu type and the
/// VertikalMenu class; image entries hold file names under StreamingAssets that Style loads as
/// textures or sprites.
/// </summary>
public class VertikalMenuStyle : InfosEnum {

    public static VertikalMenuStyle backgroundImage = new VertikalMenuStyle("VertikalMenuStyle_backgroundImage", InfosType.Image, "Fond");

    public static VertikalMenuStyle BackButton = new VertikalMenuStyle("VertikalMenuStyle_backButton", InfosType.Image, "Bouton retour");

    public static VertikalMenuStyle logo = new VertikalMenuStyle("VertikalMenuStyle_logo", InfosType.Image, "Logo");

    public static VertikalMenuStyle partners = new VertikalMenuStyle("VertikalMenuStyle_partners", InfosType.Image, "Partenaires");

    public static VertikalMenuStyle backgroundMenu = new VertikalMenuStyle("VertikalMenuStyle_backgroundMenu", InfosType.Image, "Fond du menu");

    /// <summary>
    /// The only colour entry here, read through Style.GetColor.
    /// </summary>
    public static VertikalMenuStyle mainColor = new VertikalMenuStyle("VertikalMenuStyle_mainColor", InfosType.Color, "Couleur principale");

    public override EnumerationType GetEnumType() {
        return EnumerationType.Style;
    }

    public override string GetRefClassName() {
        return "VertikalMenu";
    }

    public override MenuType GetMenuType() {
        return MenuType.Menu;
    }

    public VertikalMenuStyle(string name, InfosType type, string desc) : base(name, type, desc, Template.Vertikal) {
    }
}
