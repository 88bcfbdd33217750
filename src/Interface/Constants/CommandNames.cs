namespace LANNOLOR.Welrilio.Symbology.Interface.Constants
{
    /// <summary>
    /// The command names that other modules share with the SymbologyModule.
    /// </summary>
    public class CommandNames
    {
    }
}
