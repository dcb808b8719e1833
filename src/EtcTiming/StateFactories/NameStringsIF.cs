/*
 * Holds the dictionary keys for the IF path settings. SetupMac reads six of these strings as
 * literals (filter type, flatness, gain, hardware gain, info bandwidth and pre-ADC bandwidth), so
 * a renamed key must also change there. FreqRpg and IFGainAuto lack the TIM_ prefix.
 */
using BriroDor.Vsa;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.EtcTiming.StateFactories
{
	public class NameStringsIF
	{
		public const string FreqRpg = "FreqRpg";
		public const string IFFilterShape = "TIM_IFFilterType";
		public const string IFFlatnessOnOff = "TIM_IFFlatnessOnOff";
		public const string IFGain = "TIM_IFGain";
		public const string IFGainAuto = "IFGainAuto";
		public const string IFGainHW = "TIM_IFGainHW";
		public const string InfoBw = "TIM_InfoBw";
		public const string PreAdcFilterBw = "TIM_PreAdcFilterBw";
		public const string PreAdcFilterBwOnOff = "TIM_PreAdcFilterBwOnOff";
	}
}
