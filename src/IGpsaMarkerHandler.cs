using System.Windows.Forms;

namespace BriroDor.Measurements
{
    /// <summary>
    /// interface for all GPSA Emi measurements (classes) to implement to allow common mkr table builder.
    /// </summary>
    public interface IGpsaMarkerHandler
    {
        /// <summary>
        /// generic common marker table builder
        /// </summary>
        void UpdateMarkerTable();
	}
}
