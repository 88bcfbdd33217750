/*
 * A WinForms symbology panel that edits the background-map settings held in an IBackgroundMapProps
 * object: map type (None, Google map or countries shape file), Google map style, shape-file color
 * ramp, map visibility and legend visibility. PrepareSetData fills the style combo and reads the
 * project coordinate system through the WorkItem's ISetupDataAccessor to decide which map types
 * can be chosen. SetDataToUI then copies the stored properties into the controls. Each control
 * event writes its value back through ControlChanged under a property name, and radio changes also
 * refresh which dependent controls are enabled.
 */
using LANNOLOR.MapSuite.UserControls.Symbology;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData;
using LANNOLOR.Welrilio.Navigator.Interface.Services;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Projections;

namespace LANNOLOR.Welrilio.Symbology.UserControls
{
    public class BackgroundMap : SymbologyUIControlBase
    {
        private IContainer components;
        private  GroupBox groupBox4;
        private  CheckBox checkboxMaplegend;
        private  GroupBox groupBox3;
        private  CheckBox checkboxColorRamp;
        private  ComboBox cbGoogleMapTypes;
        private  Label label10;
        private  RadioButton rbShapeFile;
        private  RadioButton rbGoogleMap;
        private  RadioButton rbNone;
        private  CheckBox checkboxVisible;
        private  TableLayoutPanel tableLayoutPanel1;

        public BackgroundMap()
        {
            InitializeComponent();
        }

        protected override void PrepareSetData(ISymbologyUIControlData uiData)
        {
            // The combo items are the GoogleMapStyle names in declaration order, so SelectedIndex
            // is cast straight to and from the enum; this only matches while the enum values run
            // 0, 1, 2 in that same order.
            cbGoogleMapTypes.DataSource = Enum.GetNames(typeof(GoogleMapStyle));
            // Whether the "CoorSys" node is missing or of another type, the cast gives null and
            // the radio buttons keep their current enabled state.
            var coordProjectData = GetCoordinateProjectData("CoorSys") as Welrilio.ProjectNodeData.SetupCommon.ProjectCoordinateSystemData;
            if (coordProjectData != null)
            {
                UpdateBackgroundTypeRadioButton(coordProjectData.MapProjection);
            }
        }

        private void _UpdateUIControlState()
        {
            // The style combo is usable only with the Google option, and the color ramp only with
            // the shape-file option.
            cbGoogleMapTypes.Enabled = rbGoogleMap.Checked;
            checkboxColorRamp.Enabled = rbShapeFile.Checked;
        }

        /// <summary>
        /// Needed before PrepareSetData runs; while it is null, no coordinate system is read and
        /// the map type radios are left unrestricted.
        /// </summary>
        public Microsoft.Practices.CompositeUI.WorkItem WorkItem { get; set; }

        /// <summary>
        /// Set current config info to the user interface
        /// </summary>
        protected override void SetDataToUI(ISymbologyUIControlData uiData)
        {
            IBackgroundMapProps backgroundMapConfigData = uiData as IBackgroundMapProps;
            if (backgroundMapConfigData != null)
            {
                // Any other map type leaves the radio buttons as they were.
                switch (backgroundMapConfigData.MapType)
                {
                    case BackgroundMapType.ImageLibrary:
                        rbNone.Checked = true;
                        break;
                    case BackgroundMapType.GoogleMap:
                        rbGoogleMap.Checked = true;
                        break;                        
                    case BackgroundMapType.CountriesShapeFile:
                        rbShapeFile.Checked = true;
                        break;
                }
                checkboxVisible.Checked = backgroundMapConfigData.MapVisible;
                // Setting a different index raises SelectedIndexChanged, whose handler stores the
                // same style again through ControlChanged.
                cbGoogleMapTypes.SelectedIndex = (int)backgroundMapConfigData.GoogleMapStyle;
                checkboxColorRamp.Checked = backgroundMapConfigData.ShapeFileColorRamp;
                checkboxMaplegend.Checked = backgroundMapConfigData.MapLegendVisible;
            }
        }

        /// <summary>
        /// Returns the setup node stored under key, or null when there is no WorkItem or no
        /// ISetupDataAccessor service.
        /// </summary>
        private IProjectData GetCoordinateProjectData(string key)
        {
            if (WorkItem != null)
            {
                var navigatorService = WorkItem.Services.Get<ISetupDataAccessor>();
                if (navigatorService != null)
                {
                    return navigatorService.GetBackNodeData(key);
                }
            }
            return null;
        }

        private void UpdateBackgroundTypeRadioButton(string mapProjection)
        {
            // Example: with a null or local projection, None is forced and both other options, the
            // combo and the color ramp are disabled, so only None remains selectable.
            if (string.IsNullOrEmpty(mapProjection) || MapProjection.IsLocal(mapProjection))
            {
                rbNone.Checked = true;
                rbGoogleMap.Enabled = cbGoogleMapTypes.Enabled = false;
                rbShapeFile.Enabled = checkboxColorRamp.Enabled = false;
            }
            else
            {
                rbGoogleMap.Enabled = true;
                rbShapeFile.Enabled = true;
                // Enabling the radios alone would leave the combo and color ramp states stale, so
                // they are recomputed from the current selection.
                _UpdateUIControlState();
            }
        }

