namespace LANNOLOR.Welrilio.Symbology.Views.SymbologyTreeView
{
    partial class SymbologyTreeView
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
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panToLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportLayerToGoogleEearthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportLayerToShapeFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveLayerToTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveLayerToBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setUnSelectableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddLayer = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.backNodeTreeViewSymbology = new LANNOLOR.Welrilio.Symbology.UserControls.BackNodeTreeView(this.components);
            this.contextMenuStripTreeView.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripTreeView
            // 
            this.contextMenuStripTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeLayerToolStripMenuItem,
            this.zoomToLayerToolStripMenuItem,
            this.panToLayerToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.moveLayerToTopToolStripMenuItem,
            this.moveLayerToBottomToolStripMenuItem,
            this.setUnSelectableToolStripMenuItem});
            this.contextMenuStripTreeView.Name = "contextMenuStripTreeView";
            this.contextMenuStripTreeView.Size = new System.Drawing.Size(243, 172);
            this.contextMenuStripTreeView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTreeView_Opening);
            // 
            // removeLayerToolStripMenuItem
            // 
            this.removeLayerToolStripMenuItem.Name = "removeLayerToolStripMenuItem";
            this.removeLayerToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            this.removeLayerToolStripMenuItem.Text = "Remove Layer";
            this.removeLayerToolStripMenuItem.Click += new System.EventHandler(this.removeLayerToolStripMenuItem_Click);
            // 
            // zoomToLayerToolStripMenuItem
            // 
            this.zoomToLayerToolStripMenuItem.Name = "zoomToLayerToolStripMenuItem";
            this.zoomToLayerToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            this.zoomToLayerToolStripMenuItem.Text = "Zoom to Layer";
            this.zoomToLayerToolStripMenuItem.Click += new System.EventHandler(this.zoomToLayerToolStripMenuItem_Click);
            // 
            // panToLayerToolStripMenuItem
            // 
            this.panToLayerToolStripMenuItem.Name = "panToLayerToolStripMenuItem";
            this.panToLayerToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            this.panToLayerToolStripMenuItem.Text = "Pan to Layer";
            this.panToLayerToolStripMenuItem.Click += new System.EventHandler(this.panToLayerToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportLayerToGoogleEearthToolStripMenuItem,
            this.exportLayerToShapeFileToolStripMenuItem});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            this.exportToolStripMenuItem.Text = "Export...";
            // 
            // exportLayerToGoogleEearthToolStripMenuItem
            // 
            this.exportLayerToGoogleEearthToolStripMenuItem.Name = "exportLayerToGoogleEearthToolStripMenuItem";
            this.exportLayerToGoogleEearthToolStripMenuItem.Size = new System.Drawing.Size(297, 24);
            this.exportLayerToGoogleEearthToolStripMenuItem.Text = "Export Layer to Google Eearth";
            // 
            // exportLayerToShapeFileToolStripMenuItem
            // 
            this.exportLayerToShapeFileToolStripMenuItem.Name = "exportLayerToShapeFileToolStripMenuItem";
            this.exportLayerToShapeFileToolStripMenuItem.Size = new System.Drawing.Size(297, 24);
            this.exportLayerToShapeFileToolStripMenuItem.Text = "Export Layer to Shapefile";
            this.exportLayerToShapeFileToolStripMenuItem.Click += new System.EventHandler(this.exportLayerToShapeFileToolStripMenuItem_Click);
            // 
            // moveLayerToTopToolStripMenuItem
            // 
            this.moveLayerToTopToolStripMenuItem.Name = "moveLayerToTopToolStripMenuItem";
            this.moveLayerToTopToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            this.moveLayerToTopToolStripMenuItem.Text = "Move Layer to Top";
            this.moveLayerToTopToolStripMenuItem.Click += new System.EventHandler(this.moveLayerTopToolStripMenuItem_Click);
            // 
            // moveLayerToBottomToolStripMenuItem
            // 
            this.moveLayerToBottomToolStripMenuItem.Name = "moveLayerToBottomToolStripMenuItem";
            this.moveLayerToBottomToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            this.moveLayerToBottomToolStripMenuItem.Text = "Move Layer to Bottom";
            this.moveLayerToBottomToolStripMenuItem.Click += new System.EventHandler(this.moveLayerToBottomToolStripMenuItem_Click);
            // 
            // setUnSelectableToolStripMenuItem
            // 
            this.setUnSelectableToolStripMenuItem.Name = "setUnSelectableToolStripMenuItem";
            this.setUnSelectableToolStripMenuItem.Size = new System.Drawing.Size(242, 24);
            this.setUnSelectableToolStripMenuItem.Text = "Set un-selectable";
            // 
            // btnAddLayer
            // 
            this.btnAddLayer.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnAddLayer.Enabled = false;
            this.btnAddLayer.Location = new System.Drawing.Point(90, 365);
            this.btnAddLayer.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnAddLayer.Name = "btnAddLayer";
            this.btnAddLayer.Size = new System.Drawing.Size(75, 21);
            this.btnAddLayer.TabIndex = 1;
            this.btnAddLayer.Text = "Add layer...";
            this.btnAddLayer.UseVisualStyleBackColor = true;
            this.btnAddLayer.Click += new System.EventHandler(this.btnAddLayer_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.backNodeTreeViewSymbology, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAddLayer, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(256, 388);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // backNodeTreeViewSymbology
            // 
            this.backNodeTreeViewSymbology.AllowDrop = true;
            this.backNodeTreeViewSymbology.ContextMenuStrip = this.contextMenuStripTreeView;
            this.backNodeTreeViewSymbology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backNodeTreeViewSymbology.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.backNodeTreeViewSymbology.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.backNodeTreeViewSymbology.HideSelection = false;
            this.backNodeTreeViewSymbology.ImageIndex = 0;
            this.backNodeTreeViewSymbology.Location = new System.Drawing.Point(0, 0);
            this.backNodeTreeViewSymbology.Margin = new System.Windows.Forms.Padding(0);
            this.backNodeTreeViewSymbology.Name = "backNodeTreeViewSymbology";
            this.backNodeTreeViewSymbology.SelectedImageIndex = 0;
            this.backNodeTreeViewSymbology.Size = new System.Drawing.Size(256, 361);
            this.backNodeTreeViewSymbology.TabIndex = 0;
            this.backNodeTreeViewSymbology.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.backNodeTreeViewSymbology_ItemDrag);
            this.backNodeTreeViewSymbology.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.backNodeTreeViewSymbology_NodeMouseClick);
            this.backNodeTreeViewSymbology.DragDrop += new System.Windows.Forms.DragEventHandler(this.backNodeTreeViewSymbology_DragDrop);
            this.backNodeTreeViewSymbology.DragEnter += new System.Windows.Forms.DragEventHandler(this.backNodeTreeViewSymbology_DragEnter);
            this.backNodeTreeViewSymbology.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.backNodeTreeViewSymbology_GiveFeedback);
            // 
            // SymbologyTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SymbologyTreeView";
            this.Size = new System.Drawing.Size(256, 388);
            this.contextMenuStripTreeView.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private LANNOLOR.Welrilio.Symbology.UserControls.BackNodeTreeView backNodeTreeViewSymbology;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTreeView;
        private System.Windows.Forms.ToolStripMenuItem removeLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomToLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveLayerToTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportLayerToGoogleEearthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportLayerToShapeFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveLayerToBottomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setUnSelectableToolStripMenuItem;
        private System.Windows.Forms.Button btnAddLayer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripMenuItem panToLayerToolStripMenuItem;
    }
}
