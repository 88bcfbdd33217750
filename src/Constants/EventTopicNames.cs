using LANNOLOR.Welrilio.Symbology.Interface.Constants;

namespace LANNOLOR.Welrilio.Symbology.Constants
{
    /// <summary>
    /// The EventTopicNames class holds the names of event topic names used in the SymbologyModule. The names are delivered to the event
    /// subscribers.
    /// </summary>
    public class EventTopicNames : Interface.Constants.EventTopicNames
    {
        #region Symbology Feature
        /// <summary>
        /// VisibleChanged Event is triggered when the project explorer is hidden or shows.
        /// </summary>
        public const string SymbologyTreeNodeVisibileChanged = "topic://SymbologyViewModule/SymbologyTreeNodeVisibileChanged";

        /// <summary>
        /// The topic of the event that informs SymbologyPresenter to Visib the SymbologySetting view
        /// </summary>
        public const string SymbologySettingVisibileChanged = "topic://SymbologyViewModule/SymbologySettingVisibileChanged";
        #endregion
    }
}
