using System.Collections.Generic;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.Symbology.Interface.Services
{
    /// <summary>
    /// Read/write access to the symbology data for other modules.
    /// </summary>
    public interface ISymbologyDataAccessor
    {
        /// <summary>
        /// Gets all the back node data, by map layer name.
        /// </summary>
        Dictionary<string, IProjectData> GetAllBackNodeData();

        /// <summary>
        /// Gets the layers in their order, each with its sub-layers.
        /// </summary>
        List<KeyValuePair<string, List<string>>> GetLayerOrder();

        /// <summary>
        /// Gets one layer's data.
        /// </summary>
        /// <param name="backNodeId">The map layer name.</param>
        IProjectData GetBackNodeData(string backNodeId);

        /// <summary>
        /// Replaces one layer's data.
        /// </summary>
        /// <param name="backNodeId">The map layer name.</param>
        /// <param name="uiData">The new data.</param>
        /// <param name="updateAll">Not used.</param>
        void UpdateBackNode(string backNodeId, IProjectData uiData, bool updateAll = false);

        /// <summary>
        /// Changes the children of a list layer.
        /// </summary>
        void UpdataListBackNode(string backNodeId, int index, ListNodeChangedAction action, object[] extInfo);

        /// <summary>
        /// Adds a shapefile layer at the end of the layers.
        /// </summary>
        /// <param name="shapeFilePath">The shapefile.</param>
        /// <param name="useProjFile">Whether the projection comes from the .prj file.</param>
        /// <param name="projString">The projection when the .prj file is not used.</param>
        void AddShapeFileLayer(string shapeFilePath, bool useProjFile, string projString);
    }
}
