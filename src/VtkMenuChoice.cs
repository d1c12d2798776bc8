/// <summary>Choice between the home menu and the offices' menu</summary>
public class VtkMenuChoice : VtkMenu {
    protected override void Build() {
        AddEntry(DataManager.GetInstance().GetNode("/" + VertikalMenuManager.cStartNavigation));
        AddEntry(DataManager.GetInstance().GetNode("/" + VertikalMenuManager.cOfficeNav));
    }
}
