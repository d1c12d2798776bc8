/*
 * Declares the style and data keys of the Vertikeasy breadcrumb. Both classes report the same
 * reference class name, the Breadcrumb menu type and the Vertikeasy template, and differ only in
 * returning Style or Data as their enumeration type. The style keys are static instances, each
 * pairing a key name with a value type and a description.
 */
using UnityEngine;

public class VertikeasyBreadcrumbStyle : InfosEnum {

    public static VertikeasyBreadcrumbStyle Icon = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumbStyle_icon", InfosType.Image, "(176x176) Icone affichée sur le poi");

    public static VertikeasyBreadcrumbStyle IconColor = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumbStyle_iconColor", InfosType.Color, "Couleur de l'icone");

    public static VertikeasyBreadcrumbStyle BackgroundColor = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumbStyle_Background", InfosType.Color, "Couleur de fond");

    public static VertikeasyBreadcrumbStyle TextColor = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumbStyle_TextColor", InfosType.Color, "Couleur de texte");

    /// <summary>
    /// The only Vector4 key here, and its key name drops the Style part that the colour and icon
    /// keys carry.
    /// </summary>
    public static VertikeasyBreadcrumbStyle TextPadding = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumb_textPadding", InfosType.Vector4, "Padding du texte");

    /// <summary>
    /// Holds the name of a text style to apply, not the style itself.
    /// </summary>
    public static VertikeasyBreadcrumbStyle TextStyle = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumb_textStyle", InfosType.String, "Référence sur le style de texte à appliquer");

    public override EnumerationType GetEnumType() {
        return EnumerationType.Style;
    }

    public override string GetRefClassName() {
        return "VertikeasyBreadcrumb";
    }

    public override MenuType GetMenuType() {
        return MenuType.Breadcrumb;
    }

    /// <summary>
    /// The base constructor binds every key to the Vertikeasy template.
    /// </summary>
    public VertikeasyBreadcrumbStyle(string name, InfosType type, string desc) : base(name, type, desc, Template.Vertikeasy) {
    }
}

/// <summary>
/// Declares no static keys of its own, so its instances come only from its public constructor.
/// </summary>
public class VertikeasyBreadcrumbData : InfosEnum {
    public override EnumerationType GetEnumType() {
        return EnumerationType.Data;
    }

    public override string GetRefClassName() {
        return "VertikeasyBreadcrumb";
    }

    public override MenuType GetMenuType() {
        return MenuType.Breadcrumb;
    }

    public VertikeasyBreadcrumbData(string name, InfosType type, string desc) : base(name, type, desc, Template.Vertikeasy) {
    }
}
