// Stand-in for the maker's symbology editors (LANNOLOR.MapSuite.UserControls.Symbology): plain
// working editors of a network layer's symbology, of a file, image, raster or background layer,
// and of the legend. Each shows its data, writes a user's change into it and raises
// SymbologyPropertyChanged with the changed property's name.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.MapSuite.UserControls.Symbology
{
    /// <summary>
    /// The editor of a network layer's symbology: visibility, labels and their field, the
    /// symbology type with its style's colour and size, and for a classified type the field whose
    /// values become the classes.
    /// </summary>
    public class SymbolSettingView : SymbologyUIControlBase
    {
        private static readonly SymbologyOption[] _symbologyTypes = { SymbologyOption.Simple, SymbologyOption.Unique, SymbologyOption.Graduated, SymbologyOption.Advanced };
        private static readonly Color[] _classColors = { Color.RoyalBlue, Color.OrangeRed, Color.SeaGreen, Color.Gold, Color.MediumPurple, Color.Sienna, Color.DeepPink, Color.Teal };

        private readonly CheckBox checkBoxShowSymbol = new CheckBox { Name = "checkBoxShowSymbol", Text = "Show on map", AutoSize = true };
        private readonly CheckBox checkBoxLabelVisible = new CheckBox { Name = "checkBoxLabelVisible", Text = "Show labels", AutoSize = true };
        private readonly ComboBox comboBoxLabelField = new ComboBox { Name = "comboBoxLabelField", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly ComboBox comboBoxSymbologyType = new ComboBox { Name = "comboBoxSymbologyType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly Button buttonColor = new Button { Name = "buttonColor", Width = 60 };
        private readonly NumericUpDown numericUpDownSize = new NumericUpDown { Name = "numericUpDownSize", DecimalPlaces = 1, Maximum = 100 };
        private readonly ComboBox comboBoxClassifyField = new ComboBox { Name = "comboBoxClassifyField", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly ListBox listBoxClasses = new ListBox { Name = "listBoxClasses", Width = 200, Height = 120 };
        private readonly Button buttonApply = new Button { Name = "buttonApply", Text = "Apply" };
        private bool _changingVisible;

        public SymbolSettingView(bool enableApply)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            _AddRow(table, null, checkBoxShowSymbol);
            _AddRow(table, null, checkBoxLabelVisible);
            _AddRow(table, "Label field", comboBoxLabelField);
            _AddRow(table, "Symbology", comboBoxSymbologyType);
            _AddRow(table, "Colour", buttonColor);
            _AddRow(table, "Size", numericUpDownSize);
            _AddRow(table, "Classify by", comboBoxClassifyField);
            _AddRow(table, "Classes", listBoxClasses);
            _AddRow(table, null, buttonApply);
            Controls.Add(table);
            comboBoxSymbologyType.Items.AddRange(new object[] { "Simple", "Unique", "Graduated", "Advanced" });
            buttonApply.Enabled = enableApply;
            checkBoxShowSymbol.CheckedChanged += checkBoxShowSymbol_CheckedChanged;
            checkBoxLabelVisible.CheckedChanged += (sender, e) => ControlChanged(() => _Label.LabelVisible = checkBoxLabelVisible.Checked, "LabelVisible");
            comboBoxLabelField.SelectedIndexChanged += (sender, e) => ControlChanged(() => _Label.LabelField = (string)comboBoxLabelField.SelectedItem, "LabelField");
            comboBoxSymbologyType.SelectedIndexChanged += comboBoxSymbologyType_SelectedIndexChanged;
            buttonColor.Click += buttonColor_Click;
            numericUpDownSize.ValueChanged += numericUpDownSize_ValueChanged;
            comboBoxClassifyField.SelectedIndexChanged += comboBoxClassifyField_SelectedIndexChanged;
            buttonApply.Click += buttonApply_Click;
            SymbologyPropertyChanged += (sender, e) => buttonApply.Enabled = true;
        }

        public event EventHandler ApplyButtonClick;

        private ISymbologyBasicOptionScope _Scope
        {
            get { return (ISymbologyBasicOptionScope)SymbologyProperty; }
        }

        private ISymbologyLabel _Label
        {
            get { return (ISymbologyLabel)SymbologyProperty; }
        }

        /// <summary>Enables or disables the controls the flags name.</summary>
        public void EnableSymbolControl(BasicSymbolControlFlags flags, bool enable)
        {
            if ((flags & BasicSymbolControlFlags.MapVisible) != 0)
            {
                checkBoxShowSymbol.Enabled = enable;
            }
            if ((flags & BasicSymbolControlFlags.LabelVisible) != 0)
            {
                checkBoxLabelVisible.Enabled = enable;
            }
        }

        /// <summary>Shows a visibility changed elsewhere, without reporting it as a user's change.</summary>
        public override void ChangeVisible(bool visible)
        {
            _changingVisible = true;
            checkBoxShowSymbol.Checked = visible;
            _changingVisible = false;
        }

        protected override void SetDataToUI(ISymbologyUIControlData uiData)
        {
            checkBoxShowSymbol.Checked = uiData.Visible;
            checkBoxLabelVisible.Checked = _Label.LabelVisible;
            comboBoxLabelField.Items.Clear();
            if (_Label.AllLabelFieldsDescription != null)
            {
                comboBoxLabelField.Items.AddRange(_Label.AllLabelFieldsDescription.Keys.ToArray());
            }
            comboBoxLabelField.SelectedItem = _Label.LabelField;
            comboBoxSymbologyType.SelectedIndex = Array.IndexOf(_symbologyTypes, _Scope.SymbologyType);
            _ShowSymbologyType();
            comboBoxClassifyField.SelectedItem = ((ISymbologyCategorySettings)uiData).SymbolField;
        }

        #region Control events

        private void checkBoxShowSymbol_CheckedChanged(object sender, EventArgs e)
        {
            if (!_changingVisible)
            {
                ControlChanged(() => SymbologyProperty.Visible = _Scope.ShowSymbol = checkBoxShowSymbol.Checked, "ShowSymbol");
            }
        }

        private void comboBoxSymbologyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var symbologyType = _symbologyTypes[comboBoxSymbologyType.SelectedIndex];
            if (_Scope.SymbologyType != symbologyType)
            {
                ControlChanged(() => _Scope.SymbologyType = symbologyType, "SymbologyType");
                _ShowSymbologyType();
            }
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            var style = _CurrentStyle();
            using (var dialog = new ColorDialog { Color = style.FillColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ControlChanged(() => style.FillColor = dialog.Color, "FillColor");
                    buttonColor.BackColor = dialog.Color;
                }
            }
        }

        private void numericUpDownSize_ValueChanged(object sender, EventArgs e)
        {
            var style = _CurrentStyle();
            var size = (float)numericUpDownSize.Value;
            if (style != null && _Size(style) != size)
            {
                ControlChanged(() => _SetSize(style, size), "Size");
            }
        }

        private void comboBoxClassifyField_SelectedIndexChanged(object sender, EventArgs e)
        {
            var field = comboBoxClassifyField.SelectedItem as string;
            if (field != null)
            {
                ControlChanged(() => _Classify(field), "SpecifiedSymbols");
                _ShowClasses();
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (ApplyButtonClick != null)
            {
                ApplyButtonClick(this, EventArgs.Empty);
            }
            buttonApply.Enabled = false;
        }

        #endregion Control events

        /// <summary>Adds a row of a caption (none when null) and a control to the table.</summary>
        private static void _AddRow(TableLayoutPanel table, string caption, Control control)
        {
            table.Controls.Add(new Label { Text = caption ?? string.Empty, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        /// <summary>Shows the current type's style and, for a classified type, the fields to classify by.</summary>
        private void _ShowSymbologyType()
        {
            var style = _CurrentStyle();
            buttonColor.Enabled = numericUpDownSize.Enabled = style != null;
            if (style != null)
            {
                buttonColor.BackColor = style.FillColor;
                numericUpDownSize.Value = Math.Min(numericUpDownSize.Maximum, (decimal)_Size(style));
            }
            var category = SymbologyProperty as ISymbologyCategorySettings;
            comboBoxClassifyField.Items.Clear();
            comboBoxClassifyField.Enabled = _Scope.SymbologyType != SymbologyOption.Simple && category != null && category.GetAllFieldsForClassify != null;
            if (comboBoxClassifyField.Enabled)
            {
                comboBoxClassifyField.Items.AddRange(category.GetAllFieldsForClassify(_Scope.SymbologyType).Keys.ToArray());
            }
            _ShowClasses();
        }

        private void _ShowClasses()
        {
            listBoxClasses.Items.Clear();
            var category = SymbologyProperty as ISymbologyCategorySettings;
            if (category != null)
            {
                listBoxClasses.Items.AddRange(category.SpecifiedSymbols.Where(symbol => symbol.SymbolType == _Scope.SymbologyType).Select(symbol => symbol.Description).ToArray());
            }
        }

        /// <summary>One class per value of the field, with the value's description and a colour of its own.</summary>
        private void _Classify(string field)
        {
            var category = (ISymbologyCategorySettings)SymbologyProperty;
            var symbologyType = _Scope.SymbologyType;
            var values = category.GetFieldValueTypeFromName(field);
            category.SymbolField = field;
            category.SpecifiedSymbols.RemoveAll(symbol => symbol.SymbolType == symbologyType);
            if (values != null)
            {
                foreach (var description in values.FieldValuesDescriptions.Values)
                {
                    var color = _classColors[category.SpecifiedSymbols.Count(symbol => symbol.SymbolType == symbologyType) % _classColors.Length];
                    category.SpecifiedSymbols.Add(new SymbologyCategorySetting { SymbolType = symbologyType, Description = description, SymbolFeature = _NewStyle(color) });
                }
            }
        }

        /// <summary>The style of the layer's geometry for the current type; null when it has none.</summary>
        private ISymbologyFeatureStyle _CurrentStyle()
        {
            ISymbologyPointFeatureStyle point;
            ISymbologyPolylineFeatureStyle polyline;
            ISymbologyPolygonFeatureStyle polygon;
            var symbologyType = _Scope.SymbologyType;
            if (SymbologyProperty is ISymbologyPointDefaultSetting && ((ISymbologyPointDefaultSetting)SymbologyProperty).PointStyles.TryGetValue(symbologyType, out point))
            {
                return point;
            }
            if (SymbologyProperty is ISymbologyPolylineDefaultSetting && ((ISymbologyPolylineDefaultSetting)SymbologyProperty).PolylineStyles.TryGetValue(symbologyType, out polyline))
            {
                return polyline;
            }
            if (SymbologyProperty is ISymbologyPolygonDefaultSetting && ((ISymbologyPolygonDefaultSetting)SymbologyProperty).PolygonStyles.TryGetValue(symbologyType, out polygon))
            {
                return polygon;
            }
            return null;
        }

        /// <summary>A style of the layer's geometry in the colour.</summary>
        private ISymbologyFeatureStyle _NewStyle(Color color)
        {
            if (SymbologyProperty is ISymbologyPointDefaultSetting)
            {
                return new SymbologyPointFeatureStyle { FeatureType = FeatureType.Point, FillColor = color, OutlineColor = color, PointSize = 5, OutlineThickness = 1, PointStyle = PointSymbolType.Circle };
            }
            if (SymbologyProperty is ISymbologyPolylineDefaultSetting)
            {
                return new SymbologyPolylineFeatureStyle { FeatureType = FeatureType.Polyline, FillColor = color, OutlineColor = color, LineThickness = 2, PositionOfArrow = PositionOfArrow.End };
            }
            return new SymbologyPolygonFeatureStyle { FeatureType = FeatureType.Polygon, FillColor = color, OutlineColor = Color.Gray, LineThickness = 1 };
        }

        /// <summary>A point's size, else the line's thickness.</summary>
        private static float _Size(ISymbologyFeatureStyle style)
        {
            var point = style as ISymbologyPointFeatureStyle;
            var polyline = style as ISymbologyPolylineFeatureStyle;
            return point != null ? point.PointSize : polyline != null ? polyline.LineThickness : ((ISymbologyPolygonFeatureStyle)style).LineThickness;
        }

        private static void _SetSize(ISymbologyFeatureStyle style, float size)
        {
            if (style is ISymbologyPointFeatureStyle)
            {
                ((ISymbologyPointFeatureStyle)style).PointSize = size;
            }
            else if (style is ISymbologyPolylineFeatureStyle)
            {
                ((ISymbologyPolylineFeatureStyle)style).LineThickness = size;
            }
            else
            {
                ((ISymbologyPolygonFeatureStyle)style).LineThickness = size;
            }
        }
    }

    /// <summary>
    /// The editor of a file, image, raster or background layer: background-map data gets the
    /// control CreateCustomSymbologyUIControl makes, other data a visibility box and a grid of
    /// its settings.
    /// </summary>
    public class CustomLayerSettingView : SymbologyUIControlBase
    {
        private readonly Panel panelEditor = new Panel { Dock = DockStyle.Fill };
        private readonly CheckBox checkBoxVisible = new CheckBox { Name = "checkBoxVisible", Text = "Visible", Dock = DockStyle.Top };
        private readonly PropertyGrid propertyGridSetting = new PropertyGrid { Name = "propertyGridSetting", Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly Button buttonApply = new Button { Name = "buttonApply", Text = "Apply", Dock = DockStyle.Right };
        private SymbologyUIControlBase _customControl;
        private bool _changingVisible;

        public CustomLayerSettingView(bool enableApplyButton)
        {
            var buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = buttonApply.Height };
            buttonPanel.Controls.Add(buttonApply);
            Controls.Add(panelEditor);
            Controls.Add(buttonPanel);
            buttonApply.Enabled = enableApplyButton;
            checkBoxVisible.CheckedChanged += checkBoxVisible_CheckedChanged;
            propertyGridSetting.PropertyValueChanged += propertyGridSetting_PropertyValueChanged;
            buttonApply.Click += buttonApply_Click;
            SymbologyPropertyChanged += (sender, e) => buttonApply.Enabled = true;
        }

        public event EventHandler ApplyButtonClick;

        /// <summary>The editor of data this view has no editor of its own for.</summary>
        protected virtual SymbologyUIControlBase CreateCustomSymbologyUIControl(ISymbologyUIControlData symbology)
        {
            return null;
        }

        /// <summary>Shows a visibility changed elsewhere, without reporting it as a user's change.</summary>
        public override void ChangeVisible(bool visible)
        {
            if (_customControl != null)
            {
                _customControl.ChangeVisible(visible);
                return;
            }
            _changingVisible = true;
            checkBoxVisible.Checked = visible;
            propertyGridSetting.Refresh();
            _changingVisible = false;
        }

        protected override void SetDataToUI(ISymbologyUIControlData uiData)
        {
            panelEditor.Controls.Clear();
            _customControl = uiData is IBackgroundMapProps ? CreateCustomSymbologyUIControl(uiData) : null;
            if (_customControl != null)
            {
                _customControl.Dock = DockStyle.Fill;
                _customControl.SymbologyPropertyChanged += (sender, e) => ControlChanged(() => { }, e.PropertyName);
                panelEditor.Controls.Add(_customControl);
                _customControl.SymbologyProperty = uiData;
                return;
            }
            checkBoxVisible.Checked = uiData.Visible;
            propertyGridSetting.SelectedObject = uiData;
            panelEditor.Controls.Add(propertyGridSetting);
            panelEditor.Controls.Add(checkBoxVisible);
        }

        #region Control events

        private void checkBoxVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (!_changingVisible)
            {
                ControlChanged(() => SymbologyProperty.Visible = checkBoxVisible.Checked, "MapVisible");
                propertyGridSetting.Refresh();
            }
        }

        /// <summary>Reports the changed setting by its top-level name, so a palette colour is a change of "Palette".</summary>
        private void propertyGridSetting_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            var item = e.ChangedItem;
            while (item.Parent != null && item.Parent.GridItemType == GridItemType.Property)
            {
                item = item.Parent;
            }
            ControlChanged(() => checkBoxVisible.Checked = SymbologyProperty.Visible, item.PropertyDescriptor.Name);
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (ApplyButtonClick != null)
            {
                ApplyButtonClick(this, EventArgs.Empty);
            }
            buttonApply.Enabled = false;
        }

        #endregion Control events
    }

    /// <summary>The legend editor: the entries in a list, the selected one renamed in a box.</summary>
    public class SymbologyLegendView : SymbologyUIControlBase
    {
        private readonly ListBox listBoxLegends = new ListBox { Name = "listBoxLegends", Dock = DockStyle.Fill, DisplayMember = "Name" };
        private readonly TextBox textBoxName = new TextBox { Name = "textBoxName", Dock = DockStyle.Top };

        public SymbologyLegendView()
        {
            Controls.Add(listBoxLegends);
            Controls.Add(textBoxName);
            listBoxLegends.SelectedIndexChanged += (sender, e) => textBoxName.Text = _NameOf(listBoxLegends.SelectedItem);
            textBoxName.TextChanged += textBoxName_TextChanged;
        }

        protected override void SetDataToUI(ISymbologyUIControlData uiData)
        {
            listBoxLegends.Items.Clear();
            listBoxLegends.Items.AddRange(((ILegendCollection)uiData).Legends.Cast<object>().ToArray());
            if (listBoxLegends.Items.Count > 0)
            {
                listBoxLegends.SelectedIndex = 0;
            }
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            var index = listBoxLegends.SelectedIndex;
            if (index >= 0 && _NameOf(listBoxLegends.Items[index]) != textBoxName.Text)
            {
                var legend = listBoxLegends.Items[index];
                ControlChanged(() => TypeDescriptor.GetProperties(legend)["Name"].SetValue(legend, textBoxName.Text), "Legends");
                listBoxLegends.Items[index] = legend;
            }
        }

        private static string _NameOf(object legend)
        {
            return legend == null ? string.Empty : (string)TypeDescriptor.GetProperties(legend)["Name"].GetValue(legend);
        }
    }
}
