/*
 * Names used as keys when views are registered and looked up in the work item.
 */
namespace LANNOLOR.Welrilio.Symbology.Constants
{
    public class ViewNames
    {
        public const string SymbologyTreeViewName = "SymbologyTreeViewName";
        public const string NodeSymbologyViewName = "NodeSymbologyViewName";
        /// <summary>
        /// This value has no "Name" suffix, unlike the other three, so anything that matches
        /// against it must use the exact string.
        /// </summary>
        public const string SymbologySettingViewName = "SymbologySettingView";
        public const string SymbologyLegendViewName = "SymbologyLegendViewName";
    }
}
