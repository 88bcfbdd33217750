// Stand-in for the maker's symbology control library (LANNOLOR.MapSuite.UserControls.Symbology):
// the editor base class, the editors the settings view hosts and the Add layer dialog.
// SymbologyUIControlBase works; the editors and the dialog are plain until the symbology editing
// and layer list issues: they keep the data they are given and show no editor yet.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.MapSuite.UserControls.Symbology
{
    /// <summary>
    /// Base of an editor of symbology data: setting the data fills the controls, and a user's
    /// change runs its action and raises SymbologyPropertyChanged.
    /// </summary>
    public class SymbologyUIControlBase : UserControl
    {
        private ISymbologyUIControlData _symbologyProperty;
        private bool _isSettingData;

        public event EventHandler<PropertyChangedEventArgs> SymbologyPropertyChanged;

        /// <summary>The edited data; setting it runs PrepareSetData, then SetDataToUI.</summary>
        public virtual ISymbologyUIControlData SymbologyProperty
        {
            get { return _symbologyProperty; }
            set
            {
                _symbologyProperty = value;
                _isSettingData = true;
                try
                {
                    PrepareSetData(value);
                    SetDataToUI(value);
                }
                finally
                {
                    _isSettingData = false;
                }
            }
        }

        public bool HasDataSet
        {
            get { return _symbologyProperty != null; }
        }

        /// <summary>Whether edits are written to the data as they are made.</summary>
        public bool BindMode { get; private set; }

        public void SetBindMode(bool bindMode)
        {
            BindMode = bindMode;
        }

        public virtual void ChangeVisible(bool visible)
        {
        }

        protected virtual void PrepareSetData(ISymbologyUIControlData uiData)
        {
        }

        protected virtual void SetDataToUI(ISymbologyUIControlData uiData)
        {
        }

        protected virtual ISymbologyUIControlData GetDataFromUI()
        {
            return _symbologyProperty;
        }

        /// <summary>
        /// Runs a user's change and tells the listeners; the controls being filled from the data
        /// is no user's change, so it does neither.
        /// </summary>
        protected void ControlChanged(Action action, string propertyName = null)
        {
            if (_isSettingData)
            {
                return;
            }
            action();
            if (SymbologyPropertyChanged != null)
            {
                SymbologyPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>The editor of a network layer's symbology. Plain until the symbology editing issue.</summary>
    public class SymbolSettingView : SymbologyUIControlBase
    {
        public SymbolSettingView(bool enableApply)
        {
        }

        public event EventHandler ApplyButtonClick;

        public void EnableSymbolControl(BasicSymbolControlFlags flags, bool enable)
        {
        }
    }

    /// <summary>The editor of a file, image, raster or background layer. Plain until the symbology editing issue.</summary>
    public class CustomLayerSettingView : SymbologyUIControlBase
    {
        public CustomLayerSettingView(bool enableApplyButton)
        {
        }

        public event EventHandler ApplyButtonClick;

        protected virtual SymbologyUIControlBase CreateCustomSymbologyUIControl(ISymbologyUIControlData symbology)
        {
            return null;
        }
    }

    /// <summary>The legend editor. Plain until the symbology editing issue.</summary>
    public class SymbologyLegendView : SymbologyUIControlBase
    {
    }

    /// <summary>The kinds of layer the Add layer dialog offers.</summary>
    public enum CustomerLayerCatogary
    {
        FeatureFileLayer,
        MikeZeroRasterLayer,
        ColorRasterLayer,
        ImageLayer
    }

    /// <summary>The Add layer dialog. Plain until the layer list issue.</summary>
    public class AddLayerForm : Form
    {
        public CustomerLayerCatogary CatogaryType { get; private set; }

        public ISymbologyUIControlData SymbologySetting { get; private set; }

        public void SupportedLayerType(CustomerLayerCatogary[] layerTypes)
        {
        }
    }
}
