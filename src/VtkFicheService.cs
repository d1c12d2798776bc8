/// <summary>Fiche of a service: its name and its children</summary>
public class VtkFicheService : VtkMenu {
}
