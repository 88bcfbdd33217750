using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.Properties;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Utility;

namespace LANNOLOR.Welrilio.Symbology.UserControls
{
    /// <summary>
    /// This is a tree item class to show a tree of back node objects.
    /// </summary>
    public class BackNodeTreeView : TreeView
    {
        /// <summary>
        /// 515 is the Win32 code for a left-button double-click. WndProc swallows it when it lands
        /// on a checkbox, so a double-click there never reaches the native tree.
        /// </summary>
        private const int WM_LBUTTONDBLCLK = 515;

        // The root backnode must be assigned by clients.
        private ISymbologyBackNode _rootNode;

        // Internal flag to help to handle the SelectNode event.
        private bool _isInternal;

        /// <summary>
        /// Set while visibility is copied from back nodes into checkboxes, so OnAfterCheck ignores
        /// those changes.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Set while a node is removed and reinserted to move it. The selection changes that this
        /// causes then neither mark a layer touched nor raise TreeNodeSelectionChanged.
        /// </summary>
        private bool _isNodeUpdating;

        /// <summary>
        /// Raised only when a node carrying a symbology back node is selected, and never while a
        /// node is being moved.
        /// </summary>
        public event EventHandler<TreeViewEventArgs> TreeNodeSelectionChanged;

        private readonly ImageList _imageList = new ImageList();