        /// <summary>
        /// Maps the checked radio to a BackgroundMapType and stores it only if it differs from the
        /// stored type.
        /// </summary>
        private void _UpdateProjectMapProp()
        {
            if (HasDataSet)
            {
                IBackgroundMapProps config = SymbologyProperty as IBackgroundMapProps;
                if (config == null)
                    return;

                BackgroundMapType oldMapType = config.MapType;
                BackgroundMapType newMapType = oldMapType;

                if (rbNone.Checked)
                    newMapType = BackgroundMapType.ImageLibrary;
                else if (rbGoogleMap.Checked)
                    newMapType = BackgroundMapType.GoogleMap;
                else if (rbShapeFile.Checked)
                    newMapType = BackgroundMapType.CountriesShapeFile;

                // Both the button turning off and the one turning on call this method; the
                // comparison keeps the second call from recording the same change again.
                if(newMapType != oldMapType)
                {
                    // The type is assigned here and again inside the ControlChanged action, so the
                    // stored value is current on return whenever ControlChanged runs the action.
                    config.MapType = newMapType;
                    ControlChanged(() => {
                        IBackgroundMapProps temp = SymbologyProperty as IBackgroundMapProps;
                        if (temp != null)
                        {
                            temp.MapType = newMapType;
                        }
                    }, "MapType");
                }
            }
        }

        #region Control events

        /// <summary>
        /// All three radio handlers share this order: refresh enabled states first, then store the
        /// new map type.
        /// </summary>
        private void rbGoogleMap_CheckedChanged(object sender, EventArgs e)
        {
            _UpdateUIControlState();
            _UpdateProjectMapProp();
        }

        private void rbNone_CheckedChanged(object sender, EventArgs e)
        {
            _UpdateUIControlState();
            _UpdateProjectMapProp();
        }

        private void rbShapeFile_CheckedChanged(object sender, EventArgs e)
        {
            _UpdateUIControlState();
            _UpdateProjectMapProp();
        }

        private void checkboxVisible_CheckedChanged(object sender, EventArgs e)
        {
            ControlChanged(() =>
            {
                // The map type group is enabled or disabled in the same action that stores
                // MapVisible.
                groupBox3.Enabled = checkboxVisible.Checked;
                IBackgroundMapProps config = SymbologyProperty as IBackgroundMapProps;
                if (config != null) config.MapVisible = checkboxVisible.Checked;
            }, "MapVisible");
        }

        private void cbGoogleMapTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ControlChanged(() =>
            {
                IBackgroundMapProps config = SymbologyProperty as IBackgroundMapProps;
                // The cast relies on the combo order set in PrepareSetData.
                if (config != null) config.GoogleMapStyle = (GoogleMapStyle)cbGoogleMapTypes.SelectedIndex;

            }, "GoogleMapStyle");
        }

        private void checkboxColorRamp_CheckedChanged(object sender, EventArgs e)
        {

            ControlChanged(() =>
            {
                IBackgroundMapProps config = SymbologyProperty as IBackgroundMapProps;
                if (config != null) config.ShapeFileColorRamp = checkboxColorRamp.Checked;

            }, "ShapeFileColorRamp");
        }

        private void checkboxMaplegend_CheckedChanged(object sender, EventArgs e)
        {
            ControlChanged(() =>
            {
                IBackgroundMapProps config = SymbologyProperty as IBackgroundMapProps;
                if (config != null) config.MapLegendVisible = checkboxMaplegend.Checked;

            }, "MapLegendVisible");
        }

        #endregion


