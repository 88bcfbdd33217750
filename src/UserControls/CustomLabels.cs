/*
 * Edits a list of custom labels for a symbology property. SetDataToUI copies the label collection
 * into a list that backs the binding source and the list box, and each change of the current item
 * refills the editors through _SetControlData. Editor handlers write edits into the current label
 * inside ControlChanged, while Add and Delete change both the bound list and the collection held
 * by SymbologyProperty so the two stay in step. Both lists hold the same CustomLabel objects, so
 * edits to a label reach the collection without being copied back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using LANNOLOR.Welrilio.ProjectNodeData.Interface;

using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Welrilio.Symbology.UserControls
{
    /// <summary>
    /// CustomLabels controller.
    /// </summary>
    internal partial class CustomLabels : LANNOLOR.MapSuite.UserControls.Symbology.SymbologyUIControlBase
    {
        #region Ctor.

        /// <summary>
        /// Ctor.
        /// </summary>
        public CustomLabels()
        {
            InitializeComponent();
            // The binding source is created in InitializeComponent, so the handler can only be
            // attached after it; CurrentChanged then refills the editors whenever the list box
            // selection or the data source changes.
            bindingSourceCustomLabels.CurrentChanged += (sender, e) => _SetControlData();
        }

        #endregion

        #region Private Methods.

        private void _SetControlData()
        {
            // With an empty list there is no current label and the editors keep whatever they
            // showed before.
            CustomLabel currentLabel = _GetCurrentCustomLabel();
            if (null != currentLabel)
            {
                textBoxText.Text = currentLabel.Text;

                // Any type other than Shape checks the Text button; checking a radio button fires
                // its handler, which also enables the matching panel and writes the type back to
                // this label.
                if (CustomLabelType.Shape == currentLabel.Type)
                {
                    radioButtonTypeShape.Checked = true;
                }
                else
                {
                    radioButtonTypeText.Checked = true;
                }

                checkBoxShow.Checked = currentLabel.Show;
                pictureBoxSymbol.Image = currentLabel.symbol;
                // Filling each editor fires its change handler, which writes the same value back
                // to the current label through ControlChanged; the current culture is used so
                // _IsValidSingle accepts the text it reads back, e.g. 21 shows as "21".
                textBoxHeight.Text = currentLabel.ShapeHeight.ToString(CultureInfo.CurrentCulture);

                if (CustomLabelCoordinate.Screen == currentLabel.Coordinate)
                {
                    radioButtonScreen.Checked = true;
                }
                else
                {
                    radioButtonMap.Checked = true;
                }

                // X and Y are written in the current culture too, as their handlers parse them.
                tbX.Text = currentLabel.X.ToString(CultureInfo.CurrentCulture);
                tbY.Text = currentLabel.Y.ToString(CultureInfo.CurrentCulture);
            }
        }

        #endregion

        #region ISymbologyUIControl Members

        /// <summary>
        /// Sets the symbology property.
        /// </summary>
        public override ISymbologyUIControlData SymbologyProperty
        {
            get
            {
                return base.SymbologyProperty;
            }
            set
            {
                // A null value or any value that is not a label collection is rejected before the
                // base class stores it.
                if (value as ICustomLabelCollection == null)
                {
                    throw new Exception("UI data error.");
                }
                base.SymbologyProperty = value;
            }
        }

        /// <summary>
        /// Sets the custom labels to the UI.
        /// </summary>
        protected override void SetDataToUI(ISymbologyUIControlData uiData)
        {
            ICustomLabelCollection customLabels = uiData as ICustomLabelCollection;
            if (customLabels != null)
            {
                // The copy gives the binding source a list it can add to and remove from; because
                // CustomLabel is a reference type, the entries are the same label objects as in
                // the collection.
                List<CustomLabel> labels = new List<CustomLabel>(customLabels);
                bindingSourceCustomLabels.DataSource = labels;
            }
        }

        #endregion

        #region Override Methods.
        /// <summary>
        /// Gets the data from UI.
        /// </summary>
        protected override ISymbologyUIControlData GetDataFromUI()
        {
            // Nothing is gathered here, since every edit is already written into the labels of the
            // stored collection.
            return base.GetDataFromUI();
        }
        #endregion

        #region Private Method

        private CustomLabel _GetCurrentCustomLabel()
        {
            // Null when the list is empty or nothing is selected.
            return bindingSourceCustomLabels.Current as CustomLabel;
        }

        #endregion

        #region Event Handlers

        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            CustomLabel currentLabel = _GetCurrentCustomLabel();
            if (null != currentLabel)
            {
                // Runs on every keystroke, so the label text follows the box as it is typed.
                ControlChanged(()=> { currentLabel.Text = textBoxText.Text; });
            }
        }

        /// <summary>
        /// Show checked changed.
        /// </summary>
        private void checkBoxShow_CheckedChanged(object sender, EventArgs e)
        {
            CustomLabel currentLabel = _GetCurrentCustomLabel();
            if (null != currentLabel)
            {
                ControlChanged(() => { currentLabel.Show = checkBoxShow.Checked; });
            }
        }

        private void buttonFont_Click(object sender, EventArgs e)
        {
            CustomLabel currentLabel = _GetCurrentCustomLabel();
            if (null != currentLabel)
            {
                // The dialog opens on the label's current font, and the label only changes when
                // the user confirms with OK.
                FontDialog dialog = new FontDialog();
                dialog.Font = currentLabel.Font;
                DialogResult result = dialog.ShowDialog();
                if (DialogResult.OK == result)
                {
                    ControlChanged(() => { currentLabel.Font = dialog.Font; });
                }
                dialog.Dispose();
            }
        }

        /// <summary>
        /// True only if the whole text parses as a float in the current culture, so an empty box or
        /// a lone "-" fails and leaves the label unchanged while the user is still typing; "12."
        /// parses as 12.
        /// </summary>
        private static bool _IsValidSingle(string sVal)
        {
            Single v;
            return Single.TryParse(sVal, NumberStyles.Float, CultureInfo.CurrentCulture, out v);
        }

        private void tbX_TextChanged(object sender, EventArgs e)
        {
            if (_IsValidSingle(tbX.Text))
            {
                CustomLabel currentLabel = _GetCurrentCustomLabel();
                if (null != currentLabel)
                {
                    // Conversion only happens after the same text passed _IsValidSingle, so it
                    // does not throw here.
                    ControlChanged(()=> { currentLabel.X = Convert.ToSingle(tbX.Text, CultureInfo.CurrentCulture); });
                }
            }
        }

        private void tbY_TextChanged(object sender, EventArgs e)
        {
            if (_IsValidSingle(tbY.Text))
            {
                CustomLabel currentLabel = _GetCurrentCustomLabel();
                if (null != currentLabel)
                {
                    ControlChanged(() => { currentLabel.Y = Convert.ToSingle(tbY.Text); });
                }
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // New labels start as visible text labels in 4-point generic serif at map position
            // 100, 100 with no symbol image.
            CustomLabel newCustomLabel = new CustomLabel();
            newCustomLabel.Text = "New Label";
            newCustomLabel.Type = CustomLabelType.Text;
            newCustomLabel.Show = true;
            newCustomLabel.Font = new Font(FontFamily.GenericSerif, 4);
            newCustomLabel.ShapeHeight = 21;
            newCustomLabel.symbol = null;
            newCustomLabel.Coordinate = CustomLabelCoordinate.Map;
            newCustomLabel.X = 100F;
            newCustomLabel.Y = 100F;

            // When no collection is set the label is still added to the list box, but only the
            // bound list holds it.
            ICustomLabelCollection customLabels = SymbologyProperty as ICustomLabelCollection;
            if (customLabels != null)
            {
                customLabels.Add(newCustomLabel);
            }
            bindingSourceCustomLabels.Add(newCustomLabel);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            CustomLabel currentCustomLabel = _GetCurrentCustomLabel();
            if (null != currentCustomLabel)
            {
                ICustomLabelCollection customLabels = SymbologyProperty as ICustomLabelCollection;
                if (customLabels != null)
                {
                    customLabels.Remove(currentCustomLabel);
                }

                // Removing the current item moves the binding position, which fires CurrentChanged
                // and refills the editors from the label that becomes current.
                bindingSourceCustomLabels.Remove(currentCustomLabel);
            }
        }

        private void buttonSelectShape_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png";
            if (DialogResult.OK == dialog.ShowDialog())
            {
                // The picture box shows the image even when no label is current; it is stored only
                // on a current label.
                Image symbol = Image.FromFile(dialog.FileName);
                pictureBoxSymbol.Image = symbol;
                _ChangeCurrentLabel(label => label.symbol = symbol);
            }
        }

        /// <summary>
        /// Writes a change to the current label through ControlChanged; with no current label
        /// nothing is written.
        /// </summary>
        private void _ChangeCurrentLabel(Action<CustomLabel> change)
        {
            CustomLabel currentLabel = _GetCurrentCustomLabel();
            if (null != currentLabel)
            {
                // The label is looked up once here and captured, so the change applies to the
                // label current at the time of the call.
                ControlChanged(() => change(currentLabel));
            }
        }

        private void textBoxHeight_TextChanged(object sender, EventArgs e)
        {
            if (_IsValidSingle(textBoxHeight.Text))
            {
                CustomLabel currentLabel = _GetCurrentCustomLabel();
                if (null != currentLabel)
                {
                    // Only height text that parses as a float reaches this conversion.
                    ControlChanged(() => { currentLabel.ShapeHeight = Convert.ToSingle(textBoxHeight.Text, CultureInfo.CurrentCulture); });
                }
            }
        }

        private void _EnableControlByType(CustomLabelType type)
        {
            // Only one of the two panels is enabled at a time; a type outside these two cases
            // leaves both panels as they were.
            switch(type)
            {
                case CustomLabelType.Shape:
                    panelShape.Enabled = true;
                    panelText.Enabled = false;
                    break;
                case CustomLabelType.Text:
                    panelShape.Enabled = false;
                    panelText.Enabled = true;
                    break;
            }
        }

        private void radioButtonTypeText_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both buttons of a group when the choice moves, so acting
            // only on the checked button keeps the change from being applied twice.
            if(radioButtonTypeText.Checked)
            {
                _EnableControlByType(CustomLabelType.Text);
                _ChangeCurrentLabel(label => label.Type = CustomLabelType.Text);
            }
        }

        private void radioButtonTypeShape_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTypeShape.Checked)
            {
                _EnableControlByType(CustomLabelType.Shape);
                _ChangeCurrentLabel(label => label.Type = CustomLabelType.Shape);
            }
        }

        private void radioButtonMap_CheckedChanged(object sender, EventArgs e)
        {
            // As with the type buttons, only the newly checked coordinate button writes to the
            // label.
            if (radioButtonMap.Checked)
            {
                _ChangeCurrentLabel(label => label.Coordinate = CustomLabelCoordinate.Map);
            }
        }

        private void radioButtonScreen_CheckedChanged(object sender, EventArgs e)
        {
            // Screen and Map share one panel, so checking Screen clears Map and only this handler
            // writes.
            if (radioButtonScreen.Checked)
            {
                _ChangeCurrentLabel(label => label.Coordinate = CustomLabelCoordinate.Screen);
            }
        }
        #endregion

    }
}