        /// <summary>
        /// Constructor.
        /// </summary>
        public BackNodeTreeView()
        {
            // WinForm requires it.
            InitializeComponent();

            // To have a tree node bigger
            Font = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            //Setting the hide selection to false so that it does not lose focus after an item has been selected
            HideSelection = false;

            // Allow designated painting in OnDrawnode method override
            DrawMode = TreeViewDrawMode.OwnerDrawText;

            // resource image must be in right order
            _imageList.Images.Add(Resources.todo_sig);
            // The order fixes the status indexes: 0 marks a valid layer not yet selected, 1 a
            // valid layer already selected and 2 an invalid layer. Setup keeps only these first
            // three images.
            _imageList.Images.Add(Resources.OKSign);
            _imageList.Images.Add(SystemIcons.Warning);

            ImageList = _imageList;
            ImageList.ImageSize = new Size(16, 16);
            // The samples from CreateStyleSample are also made 16 by 16, so every node image has
            // one size.
            ImageList.ColorDepth = ColorDepth.Depth32Bit;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">The container.</param>
        public BackNodeTreeView(IContainer container) : this()
        {
            // Adding the control to the container lets the container dispose it.
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Sets the tree nodes based on a back node hierarchy structure root node..
        /// </summary>
        /// <param name="rootNode">The tree's root node.</param>
        public void SetRootNode(ISymbologyBackNode rootNode)
        {
            // Only the reference is stored; the tree changes when Setup is called.
            _rootNode = rootNode;
        }

        /// <summary>
        /// Gets the root backnode object.
        /// </summary>
        public IBackNode RootNode
        {
            get
            {
                return _rootNode;
            }
        }

        /// <summary>
        /// Builds the tree nodes based on back node object descendents.
        /// </summary>
        /// <param name="backNodeFrom">Back node where to start to build a tree from.</param>
        /// <param name="nodes">Tree nodes.</param>
        public void BuildTreeNodes(ISymbologyBackNode backNodeFrom, TreeNodeCollection nodes)
        {
            // A sub-node that is not a symbology back node is skipped together with its whole
            // subtree.
            for (int j = 0; j < backNodeFrom.GetSubNodeCount(); ++j)
            {
                var curBackNode = backNodeFrom.GetSubNode(j) as ISymbologyBackNode;

                //Only Symbology Backnodes should be added
                if (curBackNode == null) 
                    continue;

                var curNode = CreateTreeNodeFromBackNode(curBackNode);
                nodes.Add(curNode);
                // The back node's own children are added after any category sub-items that
                // UpdateNode has already appended.
                BuildTreeNodes(curBackNode, curNode.Nodes);
            }
        }

        /// <summary>
        /// Builds a tree node from the specified back node.
        /// </summary>
        public TreeNode CreateTreeNodeFromBackNode(ISymbologyBackNode backNode)
        {
            if(backNode == null)
                throw new ArgumentNullException("backNode");

            // Tag must be set before UpdateNode, which reads it and does nothing without it.
            var tmpNode = new TreeNode(backNode.TreeNodeTitle) { Tag = backNode };

            UpdateNode(tmpNode);

            // System layers and view layers are shown in bold.
            if (SymbologyHelper.IsSystemLayer(backNode.BackNodeProjectData as IProjectSymbologyData) || backNode.LayerCatogary == LayerCatogary.View)
            {
                tmpNode.NodeFont = new Font(Font, FontStyle.Bold);
            }
            else
            {
                tmpNode.NodeFont = new Font(Font, FontStyle.Regular);
            }

            return tmpNode;
        }

        /// <summary>
        /// Build the tree.
        /// </summary>
        public void Setup()
        {
            // remove extra images
            if (_imageList.Images.Count > 3)
            {
                // Keyed bitmaps and samples are removed, but the three fixed status images at the
                // front are kept.
                for (int i = _imageList.Images.Count - 1; i >= 3; i--)
                {
                    _imageList.Images.RemoveAt(i);
                }
            }

            if (_rootNode != null)
            {
                AddRemoveTreeNodeIfNecessary(_rootNode, Nodes);
                // Kept nodes get their icons and category sub-items back, as their images were
                // removed above.
                UpdateNodeRecursive(Nodes);
            }
            else
            {
                // With no root, the tree is emptied.
                for (int i = Nodes.Count - 1; i >= 0; i--)
                {
                    Nodes.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// This brings the existing tree in line with the back nodes and keeps tree nodes whose
        /// back node, compared by reference, is still a sub-node. It walks backwards so that
        /// removing an entry does not shift the ones still to be checked. Untagged nodes, such as
        /// category samples, always fail the test and are removed.
        /// </summary>
        private void AddRemoveTreeNodeIfNecessary(ISymbologyBackNode backNode, TreeNodeCollection nodes)
        {
            // remove sub-nodes that is not needed anymore
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                TreeNode treeNode = nodes[i];
                var curBackNode = treeNode.Tag as ISymbologyBackNode;

                // check to see if the data on the tree's node still needed 
                bool bNodeNeeded = false;
                for (int j = 0; j < backNode.GetSubNodeCount(); ++j)
                {
                    if (curBackNode != null && curBackNode == backNode.GetSubNode(j))
                    {
                        bNodeNeeded = true;
                        break;
                    }
                }

                // the tree node is not needed anymore, remove it
                if (!bNodeNeeded)
                {
                    nodes.Remove(treeNode);
                }
            }

            // add sub-nodes
            for (int i = 0; i < backNode.GetSubNodeCount(); ++i)
            {
                var childBackNode = backNode.GetSubNode(i) as ISymbologyBackNode;

                //Only Symbology Backnodes should be added
                if (childBackNode == null) 
                    continue;

                // Matching is by reference, so a back node that is still present keeps its tree
                // node, along with that node's expansion and check state.
                TreeNode node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag == childBackNode);
                if (node == null)
                {
                    var tmpNode = CreateTreeNodeFromBackNode(childBackNode);
                    // The new node goes at the back node's index. A back node found here also gets
                    // its whole subtree built, because none of it exists yet.
                    nodes.Insert(i, tmpNode);

                    //Make sure that the nodes of the backnode is also added
                    BuildTreeNodes(childBackNode, tmpNode.Nodes);
                }
                else
                {
                    // This pass only adds and removes nodes. The title and icon of a node that is
                    // kept are not refreshed.
                    AddRemoveTreeNodeIfNecessary(childBackNode, node.Nodes);
                }
            }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (_isUpdating)
            {
                return;
            }

            // A check set from code arrives with TreeViewAction.Unknown. Only checks made by mouse
            // or keyboard reach the AfterCheck event.
            if (e.Action != TreeViewAction.Unknown)
            {
                base.OnAfterCheck(e);
            }
        }

        public void UpdateNodeVisibilityRecursive(IBackNode symbologyBackNode)
        {
            try
            {
                _isUpdating = true;

                var backNode = symbologyBackNode as ISymbologyBackNode;

                if (backNode != null && backNode != _rootNode)
                {
                    // Backnodes have a direct reference to the parent node.
                    //So use this instead of searching through all the treenodes

                    TreeNodeCollection nodeCollection = Nodes;

                    // The search starts under the parent's tree node when one is found. Otherwise
                    // it searches the whole tree, including all depths.
                    if (backNode.ParentNode != null && backNode.ParentNode != _rootNode)
                    {
                        // a top-level child node
                        var searchNode = _FindTreeNodeByData(nodeCollection, backNode.ParentNode);
                        if (searchNode != null)
                        {
                            nodeCollection = searchNode.Nodes;
                        }
                    }

                    var node = _FindTreeNodeByData(nodeCollection, backNode);
                    if (node != null)
                    {
                        if (node.Checked != backNode.IsVisible)
                        {
                            node.Checked = backNode.IsVisible;
                        }

                        // Only list nodes pass their visibility down to their children.
                        if (backNode is IListBackNode)
                        {
                            for (var i = 0; i < backNode.GetSubNodeCount(); ++i)
                            {
                                UpdateNodeVisibilityRecursive(backNode.GetSubNode(i));
                            }
                        }
                    }
                }
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// Update a node with its checked status and bitmap.
        /// </summary>
        public void UpdateNode(TreeNode node)
        {
            var backNode = node.Tag as ISymbologyBackNode;

            if (backNode == null)
                return;

            // Each value is assigned only when it differs, so an unchanged node is not touched.
            if (node.Text != backNode.TreeNodeTitle)
                node.Text = backNode.TreeNodeTitle;

            if (node.Checked != backNode.IsVisible)
                node.Checked = backNode.IsVisible;

            _RefreshTreeNodeIcon(node);

            // The category sub-items are rebuilt from scratch. Their sample images are dropped
            // first, so the image list does not grow with every refresh. Clear removes every child
            // of this node, not only earlier samples.
            if (backNode is SymbologyFeatureNode)
            {
                // remove the sub-images from the image list.
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (_imageList.Images.ContainsKey(childNode.ImageKey))
                        _imageList.Images.RemoveByKey(childNode.ImageKey);
                }

                node.Nodes.Clear();
                _AppendGraduatedSymbologyNode(node);
            }
        }

        private void _RefreshTreeNodeIcon(TreeNode node)
        {
            var backNode = node.Tag as ISymbologyBackNode;
            if (backNode == null)
                return;

            // display a bitmap if there is a symbol.
            var nodeImage = backNode.GetBitmap();
            if (nodeImage != null)
            {
                // The key is the bitmap's hash code, so a bitmap with the same hash code shares
                // one image-list entry instead of being added again.
                string imageKey = nodeImage.GetHashCode().ToString(CultureInfo.InvariantCulture);
                if (!_imageList.Images.ContainsKey(imageKey))
                {
                    _imageList.Images.Add(imageKey, nodeImage);
                }
                node.ImageKey = imageKey;
                node.SelectedImageKey = imageKey;
            }
            else
            {
                // A status icon is used only when the back node provides no bitmap.
                if (backNode.IsValid)
                {
                    // This node is valid, but has not been touched, use the TODO_Sign
                    if (!backNode.Touched)
                    {
                        if (node.ImageIndex != 0)
                        {
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                        }
                    }
                        // This node is valid, that's fine
                    else
                    {
                        if (node.ImageIndex != 1)
                        {
                            node.ImageIndex = 1;
                            node.SelectedImageIndex = 1;
                        }
                    }
                }
                    // the node is invalid and needs the users attention, use the warning
                else
                {
                    if (node.ImageIndex != 2)
                    {
                        node.ImageIndex = 2;
                        node.SelectedImageIndex = 2;
                    }
                }
            }
        }

        private void UpdateNodeRecursive(TreeNodeCollection nodes)
        {
            foreach (TreeNode childNode in nodes)
            {
                UpdateNode(childNode);
                UpdateNodeRecursive(childNode.Nodes);
            }
        }

        private void _AppendGraduatedSymbologyNode(TreeNode parentNode)
        {
            var parentBackNode = parentNode.Tag as ISymbologyBackNode;
            if(parentBackNode == null)
                return;

            // append sub-tree items for Categorized settings
            var optionScope = parentBackNode.BackNodeProjectData as ISymbologyBasicOptionScope;

            if (optionScope == null)
                return;

            switch(optionScope.SymbologyType)
            {
                // A simple symbology has no categories to list.
                case SymbologyOption.Simple:
                    break;
                case SymbologyOption.Unique:
                case SymbologyOption.Graduated:
                case SymbologyOption.Advanced:
                    var categorySettings = parentBackNode.BackNodeProjectData as ISymbologyCategorySettings;
                    if(categorySettings != null)
                    {
                        foreach(ISymbologyCategorySetting setting in categorySettings.SpecifiedSymbols)
                        {
                            // Only settings of the currently chosen symbology type are shown.
                            // Settings kept for other types stay hidden.
                            if (setting.SymbolType != optionScope.SymbologyType)
                                continue;

                            // Category nodes carry no Tag. OnDrawNode hides their checkbox, and
                            // selecting one raises no TreeNodeSelectionChanged.
                            var childNode = parentNode.Nodes.Add(setting.Description);
                            var settingImage = SymbologyUtility.CreateStyleSample(setting.SymbolFeature, 16, 16);
                            string imageKey = settingImage.GetHashCode().ToString(CultureInfo.InvariantCulture);
                            if (!_imageList.Images.ContainsKey(imageKey))
                            {
                                _imageList.Images.Add(imageKey, settingImage);
                            }
                            childNode.ImageKey = imageKey;
                            childNode.SelectedImageKey = imageKey;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Select the first node.
        /// </summary>
        private void _SelectFirstNode()
        {
            if (Nodes.Count > 0)
            {
                SelectedNode = Nodes[0];
            }
        }

        /// <summary>
        /// Refresh current-selected node.
        /// </summary>
        public void RefreshCurrentNode()
        {
            bool bOrgInternalValue = _isInternal;

            var selectedNode = SelectedNode;
            // With no current selection, the first top-level node is selected instead.
            if (selectedNode != null)
            {
                // Clearing the selection first makes the reassignment raise AfterSelect again,
                // even though the node does not change, so listeners reload the current layer.
                SelectedNode = null;
                SelectedNode = selectedNode;
            }
            else
            {
                _SelectFirstNode();
            }

            // Whatever the reselection did to the flag, its earlier value is put back.
            _isInternal = bOrgInternalValue;
        }

        /// <summary>
        /// Gets or sets a currently-selected back node.
        /// </summary>
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IBackNode SelectedBackNode
        {
            get
            {
                // This is null both when nothing is selected and when the selection is a category
                // node without a back node.
                return SelectedNode == null ? null : (SelectedNode.Tag as IBackNode);
            }
            set
            {
                SelectNodeRecursively(value, Nodes);
            }
        }

        /// <summary>
        /// This is a depth-first search on NodeSectionName with ordinal, case-sensitive comparison;
        /// the first match in pre-order wins. It returns null when the start node is null or
        /// nothing matches.
        /// </summary>
        private ISymbologyBackNode _GetBackNodeById(ISymbologyBackNode backNode, string nodeId)
        {
            ISymbologyBackNode childBackNode = null;

            if (backNode != null)
            {
                for (int i = 0; i < backNode.GetSubNodeCount(); ++i)
                {
                    var curBackNode = backNode.GetSubNode(i) as ISymbologyBackNode;

                    if (curBackNode != null && nodeId == curBackNode.NodeSectionName)
                    {
                        childBackNode = curBackNode;
                        break;
                    }
                    
                    childBackNode = _GetBackNodeById(curBackNode, nodeId);
                    if (childBackNode != null)
                    {
                        break;
                    }
                }
            }

            return childBackNode;
        }

        /// <summary>
        /// Selects a tree's node whose back node is given id.
        /// </summary>
        /// <param name="backNodeId">Back node id.</param>
        public void SelectTreeNode(string backNodeId)
        {
            var selBackNode = _GetBackNodeById(_rootNode, backNodeId);

            if (selBackNode != null)
            {
                SelectedBackNode = selBackNode;
            }
        }

        /// <summary>
        /// Comparison is by reference, and the first node in tree order wins. A null back node
        /// matches the first node whose Tag is not an IBackNode.
        /// </summary>
        private bool SelectNodeRecursively(IBackNode backNode, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                var curBackNode = node.Tag as IBackNode;
                if (curBackNode == backNode)
                {
                    SelectedNode = node;
                    return true;
                }

                if (SelectNodeRecursively(backNode, node.Nodes))
                    return true;
            }

            return false;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            // The internal flag suppresses the whole event, including the base AfterSelect.
            if (_isInternal)
            {
                return;
            }

            base.OnAfterSelect(e);

            var backNode = e.Node.Tag as ISymbologyBackNode;

            if (backNode == null)
                return;


            if (!_isNodeUpdating)
            {
                // This marks the layer as seen, which decides between the first two status icons
                // on its next refresh.
                backNode.Touched = true;

                if (TreeNodeSelectionChanged != null)
                {
                    TreeNodeSelectionChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Update tree node after its data changed.
        /// </summary>
        /// <param name="backNode">The TreeNode of the specified BackNode will be updated.</param>
        public void UpdateTreeNodeAfterDataChanged(ISymbologyBackNode backNode)
        {
            TreeNode foundNode = _FindTreeNodeByData(Nodes, backNode);
            if (foundNode != null)
            {
                UpdateNode(foundNode);
            }
        }

        private TreeNode _FindTreeNodeByData(TreeNodeCollection treeNodes, IBackNode backNode)
        {
            TreeNode foundNode = null;
            foreach (TreeNode node in treeNodes)
            {
                // Comparison is by reference on Tag, searching in pre-order at every depth; the
                // result is null when nothing matches.
                if (node.Tag == backNode)
                {
                    foundNode = node;
                    break;
                }

                foundNode = _FindTreeNodeByData(node.Nodes, backNode);
                if (foundNode != null)
                {
                    break;
                }
            }

            return foundNode;
        }

        public void UpdateTreeNodeSubNode(ISymbologyBackNode changedSubNode, ListNodeChangedAction type)
        {
            switch (type)
            {
                case ListNodeChangedAction.Add:
                    if (changedSubNode.ParentNode != null)
                    {
                        TreeNode node = _FindTreeNodeByData(Nodes, changedSubNode.ParentNode);

                        if (node != null)
                        {
                            TreeNode subNode = CreateTreeNodeFromBackNode(changedSubNode);
                            subNode.Text = changedSubNode.TreeNodeTitle;
                            // The new node is appended at the end and its parent is expanded so
                            // that it is visible.
                            node.Nodes.Add(subNode);
                            node.Expand();
                        }
                    }
                    break;
                case ListNodeChangedAction.Remove:
                    if (changedSubNode.ParentNode != null)
                    {
                        TreeNode node = _FindTreeNodeByData(Nodes, changedSubNode.ParentNode);
                        if (node != null)
                        {
                            TreeNode subNode = _FindTreeNodeByData(node.Nodes, changedSubNode);
                            if (subNode != null)
                            {
                                node.Nodes.Remove(subNode);
                            }
                        }
                    }
                    break;
                case ListNodeChangedAction.MoveUp:
                    if (changedSubNode.ParentNode != null)
                    {
                        TreeNode node = _FindTreeNodeByData(Nodes, changedSubNode.ParentNode);

                        if (node != null)
                        {
                            TreeNode subNode = _FindTreeNodeByData(node.Nodes, changedSubNode);

                            if (subNode != null)
                            {
                                var index = node.Nodes.IndexOf(subNode);

                                // The first node cannot move up.
                                if (index > 0)
                                {
                                    var isSelected = SelectedNode == subNode;

                                    // Removing a selected node moves the selection. The flag keeps
                                    // that move from counting as a user selection.
                                    _isNodeUpdating = true;
                                    node.Nodes.Remove(subNode);
                                    node.Nodes.Insert(index - 1, subNode);
                                    _isNodeUpdating = false;

                                    // Removal cleared this node's selection, so it is selected
                                    // again at its new place.
                                    if (isSelected)
                                        SelectedNode = subNode;
                                }
                            }
                        }
                    }
                    break;
                case ListNodeChangedAction.MoveDown:
                    if (changedSubNode.ParentNode != null)
                        {
                            TreeNode node = _FindTreeNodeByData(Nodes, changedSubNode.ParentNode);

                            if (node != null)
                            {
                                TreeNode subNode = _FindTreeNodeByData(node.Nodes, changedSubNode);

                                if (subNode != null)
                                {
                                    var index = node.Nodes.IndexOf(subNode);

                                    // The last node cannot move down.
                                    if (index >= 0 && index < (node.Nodes.Count - 1))
                                    {
                                        var isSelected = SelectedNode == subNode;

                                        _isNodeUpdating = true;
                                        node.Nodes.Remove(subNode);
                                        node.Nodes.Insert(index + 1, subNode);
                                        _isNodeUpdating = false;

                                        if (isSelected)
                                            SelectedNode = subNode;
                                    }
                                }
                            }
                        }
                    break;
                case ListNodeChangedAction.Update:
                    if (changedSubNode.ParentNode != null)
                    {
                        TreeNode node = _FindTreeNodeByData(Nodes, changedSubNode.ParentNode);
                        if (node != null)
                        {
                            TreeNode subNode = _FindTreeNodeByData(node.Nodes, changedSubNode);

                            if (subNode != null)
                            {
                                // Only the title is refreshed here, not the icon or checkbox.
                                if (subNode.Text != changedSubNode.TreeNodeTitle)
                                    subNode.Text = changedSubNode.TreeNodeTitle;
                            }
                        }
                    }
                    break;
                case ListNodeChangedAction.Nothing:
                    break;
            }
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Only nodes with a symbology back node get custom colours. The selected node is drawn
            // white-on-dark-blue with a red focus rectangle.
            if ((e.Node != null) && (e.Node.Tag is ISymbologyBackNode))
            {
                // get the node font or tree font
                Font font = e.Node.NodeFont ?? e.Node.TreeView.Font;

                // get the node foreground color or tree foreground color
                Color fontColor = e.Node.ForeColor;
                if (fontColor == Color.Empty)
                    fontColor = e.Node.TreeView.ForeColor;

                // selected node
                if (e.Node == e.Node.TreeView.SelectedNode)
                {
                    fontColor = SystemColors.HighlightText;
                    var focusColor = Color.Red;
                    var brush = Brushes.DarkBlue;

                    e.Graphics.FillRectangle(brush, e.Bounds);

                    // Draw a focus rectangle
                    ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds, fontColor, focusColor);
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, font, e.Bounds, fontColor,
                        TextFormatFlags.VerticalCenter);
                }
                else // un-selected node
                {
                    e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);

                    TextRenderer.DrawText(e.Graphics, e.Node.Text, font, e.Bounds, fontColor,
                        TextFormatFlags.VerticalCenter);
                }
            }
            else
            {
                // Nodes without a symbology back node, such as category samples, have their
                // checkbox hidden, and are drawn by default.
                e.Node.HideCheckBox();
                e.DrawDefault = true;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Suppress WM_LBUTTONDBLCLK when hitting state image
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                // Test where the cursor is
                var info = HitTest(new Point(m.LParam.ToInt32()));
                if (info.Location == TreeViewHitTestLocations.StateImage)
                {
                    // Eat the message
                    m.Result = IntPtr.Zero;
                    return; // Prevent the base class from seeing it
                }
            }

            base.WndProc(ref m);
        }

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

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
