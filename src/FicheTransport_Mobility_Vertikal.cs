using UnityEngine.UI;

/// <summary>Fiche of the transports: their lines as entries, one of them selected</summary>
public class FicheTransport_Mobility_Vertikal : VtkMenu {
    /// <summary>Marks the line of pNode as the selected one</summary>
    public void Select(DataNode pNode) {
        foreach (DataNode lLine in mNode.Children) {
            transform.Find(lLine.Name + "/Text").GetComponent<Text>().text = (lLine == pNode ? "> " : "") + lLine.Name;
        }
    }
}
