/*
 * Base of the Vertikal menus. Init stores the node, adds a CanvasGroup at alpha 0 and then calls
 * Build. OnOpen fades the menu in, and OnClose fades it out and then destroys it. Each entry is a
 * Button object named after its text, with a Text child, so a subclass can find one with
 * transform.Find(name + "/Text").
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Base of the Vertikal menus: texts, and entries that are Buttons named after their node</summary>
public abstract class VtkMenu : MonoBehaviour, IMenu<InfosEnum, InfosEnum> {
    protected DataNode mNode;

    protected VertikalMenuManager Manager => (VertikalMenuManager)BaseApplication.GetInstance().MenuMgr;

    public void Init(DataNode pNode) {
        mNode = pNode;
        // Starting transparent keeps the menu hidden until OnOpen; the CanvasGroup must exist
        // before the alpha tweens, which fetch it with GetComponent.
        gameObject.AddComponent<CanvasGroup>().alpha = 0;
        Build();
    }

    /// <summary>Fills the menu: by default the node's name, and its children as entries</summary>
    protected virtual void Build() {
        AddText(mNode.Name, transform);
        mNode.Children.ForEach(AddEntry);
    }

    public IEnumerator OnOpen() {
        yield return new UIAnim_ChangeAlphaGroup(VertikalMenuManager.cAnimDuration, (RectTransform)transform, 1f).DoAnimation();
    }

    public IEnumerator OnClose() {
        yield return new UIAnim_ChangeAlphaGroup(VertikalMenuManager.cAnimDuration, (RectTransform)transform, 0f).DoAnimation();
        // Destroying only after the fade lets the menu stay visible while it fades out.
        Destroy(gameObject);
    }

    protected void AddEntry(DataNode pNode) {
        AddEntry(pNode.Name, () => Manager.NavigateTo(pNode.Url));
    }

    protected void AddEntry(string pName, UnityAction pAction) {
        GameObject lEntry = new GameObject(pName, typeof(RectTransform), typeof(Button));
        lEntry.transform.SetParent(transform);
        lEntry.GetComponent<Button>().onClick.AddListener(pAction);
        AddText(pName, lEntry.transform);
    }

    protected void AddText(string pText, Transform pParent) {
        GameObject lObject = new GameObject("Text", typeof(RectTransform), typeof(Text));
        lObject.transform.SetParent(pParent);
        lObject.GetComponent<Text>().text = pText;
    }
}
