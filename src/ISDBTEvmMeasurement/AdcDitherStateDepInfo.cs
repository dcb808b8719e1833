/*
 * Registers the AdcDitherState boolean as a dependency node. It hands the base class the
 * SetupInfoBw bandwidth, the IFGain state, the input port and three dependency types: IF
 * bandwidth, IF gain and signal input port.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
	public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
	{
		public AdcDitherStateDepInfo(IDataDictionary data):
			base(
				data.SafeGet<IBooleanParameter>("AdcDitherState"),
				data,
				false, null,
				data.SafeGet<IFrequencyParameter>("SetupInfoBw"),
				data.SafeGet<IBooleanParameter>("IFGain"),
				IoUtils.InputPort,
				new Type[] {
					typeof(IfBwDepInfo),
					typeof(IfGainStateDepInfo),
					typeof(SignalInputPortDepInfo)})
		{
		}
	}
}
