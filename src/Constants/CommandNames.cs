/*
 * Module-local alias that inherits every command name from the interface library's CommandNames.
 */
namespace LANNOLOR.Welrilio.Symbology.Constants
{
    public class CommandNames : LANNOLOR.Welrilio.Symbology.Interface.Constants.CommandNames
    {
    }
}