        /// <summary>
        /// Sets visibility from outside without recording a MapVisible change; unlike the checkbox
        /// handler, it also toggles the legend group and, for image-layer symbology, ShowSymbol.
        /// </summary>
        public override void ChangeVisible(bool visible)
        {
            // The handler is detached so the assignment below does not run
            // checkboxVisible_CheckedChanged; it is attached again at the end.
            this.checkboxVisible.CheckedChanged -= new System.EventHandler(this.checkboxVisible_CheckedChanged);
            this.checkboxVisible.Checked = visible;
            if (this.SymbologyProperty is IImageLayerSymbology)
            {
                (this.SymbologyProperty as IImageLayerSymbology).ShowSymbol = visible;
            }

            this.groupBox3.Enabled = visible;
            this.groupBox4.Enabled = visible;
            this.checkboxVisible.CheckedChanged += new System.EventHandler(this.checkboxVisible_CheckedChanged);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on explicit disposal, before the base control
            // cleans up.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkboxMaplegend = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkboxColorRamp = new System.Windows.Forms.CheckBox();
            this.cbGoogleMapTypes = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.rbShapeFile = new System.Windows.Forms.RadioButton();
            this.rbGoogleMap = new System.Windows.Forms.RadioButton();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.checkboxVisible = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkboxMaplegend);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(2, 205);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox4.Size = new System.Drawing.Size(549, 244);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Map properties";
            this.groupBox4.Visible = false;
            // 
            // checkboxMaplegend
            // 
            this.checkboxMaplegend.AutoSize = true;
            this.checkboxMaplegend.Location = new System.Drawing.Point(19, 27);
            this.checkboxMaplegend.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkboxMaplegend.Name = "checkboxMaplegend";
            this.checkboxMaplegend.Size = new System.Drawing.Size(82, 17);
            this.checkboxMaplegend.TabIndex = 0;
            this.checkboxMaplegend.Text = "Map legend";
            this.checkboxMaplegend.UseVisualStyleBackColor = true;
            this.checkboxMaplegend.CheckedChanged += new System.EventHandler(this.checkboxMaplegend_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkboxColorRamp);
            this.groupBox3.Controls.Add(this.cbGoogleMapTypes);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.rbShapeFile);
            this.groupBox3.Controls.Add(this.rbGoogleMap);
            this.groupBox3.Controls.Add(this.rbNone);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(2, 26);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox3.Size = new System.Drawing.Size(549, 175);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Background map overlay";
            // 
            // checkboxColorRamp
            // 
            this.checkboxColorRamp.AutoSize = true;
            this.checkboxColorRamp.Location = new System.Drawing.Point(33, 145);
            this.checkboxColorRamp.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkboxColorRamp.Name = "checkboxColorRamp";
            this.checkboxColorRamp.Size = new System.Drawing.Size(76, 17);
            this.checkboxColorRamp.TabIndex = 5;
            this.checkboxColorRamp.Text = "Color ramp";
            this.checkboxColorRamp.UseVisualStyleBackColor = true;
            this.checkboxColorRamp.CheckedChanged += new System.EventHandler(this.checkboxColorRamp_CheckedChanged);
            // 
            // cbGoogleMapTypes
            // 
            this.cbGoogleMapTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGoogleMapTypes.FormattingEnabled = true;
            this.cbGoogleMapTypes.Location = new System.Drawing.Point(162, 83);
            this.cbGoogleMapTypes.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cbGoogleMapTypes.Name = "cbGoogleMapTypes";
            this.cbGoogleMapTypes.Size = new System.Drawing.Size(161, 21);
            this.cbGoogleMapTypes.TabIndex = 4;
            this.cbGoogleMapTypes.SelectedIndexChanged += new System.EventHandler(this.cbGoogleMapTypes_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(58, 85);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(90, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "Google map type:";
            // 
            // rbShapeFile
            // 
            this.rbShapeFile.AutoSize = true;
            this.rbShapeFile.Location = new System.Drawing.Point(19, 119);
            this.rbShapeFile.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.rbShapeFile.Name = "rbShapeFile";
            this.rbShapeFile.Size = new System.Drawing.Size(324, 17);
            this.rbShapeFile.TabIndex = 2;
            this.rbShapeFile.TabStop = true;
            this.rbShapeFile.Text = "Countries/Coastline shape file(network connection not required)";
            this.rbShapeFile.UseVisualStyleBackColor = true;
            this.rbShapeFile.CheckedChanged += new System.EventHandler(this.rbShapeFile_CheckedChanged);
            // 
            // rbGoogleMap
            // 
            this.rbGoogleMap.AutoSize = true;
            this.rbGoogleMap.Location = new System.Drawing.Point(19, 61);
            this.rbGoogleMap.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.rbGoogleMap.Name = "rbGoogleMap";
            this.rbGoogleMap.Size = new System.Drawing.Size(82, 17);
            this.rbGoogleMap.TabIndex = 1;
            this.rbGoogleMap.TabStop = true;
            this.rbGoogleMap.Text = "Google map";
            this.rbGoogleMap.UseVisualStyleBackColor = true;
            this.rbGoogleMap.CheckedChanged += new System.EventHandler(this.rbGoogleMap_CheckedChanged);
            // 
            // rbNone
            // 
            this.rbNone.AutoSize = true;
            this.rbNone.Location = new System.Drawing.Point(19, 24);
            this.rbNone.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(51, 17);
            this.rbNone.TabIndex = 0;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "None";
            this.rbNone.UseVisualStyleBackColor = true;
            this.rbNone.CheckedChanged += new System.EventHandler(this.rbNone_CheckedChanged);
            // 
            // checkboxVisible
            // 
            this.checkboxVisible.AutoSize = true;
            this.checkboxVisible.Location = new System.Drawing.Point(2, 2);
            this.checkboxVisible.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkboxVisible.Name = "checkboxVisible";
            this.checkboxVisible.Size = new System.Drawing.Size(56, 17);
            this.checkboxVisible.TabIndex = 3;
            this.checkboxVisible.Text = "Visible";
            this.checkboxVisible.UseVisualStyleBackColor = true;
            this.checkboxVisible.CheckedChanged += new System.EventHandler(this.checkboxVisible_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkboxVisible, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 179F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(553, 451);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // BackgroundMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
            this.Name = "BackgroundMap";
            this.Size = new System.Drawing.Size(553, 451);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
