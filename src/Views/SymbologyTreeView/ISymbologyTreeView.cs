using System.Collections.Generic;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;

namespace LANNOLOR.Welrilio.Symbology.Views.SymbologyTreeView
{
    /// <summary>
    /// The interface for the SymbologyTreeView
    /// </summary>
    public interface ISymbologyTreeView
    {
        /// <summary>
        /// Sets the root node.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        void SetRootNode(IBackNode rootNode);

        /// <summary>
        /// Build the Symbology treeview
        /// </summary>
        void BuildTreeview();

        /// <summary>
        /// Update treeview node, only update the backnode that modified
        /// </summary>
        /// <param name="changedBackNode">The backnode that modified.</param>
        void UpdateTreeNode(ISymbologyBackNode changedBackNode);

        /// <summary>
        /// Updates the tree node with the SubNode modified
        /// </summary>
        /// <param name="changedSubNode">The changed sub node.</param>
        /// <param name="type">The changed action type.</param>
        /// <param name="actionIndex">The index of the changed backNode.</param>
        /// <param name="otherInfo">If a new symbology backNode added, the otherInfo will be relative info.</param>
        void UpdateTreeNodeSubNodeWhenAction(List<IBackNode> changedSubNode, ListNodeChangedAction type,
            int actionIndex, object[] otherInfo = null);

        /// <summary>
        /// Selects the tree node by node id.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <returns>The symbology backnode associated by specify node id.</returns>
        ISymbologyBackNode SelectTreeNodeByNodeId(string nodeId);
    }
}
