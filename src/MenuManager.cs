using System;
using UnityEngine;

/// <summary>Base of the menu systems: the current url and the creation of the menus</summary>
public abstract class MenuManager : MonoBehaviour {
    public string CurrentUrl { get; protected set; } = "";

    public string StartArbo => "/";

    public abstract void Setup();

    public abstract void NavigateTo(string pUrl);

    public abstract void UpdateLanguage();

    /// <summary>Creates under pParent the menu of class pTemplate (by default the node's), null when there is no such menu</summary>
    public IMenu<InfosEnum, InfosEnum> CreateMenu(DataNode pNode, Transform pParent, string pTemplate = null, string pName = null) {
        pTemplate ??= pNode.Behaviour.MainTemplate;
        Type lType = Type.GetType(pTemplate);
        if (lType == null) {
            return null;
        }
        GameObject lObject = new GameObject(pName ?? pTemplate + "(Clone)", typeof(RectTransform));
        lObject.transform.SetParent(pParent);
        IMenu<InfosEnum, InfosEnum> lMenu = (IMenu<InfosEnum, InfosEnum>)lObject.AddComponent(lType);
        lMenu.Init(pNode);
        return lMenu;
    }

    public bool IsPopupMenu(DataNode pNode) {
        return pNode.Behaviour.MainTemplate.EndsWith("Popup");
    }
}
