namespace LANNOLOR.Welrilio.Symbology.Interface.Constants
{
    /// <summary>
    /// The event topic names that other modules share with the SymbologyModule.
    /// </summary>
    public class EventTopicNames
    {
    }
}
