namespace LANNOLOR.Welrilio.Symbology.UserControls
{
    partial class CustomLabels
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSourceCustomLabels = new System.Windows.Forms.BindingSource(this.components);
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.checkBoxShow = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBoxSymbol = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonFont = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbX = new System.Windows.Forms.TextBox();
            this.tbY = new System.Windows.Forms.TextBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.panelText = new System.Windows.Forms.Panel();
            this.panelShape = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.buttonSelectShape = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButtonTypeShape = new System.Windows.Forms.RadioButton();
            this.radioButtonTypeText = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonScreen = new System.Windows.Forms.RadioButton();
            this.radioButtonMap = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.listBoxLegends = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCustomLabels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSymbol)).BeginInit();
            this.groupBox.SuspendLayout();
            this.panelText.SuspendLayout();
            this.panelShape.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(21, 284);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(86, 24);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(125, 284);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(92, 24);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(253, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "Text/ID";
            // 
            // textBoxText
            // 
            this.textBoxText.Location = new System.Drawing.Point(351, 72);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(248, 22);
            this.textBoxText.TabIndex = 4;
            this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
            // 
            // checkBoxShow
            // 
            this.checkBoxShow.AutoSize = true;
            this.checkBoxShow.Location = new System.Drawing.Point(542, 21);
            this.checkBoxShow.Name = "checkBoxShow";
            this.checkBoxShow.Size = new System.Drawing.Size(64, 21);
            this.checkBoxShow.TabIndex = 5;
            this.checkBoxShow.Text = "Show";
            this.checkBoxShow.UseVisualStyleBackColor = true;
            this.checkBoxShow.CheckedChanged += new System.EventHandler(this.checkBoxShow_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 17);
            this.label2.TabIndex = 6;
            this.label2.Text = "Shape";
            // 
            // pictureBoxSymbol
            // 
            this.pictureBoxSymbol.Location = new System.Drawing.Point(106, 6);
            this.pictureBoxSymbol.Name = "pictureBoxSymbol";
            this.pictureBoxSymbol.Size = new System.Drawing.Size(45, 36);
            this.pictureBoxSymbol.TabIndex = 7;
            this.pictureBoxSymbol.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "Font";
            // 
            // buttonFont
            // 
            this.buttonFont.Location = new System.Drawing.Point(105, 3);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(120, 27);
            this.buttonFont.TabIndex = 9;
            this.buttonFont.Text = "Font...";
            this.buttonFont.UseVisualStyleBackColor = true;
            this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(253, 243);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 17);
            this.label4.TabIndex = 10;
            this.label4.Text = "X";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(253, 276);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 17);
            this.label5.TabIndex = 11;
            this.label5.Text = "Y";
            // 
            // tbX
            // 
            this.tbX.Location = new System.Drawing.Point(351, 240);
            this.tbX.Name = "tbX";
            this.tbX.Size = new System.Drawing.Size(68, 22);
            this.tbX.TabIndex = 12;
            this.tbX.TextChanged += new System.EventHandler(this.tbX_TextChanged);
            // 
            // tbY
            // 
            this.tbY.Location = new System.Drawing.Point(351, 276);
            this.tbY.Name = "tbY";
            this.tbY.Size = new System.Drawing.Size(68, 22);
            this.tbY.TabIndex = 13;
            this.tbY.TextChanged += new System.EventHandler(this.tbY_TextChanged);
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.panelText);
            this.groupBox.Controls.Add(this.panelShape);
            this.groupBox.Controls.Add(this.label7);
            this.groupBox.Controls.Add(this.panel2);
            this.groupBox.Controls.Add(this.panel1);
            this.groupBox.Controls.Add(this.label6);
            this.groupBox.Controls.Add(this.checkBoxShow);
            this.groupBox.Controls.Add(this.listBoxLegends);
            this.groupBox.Controls.Add(this.textBoxText);
            this.groupBox.Controls.Add(this.label1);
            this.groupBox.Controls.Add(this.tbX);
            this.groupBox.Controls.Add(this.label4);
            this.groupBox.Controls.Add(this.tbY);
            this.groupBox.Controls.Add(this.buttonDelete);
            this.groupBox.Controls.Add(this.label5);
            this.groupBox.Controls.Add(this.buttonAdd);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(664, 350);
            this.groupBox.TabIndex = 14;
            this.groupBox.TabStop = false;
            // 
            // panelText
            // 
            this.panelText.Controls.Add(this.buttonFont);
            this.panelText.Controls.Add(this.label3);
            this.panelText.Location = new System.Drawing.Point(246, 104);
            this.panelText.Name = "panelText";
            this.panelText.Size = new System.Drawing.Size(359, 39);
            this.panelText.TabIndex = 23;
            // 
            // panelShape
            // 
            this.panelShape.Controls.Add(this.label8);
            this.panelShape.Controls.Add(this.textBoxHeight);
            this.panelShape.Controls.Add(this.buttonSelectShape);
            this.panelShape.Controls.Add(this.pictureBoxSymbol);
            this.panelShape.Controls.Add(this.label2);
            this.panelShape.Location = new System.Drawing.Point(245, 143);
            this.panelShape.Name = "panelShape";
            this.panelShape.Size = new System.Drawing.Size(360, 50);
            this.panelShape.TabIndex = 22;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(232, 15);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 17);
            this.label8.TabIndex = 21;
            this.label8.Text = "Height";
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.Location = new System.Drawing.Point(287, 15);
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size(66, 22);
            this.textBoxHeight.TabIndex = 20;
            this.textBoxHeight.TextChanged += new System.EventHandler(this.textBoxHeight_TextChanged);
            // 
            // buttonSelectShape
            // 
            this.buttonSelectShape.Location = new System.Drawing.Point(160, 10);
            this.buttonSelectShape.Name = "buttonSelectShape";
            this.buttonSelectShape.Size = new System.Drawing.Size(66, 27);
            this.buttonSelectShape.TabIndex = 19;
            this.buttonSelectShape.Text = "Select";
            this.buttonSelectShape.UseVisualStyleBackColor = true;
            this.buttonSelectShape.Click += new System.EventHandler(this.buttonSelectShape_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(253, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 17);
            this.label7.TabIndex = 18;
            this.label7.Text = "Type";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButtonTypeShape);
            this.panel2.Controls.Add(this.radioButtonTypeText);
            this.panel2.Location = new System.Drawing.Point(345, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(150, 35);
            this.panel2.TabIndex = 17;
            // 
            // radioButtonTypeShape
            // 
            this.radioButtonTypeShape.AutoSize = true;
            this.radioButtonTypeShape.Location = new System.Drawing.Point(68, 6);
            this.radioButtonTypeShape.Name = "radioButtonTypeShape";
            this.radioButtonTypeShape.Size = new System.Drawing.Size(70, 21);
            this.radioButtonTypeShape.TabIndex = 17;
            this.radioButtonTypeShape.TabStop = true;
            this.radioButtonTypeShape.Text = "Shape";
            this.radioButtonTypeShape.UseVisualStyleBackColor = true;
            this.radioButtonTypeShape.CheckedChanged += new System.EventHandler(this.radioButtonTypeShape_CheckedChanged);
            // 
            // radioButtonTypeText
            // 
            this.radioButtonTypeText.AutoSize = true;
            this.radioButtonTypeText.Location = new System.Drawing.Point(6, 5);
            this.radioButtonTypeText.Name = "radioButtonTypeText";
            this.radioButtonTypeText.Size = new System.Drawing.Size(56, 21);
            this.radioButtonTypeText.TabIndex = 0;
            this.radioButtonTypeText.TabStop = true;
            this.radioButtonTypeText.Text = "Text";
            this.radioButtonTypeText.UseVisualStyleBackColor = true;
            this.radioButtonTypeText.CheckedChanged += new System.EventHandler(this.radioButtonTypeText_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonScreen);
            this.panel1.Controls.Add(this.radioButtonMap);
            this.panel1.Location = new System.Drawing.Point(345, 199);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(205, 35);
            this.panel1.TabIndex = 16;
            // 
            // radioButtonScreen
            // 
            this.radioButtonScreen.AutoSize = true;
            this.radioButtonScreen.Location = new System.Drawing.Point(89, 6);
            this.radioButtonScreen.Name = "radioButtonScreen";
            this.radioButtonScreen.Size = new System.Drawing.Size(74, 21);
            this.radioButtonScreen.TabIndex = 17;
            this.radioButtonScreen.TabStop = true;
            this.radioButtonScreen.Text = "Screen";
            this.radioButtonScreen.UseVisualStyleBackColor = true;
            this.radioButtonScreen.CheckedChanged += new System.EventHandler(this.radioButtonScreen_CheckedChanged);
            // 
            // radioButtonMap
            // 
            this.radioButtonMap.AutoSize = true;
            this.radioButtonMap.Location = new System.Drawing.Point(6, 8);
            this.radioButtonMap.Name = "radioButtonMap";
            this.radioButtonMap.Size = new System.Drawing.Size(56, 21);
            this.radioButtonMap.TabIndex = 0;
            this.radioButtonMap.TabStop = true;
            this.radioButtonMap.Text = "Map";
            this.radioButtonMap.UseVisualStyleBackColor = true;
            this.radioButtonMap.CheckedChanged += new System.EventHandler(this.radioButtonMap_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(253, 207);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 17);
            this.label6.TabIndex = 15;
            this.label6.Text = "Coordinates";
            // 
            // listBoxLegends
            // 
            this.listBoxLegends.FormattingEnabled = true;
            this.listBoxLegends.DisplayMember = "Text";
            this.listBoxLegends.ItemHeight = 16;
            this.listBoxLegends.Location = new System.Drawing.Point(21, 25);
            this.listBoxLegends.Name = "listBoxLegends";
            this.listBoxLegends.Size = new System.Drawing.Size(196, 228);
            this.listBoxLegends.TabIndex = 14;
            this.listBoxLegends.DataSource = this.bindingSourceCustomLabels;
            // 
            // CustomLabels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Name = "CustomLabels";
            this.Size = new System.Drawing.Size(664, 350);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCustomLabels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSymbol)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.panelText.ResumeLayout(false);
            this.panelText.PerformLayout();
            this.panelShape.ResumeLayout(false);
            this.panelShape.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.CheckBox checkBoxShow;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBoxSymbol;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonFont;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbX;
        private System.Windows.Forms.TextBox tbY;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.BindingSource bindingSourceCustomLabels;
        private System.Windows.Forms.ListBox listBoxLegends;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonScreen;
        private System.Windows.Forms.RadioButton radioButtonMap;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioButtonTypeShape;
        private System.Windows.Forms.RadioButton radioButtonTypeText;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxHeight;
        private System.Windows.Forms.Button buttonSelectShape;
        private System.Windows.Forms.Panel panelText;
        private System.Windows.Forms.Panel panelShape;
    }
}
