namespace LANNOLOR.Welrilio.Symbology.Interface.Constants
{
    /// <summary>
    /// The UI extension site names that other modules share with the SymbologyModule.
    /// </summary>
    public class UIExtensionSiteNames
    {
    }
}
