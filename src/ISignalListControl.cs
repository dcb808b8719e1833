using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Interface for a signal list control.
	/// </summary>
   public interface ISignalListControl
    {
		/// <summary>
		/// Changes the focus on the top level data grid.
		/// </summary>
		void ChangeFocusOnDataGrid();

		/// <summary>
		/// Moves the signal list by number of lines shown in the signal list table.
		/// </summary>
		/// <param name="moveUp">True if moving up, false otherwise</param>
		void NextPageSignalList (bool moveUp);

		/// <summary>
		/// Scrolls the signal list.
		/// </summary>
		/// <param name="goLeft"><c>True</c> to scroll left, <c>false</c> to scroll right</param>
		void ScrollSignalList(bool goLeft);
    }
}
