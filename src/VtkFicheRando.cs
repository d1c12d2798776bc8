/// <summary>Fiche of a hike: its name and its children</summary>
public class VtkFicheRando : VtkMenu {
}
