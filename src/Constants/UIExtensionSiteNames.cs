namespace LANNOLOR.Welrilio.Symbology.Constants
{
	/// <summary>
	/// The UIExtensionSiteNames class defines the names of the UIExtensionSites in the SymbologyModule.
	/// </summary>
    public class UIExtensionSiteNames: Interface.Constants.UIExtensionSiteNames
    {
    }
}
