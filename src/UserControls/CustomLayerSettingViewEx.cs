using System;
using System.Windows.Forms;

using LANNOLOR.MapSuite.UserControls.Symbology;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using Microsoft.Practices.CompositeUI;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.Symbology.UserControls
{
    /// <summary>
    /// Custom layer setting view.
    /// </summary>
    public class CustomLayerSettingViewEx : CustomLayerSettingView
    {
        private readonly WorkItem _workItem;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="workItem">Owner workitem</param>
        /// <param name="enableApplyButton">if true then apply button is enabled</param>
        public CustomLayerSettingViewEx(WorkItem workItem, bool enableApplyButton = false)
            : base(enableApplyButton)
        {
            _workItem = workItem;
        }

        #region Overriden Methods
        /// <summary>
        /// Create customer symbology UI control.
        /// </summary>
        protected override SymbologyUIControlBase CreateCustomSymbologyUIControl(ISymbologyUIControlData symbology)
        {
            // Only background-map properties get an editor. It receives the owning work item
            // through its WorkItem property.
            if (symbology is IBackgroundMapProps)
            {
                return new BackgroundMap { WorkItem = _workItem };
            }

            // Any other symbology type throws, so this view never returns a null control.
            throw new Exception("");
        }
        #endregion
    }
}
