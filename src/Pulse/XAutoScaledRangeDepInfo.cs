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

		public XAutoScaledRangeDepInfo(PulseSelector selector, IDataDictionary data, params System.Type[] superiors)
			: base(data, "XAutoScaledRange", superiors)
		{
			_selector = selector;
		}

        private IDataDictionary DataDictionary
        {
            get { return _data; }
        }
    }
}
