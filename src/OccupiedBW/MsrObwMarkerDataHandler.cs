/*
 * Reuses ChpMarkerDataHandler's marker handling for occupied bandwidth and overrides only the
 * center frequency and span. These are read from ObwActualCenterFrequency and ObwActualSpan each
 * time the property is accessed.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Utils;

namespace BriroDor.Measurements.OccupiedBW
{
	public class MsrObwMarkerDataHandler : ChpMarkerDataHandler
	{
		public MsrObwMarkerDataHandler(int markerCount, IDataDictionary dic)
			: base(markerCount, dic)
		{

		}

		protected override IDoubleParameter m_centerFrequency
		{
			get { return _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.ObwActualCenterFrequency); }
		}

		protected override IDoubleParameter m_span
		{
			get { return _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.ObwActualSpan); }
		}
	}
}
