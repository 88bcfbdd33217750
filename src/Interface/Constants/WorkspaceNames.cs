namespace LANNOLOR.Welrilio.Symbology.Interface.Constants
{
    /// <summary>
    /// The workspace names that other modules share with the SymbologyModule.
    /// </summary>
    public class WorkspaceNames
    {
    }
}
