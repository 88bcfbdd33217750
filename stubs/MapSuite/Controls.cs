// Stand-in for the maker's symbology control library (LANNOLOR.MapSuite.UserControls.Symbology):
// the editor base class and the Add layer dialog (the editors are in Editors.cs).
using System;
using System.ComponentModel;
using System.Drawing;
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

    /// <summary>The kinds of layer the Add layer dialog offers.</summary>
    public enum CustomerLayerCatogary
    {
        FeatureFileLayer,
        MikeZeroRasterLayer,
        ColorRasterLayer,
        ImageLayer
    }

    /// <summary>
    /// The Add layer dialog: the user picks one of the supported kinds and a file, and edits the
    /// settings of that kind in a property grid; OK needs a file name and returns the settings.
    /// </summary>
    public class AddLayerForm : Form
    {
        private readonly ComboBox comboBoxLayerType = new ComboBox { Name = "comboBoxLayerType", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox textBoxFileName = new TextBox { Name = "textBoxFileName", Dock = DockStyle.Fill };
        private readonly PropertyGrid propertyGridSetting = new PropertyGrid { Name = "propertyGridSetting", Dock = DockStyle.Fill, ToolbarVisible = false };

        public AddLayerForm()
        {
            Text = "Add layer";
            Size = new Size(420, 380);
            var buttonBrowse = new Button { Text = "Browse...", Dock = DockStyle.Right };
            var buttonOK = new Button { Name = "buttonOK", Text = "OK" };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var filePanel = new Panel { Dock = DockStyle.Top, Height = buttonBrowse.Height };
            filePanel.Controls.Add(textBoxFileName);
            filePanel.Controls.Add(buttonBrowse);
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = buttonOK.Height + 8 };
            buttonPanel.Controls.Add(buttonCancel);
            buttonPanel.Controls.Add(buttonOK);
            Controls.Add(propertyGridSetting);
            Controls.Add(filePanel);
            Controls.Add(comboBoxLayerType);
            Controls.Add(buttonPanel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            comboBoxLayerType.SelectedIndexChanged += comboBoxLayerType_SelectedIndexChanged;
            buttonBrowse.Click += buttonBrowse_Click;
            buttonOK.Click += buttonOK_Click;
        }

        public CustomerLayerCatogary CatogaryType { get; private set; }

        /// <summary>The settings of the chosen kind, with the chosen file.</summary>
        public ISymbologyUIControlData SymbologySetting { get; private set; }

        /// <summary>The kinds offered, the first one chosen.</summary>
        public void SupportedLayerType(CustomerLayerCatogary[] layerTypes)
        {
            comboBoxLayerType.Items.Clear();
            foreach (var layerType in layerTypes)
            {
                comboBoxLayerType.Items.Add(layerType);
            }
            comboBoxLayerType.SelectedIndex = 0;
        }

        private void comboBoxLayerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CatogaryType = (CustomerLayerCatogary)comboBoxLayerType.SelectedItem;
            switch (CatogaryType)
            {
                case CustomerLayerCatogary.FeatureFileLayer:
                    SymbologySetting = new FeatureFileLayerSetting { IsProjFile = true, FeatureFileType = CustomFeatureFileType.Shapefile };
                    break;
                case CustomerLayerCatogary.MikeZeroRasterLayer:
                    SymbologySetting = new MzChartRasterSetting { ItemNo = 1 };
                    break;
                case CustomerLayerCatogary.ImageLayer:
                    SymbologySetting = new ImageLayerSetting { UseWorldFile = true, ShowSymbol = true };
                    break;
                default:
                    SymbologySetting = new ColorRasterSetting { R = 1, G = 2, B = 3 };
                    break;
            }
            propertyGridSetting.SelectedObject = SymbologySetting;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxFileName.Text = dialog.FileName;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(textBoxFileName.Text))
            {
                MessageBox.Show(this, "Choose a file.", Text);
                return;
            }
            ((LayerSetting)SymbologySetting).FileName = textBoxFileName.Text;
            DialogResult = DialogResult.OK;
        }

        #region Settings of each kind

        private abstract class LayerSetting : ISymbologyUIControlData
        {
            [Browsable(false)]
            public string FileName { get; set; }

            [Browsable(false)]
            public bool Visible { get; set; } = true;
        }

        private class FeatureFileLayerSetting : LayerSetting, IFeatureFileLayerSymbology
        {
            public string Title { get; set; }

            [Description("Take the projection from the file's .prj.")]
            public bool IsProjFile { get; set; }

            [Description("The projection (WKT) when the .prj is not used.")]
            public string Projection { get; set; }

            public CustomFeatureFileType FeatureFileType { get; set; }
        }

        private class MzChartRasterSetting : LayerSetting, IMzChartRasterSymbology
        {
            public string Title { get; set; }

            public int ItemNo { get; set; }

            public string CoordinateSystem { get; set; }

            public int ZValueUnitEnum { get; set; }

            public int MzChartRasterType { get; set; }
        }

        private class ImageLayerSetting : LayerSetting, IImageLayerSymbology
        {
            public string Title { get; set; }

            [Description("Take the position from the image's world file; else from the corners.")]
            public bool UseWorldFile { get; set; }

            public double LowerLeftX { get; set; }

            public double LowerLeftY { get; set; }

            public double UpperRightX { get; set; }

            public double UpperRightY { get; set; }

            public bool ShowSymbol { get; set; }
        }

        private class ColorRasterSetting : LayerSetting, IThinkGeoRasterProps
        {
            public CustomThinkGeoRasterType ColorRasterType { get; set; }

            public int R { get; set; }

            public int G { get; set; }

            public int B { get; set; }
        }

        #endregion Settings of each kind
    }
}
