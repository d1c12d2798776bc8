/// <summary>The highlighted nodes of a menu, and an entry that opens the full menu</summary>
public class VtkPromoteMenu : VtkMenu {
    protected override void Build() {
        foreach (DataNode lNode in DataManager.GetInstance().GetNodeAndChildren(mNode.Url)) {
            if (lNode.Behaviour.ModulesNode["highlight"]?["menu"].AsBool == true) {
                AddEntry(lNode);
            }
        }
        AddEntry(mNode);
    }
}
