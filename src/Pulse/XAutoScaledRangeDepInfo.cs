using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.Pulse
{
	/// <summary>
	/// XAutoScaledRangeDepInfo dependency class for updating the XAutoScaledRange double parameter array
	/// </summary>
	internal class XAutoScaledRangeDepInfo : ParameterArrayDepInfo
	{
		/// <summary>
		/// Held here with no use in the members shown.
		/// </summary>
		private PulseSelector _selector;
        private IDataDictionary DataDictionary
        {
            get { return _data; }
        }
    }
}
