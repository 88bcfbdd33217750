namespace LANNOLOR.Welrilio.Symbology.Constants
{
	/// <summary>
	/// The WorkspaceNames class defines the names of the Workspaces in the SymbologyModule.
	/// </summary>
    public class WorkspaceNames: Interface.Constants.WorkspaceNames
    {
    }
}
