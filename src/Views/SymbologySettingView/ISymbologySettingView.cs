using LANNOLOR.Welrilio.Symbology.Interface.Interface;

namespace LANNOLOR.Welrilio.Symbology.Views.SymbologySettingView
{
	/// <summary>
	/// Interface for SymbologySettingView.
	/// </summary>
	public interface ISymbologySettingView
	{
        /// <summary>
        /// Get the tree node id.
        /// </summary>
        /// <returns>Id of the backNode</returns>
        string GetBackNodeId();

        /// <summary>
        /// Sets the back node.
        /// </summary>
        /// <param name="backNode">The back node.</param>
        void SetBackNode(ISymbologyBackNode backNode);

		/// <summary>
		/// Sets the modify flag.
		/// </summary>
		/// <param name="bModified"><c>true</c> if modified; otherwise, <c>false</c>.</param>
		void SetModifyFlag(bool bModified = true);
	}
}
