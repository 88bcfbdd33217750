using System;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;

namespace LANNOLOR.Welrilio.Symbology.Interface
{
    /// <summary>
    /// The flags for setting symbology settings onto the ui.
    /// </summary>
    [Flags]
    public enum ControlFlag
    {
        /// <summary>Symbology type</summary>
        Symbology = 0x1,

        /// <summary>Label type</summary>
        Label = 0x2,

        /// <summary>Legend type</summary>
        Legend = 0x4,

        /// <summary>Custom label type</summary>
        CustomerLabel = 0x8
    }

    /// <summary>
    /// Disable the following control elements in symbology settings. Used to restrict on flags
    /// </summary>
    [Flags]
    public enum DisableControlElement
    {
        // Allow all control elements
        None = 0,

        /// <summary>Disable color control </summary>
        ColorControl = 0x1,

        /// <summary>Disable size control</summary>
        SizeControl = 0x2,
    }

    /// <summary>
    /// Used for write and read symbology settings into pfs
    /// </summary>
    public interface IPfsNode
    {
        /// <summary>
        /// Write the info into pfs.
        /// </summary>
        /// <param name="pfsHandle">The pfs file handle.</param>
        void Write(IntPtr pfsHandle);

        /// <summary>
        /// Read the info from the pfs file.
        /// </summary>
        /// <param name="pfsHandle">The pfs file handle.</param>
        void Read(IntPtr pfsHandle);
    }

    /// <summary>
    /// The uniform interface for add/remove symbology settings/select any symbology category
    /// </summary>
    public interface ISymbologyUIControl
    {
        /// <summary>
        /// Sets the symbology backNode info to the ui.
        /// </summary>
        /// <param name="backNode">The symbology backNode.</param>
        /// <param name="flag">The symbology type flag.</param>
        void SetSymbologyBackNodeToUI(ISymbologyBackNode backNode, ControlFlag flag);

        /// <summary>
        /// Update the symbology backNode info by user modified(the info in backNode). 
        /// </summary>
        /// <param name="flag">The symbology type flag.</param>
        void UpdateSymbologyBackNode(ControlFlag flag);

        /// <summary>
        /// Resets this instance.
        /// </summary>
        void Reset();

        /// <summary>
        /// Sets the geo style info to UI.
        /// </summary>
        /// <param name="geoStyle">The geo style.</param>
        void SetGeoStyleToUI(IProjectData geoStyle);

        /// <summary>
        /// Get the geo style info from the speical ui control.
        /// </summary>
        /// <returns>The geo style info.</returns>
        IProjectData GetGeoStyleFromUI();

        /// <summary>
        /// Disables the control without the specify control element in ui control.
        /// </summary>
        /// <param name="control">The control.</param>
        void DisableControl(DisableControlElement control);
    }
}
