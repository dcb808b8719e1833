using System;

namespace BriroDor.Measurements.Interfaces
{
	/// <summary>
	/// Summary view toggling.
	/// </summary>
	public interface ISummaryViewToggle
	{
		/// <summary>
		/// Matches the EventHandler signature, so a button Click event can call it directly.
		/// </summary>
		void OnSummaryViewSettingsButtonClicked(object sender, EventArgs args);
	}
}
