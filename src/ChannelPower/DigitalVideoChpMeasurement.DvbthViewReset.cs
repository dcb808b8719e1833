/*
 * Returns the DVBTH view settings of the digital video channel power measurement to their
 * defaults. A single private method works through three groups of thirteen parameters, one group
 * each for SpecView, ShouView and MaskView. For every parameter it overwrites Value with that
 * parameter's own DefaultValue. All state lives in the base class DataDictionary, looked up by
 * string key and typed interface, so this part of the class keeps no fields of its own. The reset
 * only writes values and returns nothing.
 */
using BriroDor.Dsp;
using Keysight.SA.Data;
using System.Runtime.CompilerServices;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// Defines control to measure the power on a digital channel
	/// </summary>
	public partial class DigitalVideoChpMeasurement : ChpMeasurement
	{
		/// <summary>
		/// Each line fetches the same key twice from the base DataDictionary, once to read
		/// DefaultValue and once to assign Value. The two key strings and the generic interface on
		/// a line must therefore always match: a mismatch would copy one setting's default onto
		/// another, or request a parameter under a different interface type. Keys are formed as a
		/// setting name followed by a ForSpecView, ForShouView or ForMaskView suffix.
		/// </summary>
		private void ResetSpecialMeasurementParameterForDVBTH()
		{
			// SpecView group, in a fixed order: Span, DetectorState and Detector, TraceType and
			// SweepPoints. Then ResBW and VideoBW, each followed by its State flag, then IntegBW,
			// and last the RRC filter switch, bandwidth and alpha.
			base.DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = base.DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = base.DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").DefaultValue;
			// SweepPoints is the only IIntParameter in each group and RRCFilterAlpha the only
			// IDoubleParameter. Of the other eleven, five are frequency, four boolean and two enum
			// parameters, and each line's SafeGet type argument matches its parameter.
			base.DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = base.DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").DefaultValue;
			base.DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = base.DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").DefaultValue;
			// The ShouView group repeats the SpecView sequence line for line, with only the suffix
			// changed. Keeping all three groups in the same order makes a missing or mistyped key
			// stand out when the blocks are compared.
			base.DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = base.DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = base.DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = base.DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").DefaultValue;
			base.DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = base.DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").DefaultValue;
			// The MaskView group is the last of the three. After it, each of the 39 keys named in
			// this method holds its default, while any DataDictionary entry not named here keeps
			// its current value.
			base.DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = base.DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = base.DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = base.DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = base.DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").DefaultValue;
			base.DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = base.DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").DefaultValue;
			// Like every other line, this copies the default straight across, with no range check
			// or conversion done in this method.
			base.DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = base.DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").DefaultValue;
		}

	}
}
