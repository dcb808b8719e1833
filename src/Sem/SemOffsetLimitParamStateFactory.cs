/*
 * Builds every per-offset setting of the SEM measurement as platform parameter objects, in one
 * pass run by the constructor. Most settings exist three times: a BTS array and an MS array with
 * one element per offset, plus a two-element list array. That list array carries the SCPI command
 * and is paired through SemUtilities.SetOffsetList with the BTS array in slot 0 and the MS array
 * in slot 1. The isInner flag switches the key prefix, the SCPI path segment inserted by GetScpi,
 * which sweep-point element each offset reads, and which outer-only or inner-only parameters are
 * made. Spans, bandwidth sets and LO sweep ability come from the platform hashtable. Build order
 * matters because step providers are reassigned partway through and the sweep-time providers take
 * parameter elements made earlier.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms;
using BriroDor.Instrument.Shared;
using static BriroDor.MAC.Sem;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using FilterType = BriroDor.MAC.Sem.FilterType;

namespace BriroDor.Measurements.Sem
{
    using FilterType = BriroDor.MAC.Sem.FilterType;
	/// <summary>
	/// Registers the per-offset limit and sweep parameters of the SEM measurement.
	/// </summary>
	[DesignerCategory( "" )]
	public class SemOffsetLimitParamStateFactory : StateFactoryBase
	{
		#region Private Member Variables

		// OFFSET
		private IEnumParameter m_offsetSelection;
		/// <summary>
		/// Most settings follow the same pattern: a BTS array and an MS array, each with one
		/// element per offset and saved with SequenceType, plus a two-element list array named
		/// ...ListArray that holds the SCPI command and is never saved itself.
		/// </summary>
		private IBooleanParameterArray m_offsetStateArrayBTS;
		private IBooleanParameterArray m_offsetStateArrayMS;
		/// <summary>
		/// A two-element list array: slot 0 is passed to SemUtilities.SetOffsetList with the BTS
		/// array and slot 1 with the MS array. Its SaveRecallType is None, so the per-kind arrays
		/// are the ones saved.
		/// </summary>
		private IListParameterArray m_offsetStateListArray;
		private IFrequencyParameterArray m_offsetStartFrequencyArrayBTS;
		private IFrequencyParameterArray m_offsetStartFrequencyArrayMS;
		private IListParameterArray m_offsetStartFrequencyListArray;
		private IFrequencyParameterArray m_offsetStopFrequencyArrayBTS;
		private IFrequencyParameterArray m_offsetStopFrequencyArrayMS;
		private IListParameterArray m_offsetStopFrequencyListArray;
		/// <summary>
		/// Created only for the outer offsets. When isInner is true, these three fields stay null.
		/// </summary>
		private IRelativeAmplitudeParameterArray m_offsetRelativeAttenuationArrayBTS;
		private IRelativeAmplitudeParameterArray m_offsetRelativeAttenuationArrayMS;
		private IListParameterArray m_offsetRelativeAttenuationListArray;
		private IEnumParameterArray m_offsetSideArrayBTS;
		private IEnumParameterArray m_offsetSideArrayMS;
		private IListParameterArray m_offsetSideListArray;
		/// <summary>
		/// Protected, unlike the neighbouring fields, so derived classes can reach the sweep time
		/// arrays. Each element gets its own entry quantizer and step and RPG providers, built from
		/// that offset's sweep points, start and stop frequency, meas BW and RBW elements.
		/// </summary>
		protected ITimeParameterArray m_offsetSweepTimeArrayBTS;
		protected ITimeParameterArray m_offsetSweepTimeArrayMS;
		private IListParameterArray m_offsetSweepTimeListArray;
		/// <summary>
		/// These limit arrays reuse the sweep time arrays' provider objects element by element.
		/// They have a higher minimum, no default value and no SCPI command, and they are not
		/// saved.
		/// </summary>
		private ITimeParameterArray m_offsetSweepTimeLimitArrayBTS;
		private ITimeParameterArray m_offsetSweepTimeLimitArrayMS;
		/// <summary>
		/// FFT time limits share one SixPPD step provider and one SixPPD RPG provider across all
		/// elements of both kinds. They are not saved and have no SCPI command.
		/// </summary>
		private ITimeParameterArray m_offsetFftTimeLimitArrayBTS;
		private ITimeParameterArray m_offsetFftTimeLimitArrayMS;
		/// <summary>
		/// Only the key, size and save type are set on these two arrays. No default, range or
		/// providers are assigned here.
		/// </summary>
		private ITimeParameterArray m_offsetEstimatedFftTimeArrayBTS;
		private ITimeParameterArray m_offsetEstimatedFftTimeArrayMS;
		private IBooleanParameterArray m_offsetSweepTimeAutoArrayBTS;
		private IBooleanParameterArray m_offsetSweepTimeAutoArrayMS;
		private IListParameterArray m_offsetSweepTimeAutoListArray;
		private IFrequencyParameterArray m_offsetResolutionBWArrayBTS;
		private IFrequencyParameterArray m_offsetResolutionBWArrayMS;
		private IListParameterArray m_offsetResolutionBWListArray;
		private IBooleanParameterArray m_offsetResolutionBWAutoArrayBTS;
		private IBooleanParameterArray m_offsetResolutionBWAutoArrayMS;
		private IListParameterArray m_offsetResolutionBWAutoListArray;
		private IIntParameterArray m_offsetMeasBWArrayBTS;
		private IIntParameterArray m_offsetMeasBWArrayMS;
		private IListParameterArray m_offsetMeasBWListArray;
		private IFrequencyParameterArray m_offsetVideoBWArrayBTS;
		private IFrequencyParameterArray m_offsetVideoBWArrayMS;
		private IListParameterArray m_offsetVideoBWListArray;
		private IBooleanParameterArray m_offsetVideoBWAutoArrayBTS;
		private IBooleanParameterArray m_offsetVideoBWAutoArrayMS;
		private IListParameterArray m_offsetVideoBWAutoListArray;
		/// <summary>
		/// Holds a plain double ratio rather than a frequency. It borrows the RBW TwoPPD step
		/// provider for both stepping and RPG.
		/// </summary>
		private IDoubleParameterArray m_offsetVbwRbwRatioArrayBTS;
		private IDoubleParameterArray m_offsetVbwRbwRatioArrayMS;
		private IListParameterArray m_offsetVbwRbwRatioListArray;
		private IBooleanParameterArray m_offsetVbwRbwRatioAutoArrayBTS;
		private IBooleanParameterArray m_offsetVbwRbwRatioAutoArrayMS;
		private IListParameterArray m_offsetVbwRbwRatioAutoListArray;
		/// <summary>
		/// Four LO mode arrays: swept and FFT, each for BTS and MS. All default to Auto, none is
		/// saved, and none has a SCPI command or list array.
		/// </summary>
		private IEnumParameterArray m_offsetLOModeArrayBTS;
		private IEnumParameterArray m_offsetLOModeArrayMS;
		private IEnumParameterArray m_offsetLOModeFftArrayBTS;
		private IEnumParameterArray m_offsetLOModeFftArrayMS;
		private IAmplitudeParameterArray m_offsetLimitAbsStartArrayBTS;
		private IAmplitudeParameterArray m_offsetLimitAbsStartArrayMS;
		private IListParameterArray m_offsetLimitAbsStartListArray;
		private IAmplitudeParameterArray m_offsetLimitAbsStopArrayBTS;
		private IAmplitudeParameterArray m_offsetLimitAbsStopArrayMS;
		private IListParameterArray m_offsetLimitAbsStopListArray;
		private IBooleanParameterArray m_offsetLimitAbsStopAutoArrayBTS;
		private IBooleanParameterArray m_offsetLimitAbsStopAutoArrayMS;
		private IListParameterArray m_offsetLimitAbsStopAutoListArray;
		private IRelativeAmplitudeParameterArray m_offsetLimitRelStartArrayBTS;
		private IRelativeAmplitudeParameterArray m_offsetLimitRelStartArrayMS;
		private IListParameterArray m_offsetLimitRelStartListArray;
		private IRelativeAmplitudeParameterArray m_offsetLimitRelStopArrayBTS;
		private IRelativeAmplitudeParameterArray m_offsetLimitRelStopArrayMS;
		private IListParameterArray m_offsetLimitRelStopListArray;
		private IBooleanParameterArray m_offsetLimitRelStopAutoArrayBTS;
		private IBooleanParameterArray m_offsetLimitRelStopAutoArrayMS;
		private IListParameterArray m_offsetLimitRelStopAutoListArray;
		private IEnumParameterArray m_offsetLimitFailMaskArrayBTS;
		private IEnumParameterArray m_offsetLimitFailMaskArrayMS;
		private IListParameterArray m_offsetLimitFailMaskListArray;
		/// <summary>
		/// A single two-element array rather than a BTS/MS pair. Its enum type depends on isInner,
		/// so it is built through the non-generic EnumParameterArray factory.
		/// </summary>
		private IEnumParameterArray m_offsetFreqDefineArray;
		/// <summary>
		/// Sized one larger than the number of offsets and not saved.
		/// </summary>
		private IBooleanParameterArray m_offsetMeasUncalArrayBTS;
		private IBooleanParameterArray m_offsetMeasUncalArrayMS;
		private IEnumParameterArray m_offsetRbwFilterTypeBTS;
		private IEnumParameterArray m_offsetRbwFilterTypeMS;
		/// <summary>
		/// A single boolean shared by all offsets and both kinds, rather than an array.
		/// </summary>
		private IBooleanParameter m_offsetRbwFilterTypeAutoSenseToGaussian;
		private IEnumParameterArray m_offsetSweepTypeBTS;
		private IEnumParameterArray m_offsetSweepTypeMS;
		private IBooleanParameterArray m_offsetSweepTypeAutoBTS;
		private IBooleanParameterArray m_offsetSweepTypeAutoMS;

		// Beginning offset frequency to show SEM left offset at negative frequency
		private IFrequencyParameter m_startAndStopOffsetFreq;
		// Max Span value
		private IFrequencyParameter m_offsetMaxSpan;

		/// <summary>
		/// Twelve labels, A through L, used to build per-offset display names. It is a plain C#
		/// array, so building with numberOfOffsets above 12 throws IndexOutOfRangeException when an
		/// index of 12 or more is read.
		/// </summary>
		private readonly string[] m_offsetString =
			{
			"Offset A", "Offset B", "Offset C", "Offset D", "Offset E", "Offset F",
			"Offset G", "Offset H", "Offset I", "Offset J", "Offset K", "Offset L"
			};

		// Inner Offset Parameters
		private IBooleanParameterArray _innerCumulateMaskEnable;
		/// <summary>
		/// Both inner cumulate-mask fields are created only when isInner is true. For outer
		/// factories they remain null.
		/// </summary>
		private IFrequencyParameterArray _innerCumulateMaskStopFreq;

		#endregion

		/// <summary>
		/// SemOffsetLimitParamStateFactory constructor. Creates the SEM offset limit parameters.
		/// </summary>
		public SemOffsetLimitParamStateFactory( IDataDictionary dic, IIntParameterArray sweepPointsBts,
		                                        IIntParameterArray sweepPointsMs, int numberOfOffsets, bool isInner = false )
			: base( "SemOffsetLimitParamStateFactory" )
		{
			// InitializeComponent has an empty body, so all parameter creation happens in
			// ConfigureComponents.
			InitializeComponent();
			// Every field is assigned inside this single call, so the parameters exist only once
			// the constructor has returned.
			ConfigureComponents( dic, sweepPointsBts, sweepPointsMs, numberOfOffsets, isInner );
		}

		/// <summary>
		/// Empty; nothing in this class relies on it doing any work.
		/// </summary>
		private void InitializeComponent()
		{

		}

		/// <summary>
		/// Configures SEM Offset Limit Parameters
		/// </summary>
		/// <param name="dic">The dictionary of platform configuration values</param>
		/// <param name="sweepPointsBts">The sweep points of the BTS offsets.</param>
		/// <param name="sweepPointsMs">The sweep points of the MS offsets.</param>
		/// <param name="numberOfOffsets">Number of Offsets.</param>
		/// <param name="isInner">True when the inner offset parameters are created.</param>
		private void ConfigureComponents( IDataDictionary dic, IIntParameterArray sweepPointsBts,
		                                  IIntParameterArray sweepPointsMs, int numberOfOffsets, bool isInner )
		{
			// Outer or Inner preceding key name
			string prefix = "";
			// Sweep Points idx offset for INNER
			int sweepPointsOffset = 1;

			// isInner changes four things: the key prefix, the SCPI segment produced by GetScpi,
			// the sweep-point index, and which extra parameters are built. Outer builds relative
			// attenuation, start/stop offset frequency and max span; inner builds the
			// cumulate-mask parameters.
			if ( isInner )
			{
				// Prepended to every prefixed key below. For example, "OffsetStateBTS" becomes
				// "InnerOffsetStateBTS", so inner and outer factories register distinct names.
				prefix = "Inner";
				// The factory's own Key is also prefixed, keeping an inner factory's key apart
				// from the outer one.
				Key = prefix + Key;
				// Outer offset i reads sweep points element i + 1, while inner offset i reads
				// element i. For example, outer offset A (i = 0) uses sweepPointsBts[1], but inner
				// offset A uses sweepPointsBts[0].
				sweepPointsOffset = 0;
			}

			// OFFSET
			m_offsetSelection = new EnumParameter<OffsetSelectionEnum>( false, null );
			// The selection starts on offset A, the first member added in the loop below.
			m_offsetSelection.DefaultValue = OffsetSelectionEnum.OffsetA;
			m_offsetSelection.DisabledErrorMessage = "";
			m_offsetSelection.FormatProvider = null;
			m_offsetSelection.Key = prefix + "OffsetSelection";
			m_offsetSelection.Value = m_offsetSelection.DefaultValue;
			// Wrap-around is turned on for the selection parameter.
			m_offsetSelection.WrapAround = true;
			// Saved as Model, unlike the per-offset arrays, which use SequenceType.
			m_offsetSelection.SaveRecallType = SaveRecallType.Model;

			// Twelve selection values, indexed by the loop below. numberOfOffsets above 12 throws
			// IndexOutOfRangeException here before the labels array is ever read.
			var enumStates = new[]
				{ OffsetSelectionEnum.OffsetA, OffsetSelectionEnum.OffsetB, OffsetSelectionEnum.OffsetC,
					OffsetSelectionEnum.OffsetD, OffsetSelectionEnum.OffsetE, OffsetSelectionEnum.OffsetF,
					OffsetSelectionEnum.OffsetG, OffsetSelectionEnum.OffsetH, OffsetSelectionEnum.OffsetI,
					OffsetSelectionEnum.OffsetJ, OffsetSelectionEnum.OffsetK, OffsetSelectionEnum.OffsetL };

			// Only the first numberOfOffsets values become members, so the selection offers
			// exactly those letters. With numberOfOffsets of 0, the selection has no members.
			for ( int i = 0; i < numberOfOffsets; i++ )
			{
				// Char arithmetic gives the letter, and concatenating "" turns the char into a
				// string. For example, i = 0 gives "A", i = 3 gives "D" and i = 11 gives "L".
				string stateString = (char)('A' + i) + "";
				// The same one-letter string is passed as two of the member's text arguments.
				m_offsetSelection.Members.Add( new EnumMemberInfo( enumStates[i], stateString, null, stateString, 0, true, true ) );
			}

			// OFFSET STATE
			m_offsetStateArrayBTS = new BooleanParameterArray();
			// Offsets default to enabled for both BTS and MS.
			m_offsetStateArrayBTS.DefaultValue = true;
			m_offsetStateArrayBTS.Key = prefix + "OffsetStateBTS";
			// Size fixes the per-offset element count. Every later loop over numberOfOffsets
			// indexes arrays of this size.
			m_offsetStateArrayBTS.Size = numberOfOffsets;
			m_offsetStateArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetStateArrayMS = new BooleanParameterArray();
			m_offsetStateArrayMS.DefaultValue = true;
			m_offsetStateArrayMS.Key = prefix + "OffsetStateMS";
			m_offsetStateArrayMS.Size = numberOfOffsets;
			m_offsetStateArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetStateListArray = new ListParameterArray();
			m_offsetStateListArray.DefaultValue = null;
			m_offsetStateListArray.Key = prefix + "m_OffsetStateListArray";
			// Always two slots, slot 0 for BTS and slot 1 for MS, whatever the number of offsets.
			m_offsetStateListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				// Each slot gets its own BooleanParameter instance as its element type.
				m_offsetStateListArray[i].ElementType = new BooleanParameter();
			}
			// The list array is not saved; the per-kind arrays carry the persisted state.
			m_offsetStateListArray.SaveRecallType = SaveRecallType.None;
			// GetScpi turns "[:SENSe]:SEMask:OFFSet<2>:LIST:STATe" into
			// "...OFFSet<2>[:OUTer]:LIST:STATe" for outer and "...OFFSet<2>:INNer:LIST:STATe" for
			// inner.
			SetScpiCommand( m_offsetStateListArray, GetScpi( "[:SENSe]:SEMask:OFFSet<2>:LIST:STATe", isInner ) );

			// Slot 0 goes with the BTS array and slot 1 with the MS array. The same pairing is
			// repeated for every setting that has a list array.
			SemUtilities.SetOffsetList( m_offsetStateListArray[0], m_offsetStateArrayBTS );
			SemUtilities.SetOffsetList( m_offsetStateListArray[1], m_offsetStateArrayMS );

			// OFFSET START FREQUENCY
			var platform = dic.SafeGet<Hashtable>( "PlatformDatabase" );
			// The Hashtable indexer returns null for a missing key, and unboxing null to double
			// throws NullReferenceException. A value boxed as another type throws
			// InvalidCastException.
			var maxFreq = (double)platform["SpanMax"];
			m_offsetStartFrequencyArrayBTS = new FrequencyParameterArray();
			// Start and stop frequencies share the same default of 2.515E+6.
			m_offsetStartFrequencyArrayBTS.DefaultValue = 2.515E+6;
			// Start runs from 0 to maxFreq - 100 and stop runs from 100 to maxFreq, leaving 100 Hz
			// of room at each end. For example, a SpanMax of 1e9 allows a start up to 999,999,900
			// and a stop from 100 to 1e9.
			m_offsetStartFrequencyArrayBTS.MaximumValue = maxFreq - 100;
			m_offsetStartFrequencyArrayBTS.MinimumValue = 0;
			m_offsetStartFrequencyArrayBTS.Key = prefix + "OffsetStartFrequencyBTS";
			m_offsetStartFrequencyArrayBTS.Size = numberOfOffsets;
			// Knob steps are 100,000 and RPG steps are 1,000. These two provider objects are
			// shared by the start and stop arrays of both kinds. stepProv is reassigned in the
			// limit section, so the frequency blocks must stay above that point.
			var stepProv = new ConstantStepProvider( 100000 );
			var rpgProv = new ConstantStepProvider( 1000 );
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				// For example, element 0 is labelled "Offset A Start Freq".
				m_offsetStartFrequencyArrayBTS[i].DisplayName = m_offsetString[i] + " Start Freq";
				m_offsetStartFrequencyArrayBTS[i].StepProvider = stepProv;
				m_offsetStartFrequencyArrayBTS[i].RpgProvider = rpgProv;
			}
			m_offsetStartFrequencyArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetStartFrequencyArrayMS = new FrequencyParameterArray();
			m_offsetStartFrequencyArrayMS.DefaultValue = 2.515E+6;
			m_offsetStartFrequencyArrayMS.MaximumValue = maxFreq - 100;
			m_offsetStartFrequencyArrayMS.MinimumValue = 0;
			m_offsetStartFrequencyArrayMS.Key = prefix + "OffsetStartFrequencyMS";
			m_offsetStartFrequencyArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				// The MS elements copy the BTS label, so both kinds show the same text for an
				// offset.
				m_offsetStartFrequencyArrayMS[i].DisplayName = m_offsetStartFrequencyArrayBTS[i].DisplayName;
				m_offsetStartFrequencyArrayMS[i].StepProvider = stepProv;
				m_offsetStartFrequencyArrayMS[i].RpgProvider = rpgProv;
			}
			m_offsetStartFrequencyArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetStartFrequencyListArray = new ListParameterArray();
			m_offsetStartFrequencyListArray.DefaultValue = null;
			m_offsetStartFrequencyListArray.Key = prefix + "OffsetStartFrequencyListArray";
			m_offsetStartFrequencyListArray.Size = 2;
			// A single FrequencyParameter instance serves as the element type for both slots. It
			// repeats the per-kind range of 0 to maxFreq - 100.
			var freq = new FrequencyParameter();
			freq.MaxValue = maxFreq - 100;
			freq.MinValue = 0;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetStartFrequencyListArray[i].ElementType = freq;
			}
			m_offsetStartFrequencyListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand( m_offsetStartFrequencyListArray,
			                GetScpi( "[:SENSe]:SEMask:OFFSet<2>:LIST:FREQuency:STARt", isInner ) );

			// OFFSET STOP FREQUENCY
			m_offsetStopFrequencyArrayBTS = new FrequencyParameterArray();
			m_offsetStopFrequencyArrayBTS.DefaultValue = 2.515E+6;
			m_offsetStopFrequencyArrayBTS.MaximumValue = maxFreq;
			m_offsetStopFrequencyArrayBTS.MinimumValue = 100;
			m_offsetStopFrequencyArrayBTS.Key = prefix + "OffsetStopFrequencyBTS";
			m_offsetStopFrequencyArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				// For example, element 2 is labelled "Offset C Stop Freq".
				m_offsetStopFrequencyArrayBTS[i].DisplayName = m_offsetString[i] + " Stop Freq";
				m_offsetStopFrequencyArrayBTS[i].StepProvider = stepProv;
				m_offsetStopFrequencyArrayBTS[i].RpgProvider = rpgProv;
			}
			m_offsetStopFrequencyArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetStopFrequencyArrayMS = new FrequencyParameterArray();
			m_offsetStopFrequencyArrayMS.DefaultValue = 2.515E+6;
			m_offsetStopFrequencyArrayMS.MaximumValue = maxFreq;
			m_offsetStopFrequencyArrayMS.MinimumValue = 100;
			m_offsetStopFrequencyArrayMS.Key = prefix + "OffsetStopFrequencyMS";
			m_offsetStopFrequencyArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetStopFrequencyArrayMS[i].DisplayName = m_offsetStopFrequencyArrayBTS[i].DisplayName;
				m_offsetStopFrequencyArrayMS[i].StepProvider = stepProv;
				m_offsetStopFrequencyArrayMS[i].RpgProvider = rpgProv;
			}
			m_offsetStopFrequencyArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetStopFrequencyListArray = new ListParameterArray();
			m_offsetStopFrequencyListArray.DefaultValue = null;
			m_offsetStopFrequencyListArray.Key = prefix + "OffsetStopFrequencyListArray";
			m_offsetStopFrequencyListArray.Size = 2;
			// A fresh instance is used so that the stop range of 100 to maxFreq does not change
			// the start list's element type.
			freq = new FrequencyParameter();
			freq.MaxValue = maxFreq;
			freq.MinValue = 100;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetStopFrequencyListArray[i].ElementType = freq;
			}
			m_offsetStopFrequencyListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand( m_offsetStopFrequencyListArray,
			                GetScpi( "[:SENSe]:SEMask:OFFSet<2>:LIST:FREQuency:STOP", isInner ) );

			// OFFSET REL ATTENUATION
			rpgProv = new ConstantStepProvider( 1 );

			// Relative attenuation exists only for outer offsets. Inner factories leave its three
			// fields null and register no RATTenuation command.
			if ( !isInner )
			{
				m_offsetRelativeAttenuationArrayBTS = new RelativeAmplitudeParameterArray();
				m_offsetRelativeAttenuationArrayBTS.DisabledErrorMessage = "";
				m_offsetRelativeAttenuationArrayBTS.DefaultValue = 0.0;
				m_offsetRelativeAttenuationArrayBTS.Key = prefix + "OffsetRelativeAttenuationBTS";
				// The range is -40 to 0 and the default is 0.
				m_offsetRelativeAttenuationArrayBTS.MaximumValue = 0;
				m_offsetRelativeAttenuationArrayBTS.MinimumValue = -40;
				m_offsetRelativeAttenuationArrayBTS.Size = numberOfOffsets;
				for ( var i = 0; i < numberOfOffsets; i++ )
				{
					m_offsetRelativeAttenuationArrayBTS[i].DisplayName = m_offsetString[i] + " Rel Atten";
					// Each element's current value is set to the array default explicitly, not
					// only its default.
					m_offsetRelativeAttenuationArrayBTS[i].Value = m_offsetRelativeAttenuationArrayBTS.DefaultValue;
					// Shows two decimals; for example, -7.5 is displayed as "-7.50 dB".
					m_offsetRelativeAttenuationArrayBTS[i].FormatString = "{0:F2} dB";
					m_offsetRelativeAttenuationArrayBTS[i].StepProvider = rpgProv;
					m_offsetRelativeAttenuationArrayBTS[i].RpgProvider = rpgProv;
				}
				m_offsetRelativeAttenuationArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
				m_offsetRelativeAttenuationArrayMS = new RelativeAmplitudeParameterArray();
				m_offsetRelativeAttenuationArrayMS.DisabledErrorMessage = "";
				m_offsetRelativeAttenuationArrayMS.DefaultValue = 0.0;
				m_offsetRelativeAttenuationArrayMS.Key = prefix + "OffsetRelativeAttenuationMS";
				m_offsetRelativeAttenuationArrayMS.MaximumValue = 0;
				m_offsetRelativeAttenuationArrayMS.MinimumValue = -40;
				m_offsetRelativeAttenuationArrayMS.Size = numberOfOffsets;
				for ( var i = 0; i < numberOfOffsets; i++ )
				{
					m_offsetRelativeAttenuationArrayMS[i].DisplayName = m_offsetRelativeAttenuationArrayBTS[i].DisplayName;
					m_offsetRelativeAttenuationArrayMS[i].Value = m_offsetRelativeAttenuationArrayMS.DefaultValue;
					m_offsetRelativeAttenuationArrayMS[i].FormatString = "{0:F2} dB";
					m_offsetRelativeAttenuationArrayMS[i].StepProvider = rpgProv;
					m_offsetRelativeAttenuationArrayMS[i].RpgProvider = rpgProv;
				}
				m_offsetRelativeAttenuationArrayMS.SaveRecallType = SaveRecallType.SequenceType;
				m_offsetRelativeAttenuationListArray = new ListParameterArray();
				m_offsetRelativeAttenuationListArray.DefaultValue = null;
				m_offsetRelativeAttenuationListArray.Key = prefix + "OffsetRelativeAttenuationListArray";
				m_offsetRelativeAttenuationListArray.Size = 2;
				for ( int i = 0; i < 2; i++ )
				{
					m_offsetRelativeAttenuationListArray[i].ElementType = new RelativeAmplitudeParameter();
				}
				m_offsetRelativeAttenuationListArray.SaveRecallType = SaveRecallType.None;
				SetScpiCommand(
					m_offsetRelativeAttenuationListArray,
					GetScpi( "[:SENSe]:SEMask:OFFSet<2>:LIST:RATTenuation", isInner ) );

				// BTS goes to slot 0 and MS to slot 1, as for the other settings.
				SemUtilities.SetOffsetList( m_offsetRelativeAttenuationListArray[0], m_offsetRelativeAttenuationArrayBTS );
				SemUtilities.SetOffsetList( m_offsetRelativeAttenuationListArray[1], m_offsetRelativeAttenuationArrayMS );
			}

			// OFFSET SIDE
			m_offsetSideArrayBTS =
				EnumParameterArray<OffsetSide>.EasyCreateEnumParameterArray( OffsetSide.Right, true );
			// The array is created with Right and its default is set to Right again, so new
			// offsets start on the right side.
			m_offsetSideArrayBTS.DefaultValue = OffsetSide.Right;
			m_offsetSideArrayBTS.DisabledErrorMessage = "";
			m_offsetSideArrayBTS.Key = prefix + "OffsetSideBTS";
			m_offsetSideArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				// Each element's value is set to Right, matching the default.
				m_offsetSideArrayBTS[i].Value = m_offsetSideArrayBTS.DefaultValue;
			}
			m_offsetSideArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetSideArrayMS =
				EnumParameterArray<OffsetSide>.EasyCreateEnumParameterArray( OffsetSide.Right, true );
			m_offsetSideArrayMS.DefaultValue = OffsetSide.Right;
			m_offsetSideArrayMS.DisabledErrorMessage = "";
			m_offsetSideArrayMS.Key = prefix + "OffsetSideMS";
			m_offsetSideArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetSideArrayMS[i].Value = m_offsetSideArrayMS.DefaultValue;
			}
			m_offsetSideArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetSideListArray = new ListParameterArray();
			m_offsetSideListArray.DefaultValue = null;
			m_offsetSideListArray.Key = prefix + "OffsetSideListArray";
			m_offsetSideListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetSideListArray[i].ElementType = new EnumParameter<OffsetSide>( true, null );
			}
			m_offsetSideListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand( m_offsetSideListArray,
			                GetScpi( "[:SENSe]:SEMask:OFFSet<2>:LIST:SIDE", isInner ) );

			SemUtilities.SetOffsetList( m_offsetSideListArray[0], m_offsetSideArrayBTS );
			SemUtilities.SetOffsetList( m_offsetSideListArray[1], m_offsetSideArrayMS );

			// OFFSET SWEEP TIME AUTO
			m_offsetSweepTimeAutoArrayBTS = new BooleanParameterArray();
			// Sweep time auto starts off for every offset of both kinds.
			m_offsetSweepTimeAutoArrayBTS.DefaultValue = false;
			m_offsetSweepTimeAutoArrayBTS.Key = prefix + "OffsetSweepTimeAutoBTS";
			m_offsetSweepTimeAutoArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetSweepTimeAutoArrayBTS[i].Value = m_offsetSweepTimeAutoArrayBTS.DefaultValue; }
			m_offsetSweepTimeAutoArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetSweepTimeAutoArrayMS = new BooleanParameterArray();
			m_offsetSweepTimeAutoArrayMS.DefaultValue = false;
			m_offsetSweepTimeAutoArrayMS.Key = prefix + "OffsetSweepTimeAutoMS";
			m_offsetSweepTimeAutoArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetSweepTimeAutoArrayMS[i].Value = m_offsetSweepTimeAutoArrayMS.DefaultValue; }
			m_offsetSweepTimeAutoArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetSweepTimeAutoListArray = new ListParameterArray();
			m_offsetSweepTimeAutoListArray.DefaultValue = null;
			m_offsetSweepTimeAutoListArray.Key = prefix + "OffsetSweepTimeAutoListArray";
			m_offsetSweepTimeAutoListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetSweepTimeAutoListArray[i].ElementType = new BooleanParameter();
			}
			m_offsetSweepTimeAutoListArray.SaveRecallType = SaveRecallType.None;
			// For outer, this becomes "[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:SWEep[:TIME]:AUTO".
			SetScpiCommand(
				m_offsetSweepTimeAutoListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:SWEep[:TIME]:AUTO", isInner));

			SemUtilities.SetOffsetList( m_offsetSweepTimeAutoListArray[0], m_offsetSweepTimeAutoArrayBTS );
			SemUtilities.SetOffsetList( m_offsetSweepTimeAutoListArray[1], m_offsetSweepTimeAutoArrayMS );

			// OFFSET RESOLUTION BW
			double[] rbwOptionsData = (double[])platform["RbwSetTenPercent"];
			var rbwOptions = new ExplicitSequence( rbwOptionsData );
			var rbwOptionsProvider = new ExplicitSequenceProvider( rbwOptions );
			var stepProviderRBW = new TwoPPDStepProvider();
			var rpgProviderRBW = new PredefinedStepProvider( rbwOptionsData );
			m_offsetResolutionBWArrayBTS = new FrequencyParameterArray();
			// The default is 30,000 and the range is 1 to 8E+6.
			m_offsetResolutionBWArrayBTS.DefaultValue = 30000.0;
			m_offsetResolutionBWArrayBTS.MaximumValue = 8E+6;
			m_offsetResolutionBWArrayBTS.MinimumValue = 1;
			m_offsetResolutionBWArrayBTS.Key = prefix + "OffsetResolutionBWBTS";
			m_offsetResolutionBWArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetResolutionBWArrayBTS[i].DisplayName = m_offsetString[i] + " Res BW";
				// One quantizer, one step provider and one RPG provider are shared by every RBW
				// element of both kinds.
				m_offsetResolutionBWArrayBTS[i].EntryQuantizer = rbwOptionsProvider;
				m_offsetResolutionBWArrayBTS[i].StepProvider = stepProviderRBW;
				m_offsetResolutionBWArrayBTS[i].RpgProvider = rpgProviderRBW;
			}
			m_offsetResolutionBWArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetResolutionBWArrayMS = new FrequencyParameterArray();
			m_offsetResolutionBWArrayMS.DefaultValue = 30000.0;
			m_offsetResolutionBWArrayMS.MaximumValue = 8E+6;
			m_offsetResolutionBWArrayMS.MinimumValue = 1;
			m_offsetResolutionBWArrayMS.Key = prefix + "OffsetResolutionBWMS";
			m_offsetResolutionBWArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetResolutionBWArrayMS[i].DisplayName = m_offsetResolutionBWArrayBTS[i].DisplayName;
				m_offsetResolutionBWArrayMS[i].EntryQuantizer = rbwOptionsProvider;
				m_offsetResolutionBWArrayMS[i].StepProvider = stepProviderRBW;
				m_offsetResolutionBWArrayMS[i].RpgProvider = rpgProviderRBW;
			}
			m_offsetResolutionBWArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetResolutionBWListArray = new ListParameterArray();
			m_offsetResolutionBWListArray.DefaultValue = null;
			m_offsetResolutionBWListArray.Key = prefix + "OffsetResolutionBWListArray";
			m_offsetResolutionBWListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetResolutionBWListArray[i].ElementType = new FrequencyParameter();
			}
			m_offsetResolutionBWListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetResolutionBWListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:BANDwidth[:RESolution]", isInner));
			// Outer offsets also accept the BWIDth spelling through an alias. Inner offsets
			// register only the BANDwidth form produced by GetScpi.
			if ( !isInner )
			{
				SetScpiCommandAlias(
					m_offsetResolutionBWListArray,
					"[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:BWIDth[:RESolution]", false );
			}

			SemUtilities.SetOffsetList( m_offsetResolutionBWListArray[0], m_offsetResolutionBWArrayBTS );
			SemUtilities.SetOffsetList( m_offsetResolutionBWListArray[1], m_offsetResolutionBWArrayMS );

			// OFFSET RESOLUTION BW AUTO
			m_offsetResolutionBWAutoArrayBTS = new BooleanParameterArray();
			// RBW auto starts off for every offset.
			m_offsetResolutionBWAutoArrayBTS.DefaultValue = false;
			m_offsetResolutionBWAutoArrayBTS.Key = prefix + "OffsetResolutionBWAutoBTS";
			m_offsetResolutionBWAutoArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetResolutionBWAutoArrayBTS[i].Value = m_offsetResolutionBWAutoArrayBTS.DefaultValue; }
			m_offsetResolutionBWAutoArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetResolutionBWAutoArrayMS = new BooleanParameterArray();
			m_offsetResolutionBWAutoArrayMS.DefaultValue = false;
			m_offsetResolutionBWAutoArrayMS.Key = prefix + "OffsetResolutionBWAutoMS";
			m_offsetResolutionBWAutoArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetResolutionBWAutoArrayMS[i].Value = m_offsetResolutionBWAutoArrayMS.DefaultValue; }
			m_offsetResolutionBWAutoArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetResolutionBWAutoListArray = new ListParameterArray();
			m_offsetResolutionBWAutoListArray.DefaultValue = null;
			m_offsetResolutionBWAutoListArray.Key = prefix + "OffsetResolutionBWAutoListArray";
			m_offsetResolutionBWAutoListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetResolutionBWAutoListArray[i].ElementType = new BooleanParameter();
			}
			m_offsetResolutionBWAutoListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetResolutionBWAutoListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:BANDwidth[:RESolution]:AUTO", isInner));
			// As with RBW, only outer offsets get the BWIDth alias for the auto flag.
			if ( !isInner )
			{
				SetScpiCommandAlias(
					m_offsetResolutionBWAutoListArray,
					"[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:BWIDth[:RESolution]:AUTO", false );
			}

			SemUtilities.SetOffsetList( m_offsetResolutionBWAutoListArray[0], m_offsetResolutionBWAutoArrayBTS );
			SemUtilities.SetOffsetList( m_offsetResolutionBWAutoListArray[1], m_offsetResolutionBWAutoArrayMS );

			// OFFSET MEAS BANDWIDTH
			m_offsetMeasBWArrayBTS = new IntParameterArray();
			// The meas BW is an integer multiple from 1 to 1000, default 1. Each element carries
			// the display suffix " x Res BW".
			m_offsetMeasBWArrayBTS.DefaultValue = 1;
			m_offsetMeasBWArrayBTS.MaximumValue = 1000;
			m_offsetMeasBWArrayBTS.MinimumValue = 1;
			m_offsetMeasBWArrayBTS.Key = prefix + "OffsetMeasBWBTS";
			m_offsetMeasBWArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetMeasBWArrayBTS[i].DisplayName = m_offsetString[i] + " Meas BW";
				// Uses the step-of-1 provider set for relative attenuation, so the multiple moves
				// by one per step.
				m_offsetMeasBWArrayBTS[i].StepProvider = rpgProv;
				m_offsetMeasBWArrayBTS[i].RpgProvider = rpgProv;
				m_offsetMeasBWArrayBTS[i].FormattedValueSuffix = " x Res BW";
			}
			m_offsetMeasBWArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetMeasBWArrayMS = new IntParameterArray();
			m_offsetMeasBWArrayMS.DefaultValue = 1;
			m_offsetMeasBWArrayMS.MaximumValue = 1000;
			m_offsetMeasBWArrayMS.MinimumValue = 1;
			m_offsetMeasBWArrayMS.Key = prefix + "OffsetMeasBWMS";
			m_offsetMeasBWArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetMeasBWArrayMS[i].DisplayName = m_offsetMeasBWArrayBTS[i].DisplayName;
				m_offsetMeasBWArrayMS[i].StepProvider = rpgProv;
				m_offsetMeasBWArrayMS[i].RpgProvider = rpgProv;
				m_offsetMeasBWArrayMS[i].FormattedValueSuffix = " x Res BW";
			}
			m_offsetMeasBWArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetMeasBWListArray = new ListParameterArray();
			m_offsetMeasBWListArray.DefaultValue = null;
			m_offsetMeasBWListArray.Key = prefix + "OffsetMeasBWListArray";
			m_offsetMeasBWListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetMeasBWListArray[i].ElementType = new IntParameter();
			}
			m_offsetMeasBWListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetMeasBWListArray,
				GetScpi(
					"[:SENSe]:SEMask:OFFSet<2>:LIST:BANDwidth:IMULti", isInner));
			if ( !isInner )
			{
				// This alias call passes three boolean arguments, where the RBW aliases pass one.
				SetScpiCommandAlias(
					m_offsetMeasBWListArray,
				                    "[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:BWIDth:IMULti",
				                    true, true, false );
			}

			SemUtilities.SetOffsetList( m_offsetMeasBWListArray[0], m_offsetMeasBWArrayBTS );
			SemUtilities.SetOffsetList( m_offsetMeasBWListArray[1], m_offsetMeasBWArrayMS );

			// OFFSET SWEEP TIME
			m_offsetSweepTimeArrayBTS = new TimeParameterArray();
			// The default is 1 ms and the range is 100 ns to 4,000 s.
			m_offsetSweepTimeArrayBTS.DefaultValue = 1.0E-3;
			m_offsetSweepTimeArrayBTS.MaximumValue = 4e+3;
			m_offsetSweepTimeArrayBTS.MinimumValue = 1.0E-7;
			m_offsetSweepTimeArrayBTS.Key = prefix + "OffsetSweepTimeBTS";
			m_offsetSweepTimeArrayBTS.Size = numberOfOffsets;

			// Read once from the platform hashtable. It later decides whether the sweep type and
			// sweep type auto elements are enabled.
			bool loCanSweep = PlatformUtils.LOCanSweep( platform );
			string swpTimePlatformDesc = loCanSweep
				? " Sweep Time" : " Sweep Time";
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetSweepTimeArrayBTS[i].DisplayName = m_offsetString[i] + swpTimePlatformDesc; }
			m_offsetSweepTimeArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			// Must follow the creation of the start, stop, meas BW and RBW arrays. Each offset
			// gets three new provider objects tied to its own elements of those arrays and to its
			// sweep points element.
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				// For example, outer offset B (i = 1) reads sweepPointsBts[2]. An outer build
				// needs at least numberOfOffsets + 1 sweep point elements, and an inner build
				// needs numberOfOffsets.
				m_offsetSweepTimeArrayBTS[i].EntryQuantizer =
					new SemSweepTimeSetProvider(
						sweepPointsBts[i + sweepPointsOffset], m_offsetStartFrequencyArrayBTS[i], m_offsetStopFrequencyArrayBTS[i],
						m_offsetMeasBWArrayBTS[i], m_offsetResolutionBWArrayBTS[i] );
				m_offsetSweepTimeArrayBTS[i].StepProvider =
					new SemSweepTimeStepProvider(
						sweepPointsBts[i + sweepPointsOffset], m_offsetStartFrequencyArrayBTS[i], m_offsetStopFrequencyArrayBTS[i],
						m_offsetMeasBWArrayBTS[i], m_offsetResolutionBWArrayBTS[i] );
				// Unlike the other two providers, the RPG provider also receives the sweep time
				// element it is attached to.
				m_offsetSweepTimeArrayBTS[i].RpgProvider =
					new SemSweepTimeRpgProvider(
						sweepPointsBts[i + sweepPointsOffset], m_offsetSweepTimeArrayBTS[i], m_offsetStartFrequencyArrayBTS[i],
						m_offsetStopFrequencyArrayBTS[i], m_offsetMeasBWArrayBTS[i], m_offsetResolutionBWArrayBTS[i] );
			}
			m_offsetSweepTimeArrayMS = new TimeParameterArray();
			m_offsetSweepTimeArrayMS.DefaultValue = 1.0E-3;
			m_offsetSweepTimeArrayMS.MaximumValue = 4E+3;
			m_offsetSweepTimeArrayMS.MinimumValue = 1.0E-7;
			m_offsetSweepTimeArrayMS.Key = prefix + "OffsetSweepTimeMS";
			m_offsetSweepTimeArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetSweepTimeArrayMS[i].DisplayName = m_offsetSweepTimeArrayBTS[i].DisplayName; }
			m_offsetSweepTimeArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				// MS offsets use sweepPointsMs and the MS frequency and bandwidth arrays only,
				// never the BTS ones.
				m_offsetSweepTimeArrayMS[i].EntryQuantizer =
					new SemSweepTimeSetProvider(
						sweepPointsMs[i + sweepPointsOffset], m_offsetStartFrequencyArrayMS[i], m_offsetStopFrequencyArrayMS[i],
						m_offsetMeasBWArrayMS[i], m_offsetResolutionBWArrayMS[i] );
				m_offsetSweepTimeArrayMS[i].StepProvider =
					new SemSweepTimeStepProvider(
						sweepPointsMs[i + sweepPointsOffset], m_offsetStartFrequencyArrayMS[i], m_offsetStopFrequencyArrayMS[i],
						m_offsetMeasBWArrayMS[i], m_offsetResolutionBWArrayMS[i] );
				m_offsetSweepTimeArrayMS[i].RpgProvider =
					new SemSweepTimeRpgProvider(
						sweepPointsMs[i + sweepPointsOffset], m_offsetSweepTimeArrayMS[i], m_offsetStartFrequencyArrayMS[i],
						m_offsetStopFrequencyArrayMS[i], m_offsetMeasBWArrayMS[i], m_offsetResolutionBWArrayMS[i] );
			}
			m_offsetSweepTimeListArray = new ListParameterArray();
			m_offsetSweepTimeListArray.DefaultValue = null;
			m_offsetSweepTimeListArray.Key = prefix + "OffsetSweepTimeListArray";
			m_offsetSweepTimeListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetSweepTimeListArray[i].ElementType = new TimeParameter();
			}
			m_offsetSweepTimeListArray.SaveRecallType = SaveRecallType.None;
			// The list array's elements are plain TimeParameter instances, without the per-offset
			// providers.
			SetScpiCommand(
				m_offsetSweepTimeListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:SWEep[:TIME]", isInner));

			SemUtilities.SetOffsetList( m_offsetSweepTimeListArray[0], m_offsetSweepTimeArrayBTS );
			SemUtilities.SetOffsetList( m_offsetSweepTimeListArray[1], m_offsetSweepTimeArrayMS );

			// SEM OFFSET SWEEP TIME LIMIT
			m_offsetSweepTimeLimitArrayBTS = new TimeParameterArray();
			// The minimum is 1 ms, while sweep time itself allows 100 ns. No default is set.
			m_offsetSweepTimeLimitArrayBTS.MaximumValue = 4e+3;
			m_offsetSweepTimeLimitArrayBTS.MinimumValue = 1.0E-3;
			m_offsetSweepTimeLimitArrayBTS.Key = prefix + "OffsetSweepTimeLimitBTS";
			m_offsetSweepTimeLimitArrayBTS.Size = numberOfOffsets;
			m_offsetSweepTimeLimitArrayBTS.SaveRecallType = SaveRecallType.None;
			m_offsetSweepTimeLimitArrayMS = new TimeParameterArray();
			m_offsetSweepTimeLimitArrayMS.MaximumValue = 4e+3;
			m_offsetSweepTimeLimitArrayMS.MinimumValue = 1.0E-3;
			m_offsetSweepTimeLimitArrayMS.Key = prefix + "OffsetSweepTimeLimitMS";
			m_offsetSweepTimeLimitArrayMS.Size = numberOfOffsets;
			m_offsetSweepTimeLimitArrayMS.SaveRecallType = SaveRecallType.None;
			for ( int i = 0; i < numberOfOffsets; i++ )
			{
				// The limit elements hold the same provider objects as the sweep time elements at
				// the same index. Their quantization therefore follows that offset's current
				// frequencies and bandwidths.
				m_offsetSweepTimeLimitArrayBTS[i].EntryQuantizer = m_offsetSweepTimeArrayBTS[i].EntryQuantizer;
				m_offsetSweepTimeLimitArrayBTS[i].StepProvider = m_offsetSweepTimeArrayBTS[i].StepProvider;
				m_offsetSweepTimeLimitArrayBTS[i].RpgProvider = m_offsetSweepTimeArrayBTS[i].RpgProvider;
				m_offsetSweepTimeLimitArrayMS[i].EntryQuantizer = m_offsetSweepTimeArrayMS[i].EntryQuantizer;
				m_offsetSweepTimeLimitArrayMS[i].StepProvider = m_offsetSweepTimeArrayMS[i].StepProvider;
				m_offsetSweepTimeLimitArrayMS[i].RpgProvider = m_offsetSweepTimeArrayMS[i].RpgProvider;
			}

			// SEM OFFSET FFT TIME LIMIT
			m_offsetFftTimeLimitArrayBTS = new TimeParameterArray();
			m_offsetFftTimeLimitArrayBTS.MaximumValue = 4e+3;
			// The minimum is 100 ns, the same as sweep time and lower than the sweep time limit.
			m_offsetFftTimeLimitArrayBTS.MinimumValue = 1.0E-7;
			m_offsetFftTimeLimitArrayBTS.Key = prefix + "OffsetFftTimeLimitBTS";
			m_offsetFftTimeLimitArrayBTS.Size = numberOfOffsets;
			m_offsetFftTimeLimitArrayBTS.SaveRecallType = SaveRecallType.None;
			m_offsetFftTimeLimitArrayMS = new TimeParameterArray();
			m_offsetFftTimeLimitArrayMS.MaximumValue = 4e+3;
			m_offsetFftTimeLimitArrayMS.MinimumValue = 1.0E-7;
			m_offsetFftTimeLimitArrayMS.Key = prefix + "OffsetFftTimeLimitMS";
			m_offsetFftTimeLimitArrayMS.Size = numberOfOffsets;
			m_offsetFftTimeLimitArrayMS.SaveRecallType = SaveRecallType.None;
			// One instance of each provider is shared by all FFT limit elements of both kinds.
			var stepProviderFFTSWEEP = new SixPPDStepProvider();
			var rpgProviderFFTSWEEP = new SixPPDRpgProvider();
			for ( int i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetFftTimeLimitArrayBTS[i].StepProvider = stepProviderFFTSWEEP;
				m_offsetFftTimeLimitArrayBTS[i].RpgProvider = rpgProviderFFTSWEEP;
				m_offsetFftTimeLimitArrayMS[i].StepProvider = stepProviderFFTSWEEP;
				m_offsetFftTimeLimitArrayMS[i].RpgProvider = rpgProviderFFTSWEEP;
			}

			// ESTIMATED FFT TIME
			m_offsetEstimatedFftTimeArrayBTS = new TimeParameterArray();
			// These keys are prefixed like the rest, so inner and outer estimates stay apart.
			m_offsetEstimatedFftTimeArrayBTS.Key = prefix + "OffsetEstimatedFftTimeBTS";
			m_offsetEstimatedFftTimeArrayBTS.Size = numberOfOffsets;
			m_offsetEstimatedFftTimeArrayBTS.SaveRecallType = SaveRecallType.None;
			m_offsetEstimatedFftTimeArrayMS = new TimeParameterArray();
			m_offsetEstimatedFftTimeArrayMS.Key = prefix + "OffsetEstimatedFftTimeMS";
			m_offsetEstimatedFftTimeArrayMS.Size = numberOfOffsets;
			m_offsetEstimatedFftTimeArrayMS.SaveRecallType = SaveRecallType.None;

			// OFFSET VIDEO BW
			double[] vbwOptionsData = (double[])platform["VbwSetRpgTenPercent"];
			var vbwOptions = new ExplicitSequence( vbwOptionsData );
			var vbwOptionsProvider = new ExplicitSequenceProvider( vbwOptions );
			// The step provider comes from StepFactory.PPD with TwoPPD, not from constructing
			// TwoPPDStepProvider as for RBW.
			var stepProviderVBW = StepFactory.PPD( SequenceTypeEnum.TwoPPD );
			var rpgProviderVBW = new PredefinedStepProvider( vbwOptionsData );
			m_offsetVideoBWArrayBTS = new FrequencyParameterArray();
			// The default is 3000 and the range is 1 to 5.0E+7.
			m_offsetVideoBWArrayBTS.DefaultValue = 3000;
			m_offsetVideoBWArrayBTS.MaximumValue = 5.0E+7;
			m_offsetVideoBWArrayBTS.MinimumValue = 1;
			m_offsetVideoBWArrayBTS.Key = prefix + "OffsetVideoBWBTS";
			m_offsetVideoBWArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetVideoBWArrayBTS[i].DisplayName = m_offsetString[i] + " Video BW";
				m_offsetVideoBWArrayBTS[i].EntryQuantizer = vbwOptionsProvider;
				m_offsetVideoBWArrayBTS[i].StepProvider = stepProviderVBW;
				m_offsetVideoBWArrayBTS[i].RpgProvider = rpgProviderVBW;
			}
			m_offsetVideoBWArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetVideoBWArrayMS = new FrequencyParameterArray();
			m_offsetVideoBWArrayMS.DefaultValue = 3000;
			m_offsetVideoBWArrayMS.MaximumValue = 5.0E+7;
			m_offsetVideoBWArrayMS.MinimumValue = 1;
			m_offsetVideoBWArrayMS.Key = prefix + "OffsetVideoBWMS";
			m_offsetVideoBWArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetVideoBWArrayMS[i].DisplayName = m_offsetVideoBWArrayBTS[i].DisplayName;
				m_offsetVideoBWArrayMS[i].EntryQuantizer = vbwOptionsProvider;
				m_offsetVideoBWArrayMS[i].StepProvider = stepProviderVBW;
				m_offsetVideoBWArrayMS[i].RpgProvider = rpgProviderVBW;
			}
			m_offsetVideoBWArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetVideoBWListArray = new ListParameterArray();
			m_offsetVideoBWListArray.DefaultValue = null;
			m_offsetVideoBWListArray.Key = prefix + "OffsetVideoBWListArray";
			m_offsetVideoBWListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetVideoBWListArray[i].ElementType = new FrequencyParameter();
			}
			m_offsetVideoBWListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetVideoBWListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:BANDwidth:VIDeo", isInner));
			if ( !isInner )
			{
				// The outer BWIDth alias for video BW uses the same three-boolean form as meas BW.
				SetScpiCommandAlias(
					m_offsetVideoBWListArray,
				                    "[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:BWIDth:VIDeo", true, true, false );
			}

			SemUtilities.SetOffsetList( m_offsetVideoBWListArray[0], m_offsetVideoBWArrayBTS );
			SemUtilities.SetOffsetList( m_offsetVideoBWListArray[1], m_offsetVideoBWArrayMS );

			// OFFSET VIDEO BW AUTO
			m_offsetVideoBWAutoArrayBTS = new BooleanParameterArray();
			// Video BW auto defaults on, while RBW auto and sweep time auto default off.
			m_offsetVideoBWAutoArrayBTS.DefaultValue = true;
			m_offsetVideoBWAutoArrayBTS.Key = prefix + "OffsetVideoBWAutoBTS";
			m_offsetVideoBWAutoArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetVideoBWAutoArrayBTS[i].Value = m_offsetVideoBWAutoArrayBTS.DefaultValue; }
			m_offsetVideoBWAutoArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetVideoBWAutoArrayMS = new BooleanParameterArray();
			m_offsetVideoBWAutoArrayMS.DefaultValue = true;
			m_offsetVideoBWAutoArrayMS.Key = prefix + "OffsetVideoBWAutoMS";
			m_offsetVideoBWAutoArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetVideoBWAutoArrayMS[i].Value = m_offsetVideoBWAutoArrayMS.DefaultValue; }
			m_offsetVideoBWAutoArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetVideoBWAutoListArray = new ListParameterArray();
			m_offsetVideoBWAutoListArray.DefaultValue = null;
			m_offsetVideoBWAutoListArray.Key = prefix + "OffsetVideoBWAutoListArray";
			m_offsetVideoBWAutoListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetVideoBWAutoListArray[i].ElementType = new BooleanParameter();
			}
			m_offsetVideoBWAutoListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetVideoBWAutoListArray,
				GetScpi(
					"[:SENSe]:SEMask:OFFSet<2>:LIST:BANDwidth:VIDeo:AUTO", isInner));
			if ( !isInner )
			{
				SetScpiCommandAlias(
					m_offsetVideoBWAutoListArray,
					"[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:BWIDth:VIDeo:AUTO", false );
			}

			SemUtilities.SetOffsetList( m_offsetVideoBWAutoListArray[0], m_offsetVideoBWAutoArrayBTS );
			SemUtilities.SetOffsetList( m_offsetVideoBWAutoListArray[1], m_offsetVideoBWAutoArrayMS );

			// OFFSET VBW RBW RATIO
			m_offsetVbwRbwRatioArrayBTS = new DoubleParameterArray();
			// The default ratio is 0.01 and the range is 1.0E-5 to 3e+6.
			m_offsetVbwRbwRatioArrayBTS.DefaultValue = 0.01;
			m_offsetVbwRbwRatioArrayBTS.MaximumValue = 3e+6;
			m_offsetVbwRbwRatioArrayBTS.MinimumValue = 1.0E-5;
			m_offsetVbwRbwRatioArrayBTS.Key = prefix + "OffsetVbwRbwRatioBTS";
			m_offsetVbwRbwRatioArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetVbwRbwRatioArrayBTS[i].DisplayName = m_offsetString[i] + " VBW/RBW Ratio";
				m_offsetVbwRbwRatioArrayBTS[i].Value = m_offsetVbwRbwRatioArrayBTS.DefaultValue;
				// Shows five decimals, so the default is displayed as "0.01000".
				m_offsetVbwRbwRatioArrayBTS[i].FormatString = "{0:F5}";
				m_offsetVbwRbwRatioArrayBTS[i].StepProvider = stepProviderRBW;
				// Reuses the RBW TwoPPD provider object for both stepping and RPG.
				m_offsetVbwRbwRatioArrayBTS[i].RpgProvider = stepProviderRBW;
			}
			m_offsetVbwRbwRatioArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetVbwRbwRatioArrayMS = new DoubleParameterArray();
			m_offsetVbwRbwRatioArrayMS.DefaultValue = 0.01;
			m_offsetVbwRbwRatioArrayMS.MaximumValue = 3e+6;
			m_offsetVbwRbwRatioArrayMS.MinimumValue = 1.0E-5;
			m_offsetVbwRbwRatioArrayMS.Key = prefix + "OffsetVbwRbwRatioMS";
			m_offsetVbwRbwRatioArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetVbwRbwRatioArrayMS[i].DisplayName = m_offsetVbwRbwRatioArrayBTS[i].DisplayName;
				m_offsetVbwRbwRatioArrayMS[i].Value = m_offsetVbwRbwRatioArrayMS.DefaultValue;
				m_offsetVbwRbwRatioArrayMS[i].FormatString = "{0:F5}";
				m_offsetVbwRbwRatioArrayMS[i].StepProvider = stepProviderRBW;
				m_offsetVbwRbwRatioArrayMS[i].RpgProvider = stepProviderRBW;
			}
			m_offsetVbwRbwRatioArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetVbwRbwRatioListArray = new ListParameterArray();
			m_offsetVbwRbwRatioListArray.DefaultValue = null;
			m_offsetVbwRbwRatioListArray.Key = prefix + "OffsetVbwRbwRatioListArray";
			m_offsetVbwRbwRatioListArray.Size = 2;
			// The list array is not saved, and its SCPI path ends in VIDeo:RATio.
			m_offsetVbwRbwRatioListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand( m_offsetVbwRbwRatioListArray,
			                GetScpi( "[:SENSe]:SEMask:OFFSet<2>:LIST:BANDwidth:VIDeo:RATio", isInner ) );
			if ( !isInner )
			{
				SetScpiCommandAlias(
					m_offsetVbwRbwRatioListArray,
				                    "[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:BWIDth:VIDeo:RATio", false );
			}

			SemUtilities.SetOffsetList( m_offsetVbwRbwRatioListArray[0], m_offsetVbwRbwRatioArrayBTS );
			SemUtilities.SetOffsetList( m_offsetVbwRbwRatioListArray[1], m_offsetVbwRbwRatioArrayMS );

			// OFFSET VBW RBW RATIO AUTO
			m_offsetVbwRbwRatioAutoArrayBTS = new BooleanParameterArray();
			// Ratio auto starts off for every offset.
			m_offsetVbwRbwRatioAutoArrayBTS.DefaultValue = false;
			m_offsetVbwRbwRatioAutoArrayBTS.Key = prefix + "OffsetVbwRbwRatioAutoBTS";
			m_offsetVbwRbwRatioAutoArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetVbwRbwRatioAutoArrayBTS[i].Value = m_offsetVbwRbwRatioAutoArrayBTS.DefaultValue; }
			m_offsetVbwRbwRatioAutoArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetVbwRbwRatioAutoArrayMS = new BooleanParameterArray();
			m_offsetVbwRbwRatioAutoArrayMS.DefaultValue = false;
			m_offsetVbwRbwRatioAutoArrayMS.Key = prefix + "OffsetVbwRbwRatioAutoMS";
			m_offsetVbwRbwRatioAutoArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetVbwRbwRatioAutoArrayMS[i].Value = m_offsetVbwRbwRatioAutoArrayMS.DefaultValue; }
			m_offsetVbwRbwRatioAutoArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetVbwRbwRatioAutoListArray = new ListParameterArray();
			m_offsetVbwRbwRatioAutoListArray.DefaultValue = null;
			m_offsetVbwRbwRatioAutoListArray.Key = prefix + "OffsetVbwRbwRatioAutoListArray";
			m_offsetVbwRbwRatioAutoListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetVbwRbwRatioAutoListArray[i].ElementType = new BooleanParameter();
			}
			m_offsetVbwRbwRatioAutoListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetVbwRbwRatioAutoListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:BANDwidth:VIDeo:RATio:AUTO", isInner));
			if ( !isInner )
			{
				SetScpiCommandAlias(
					m_offsetVbwRbwRatioAutoListArray,
					"[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:BWIDth:VIDeo:RATio:AUTO", false );
			}

			SemUtilities.SetOffsetList( m_offsetVbwRbwRatioAutoListArray[0], m_offsetVbwRbwRatioAutoArrayBTS );
			SemUtilities.SetOffsetList( m_offsetVbwRbwRatioAutoListArray[1], m_offsetVbwRbwRatioAutoArrayMS );

			// OFFSET LO MODE
			m_offsetLOModeArrayBTS =
				EnumParameterArray<ServiceLoModeType>.EasyCreateEnumParameterArray( ServiceLoModeType.Auto, true );
			// Swept LO mode arrays default to Auto and are not saved. They get no list array or
			// SCPI command.
			m_offsetLOModeArrayBTS.Key = prefix + "OffsetLOModeArrayBTS";
			m_offsetLOModeArrayBTS.Size = numberOfOffsets;
			m_offsetLOModeArrayBTS.SaveRecallType = SaveRecallType.None;
			m_offsetLOModeArrayMS =
				EnumParameterArray<ServiceLoModeType>.EasyCreateEnumParameterArray( ServiceLoModeType.Auto, true );
			m_offsetLOModeArrayMS.Key = prefix + "OffsetLOModeArrayMS";
			m_offsetLOModeArrayMS.Size = numberOfOffsets;
			m_offsetLOModeArrayMS.SaveRecallType = SaveRecallType.None;

			// OFFSET LO MODE FOR FFT SWEEP TYPE
			m_offsetLOModeFftArrayBTS =
				EnumParameterArray<ServiceLoModeType>.EasyCreateEnumParameterArray( ServiceLoModeType.Auto, true );
			// A separate pair of LO mode arrays for FFT sweep type, built the same way as the
			// swept pair.
			m_offsetLOModeFftArrayBTS.Key = prefix + "OffsetLOModeFftArrayBTS";
			m_offsetLOModeFftArrayBTS.Size = numberOfOffsets;
			m_offsetLOModeFftArrayBTS.SaveRecallType = SaveRecallType.None;
			m_offsetLOModeFftArrayMS =
				EnumParameterArray<ServiceLoModeType>.EasyCreateEnumParameterArray( ServiceLoModeType.Auto, true );
			m_offsetLOModeFftArrayMS.Key = prefix + "OffsetLOModeFftArrayMS";
			m_offsetLOModeFftArrayMS.Size = numberOfOffsets;
			m_offsetLOModeFftArrayMS.SaveRecallType = SaveRecallType.None;

			// OFFSET LIMIT ABS START
			m_offsetLimitAbsStartArrayBTS = new AmplitudeParameterArray();
			// Absolute start limits default to -12.5 and range from -200 to 50.
			m_offsetLimitAbsStartArrayBTS.DefaultValue = -12.5;
			m_offsetLimitAbsStartArrayBTS.MaximumValue = 50;
			m_offsetLimitAbsStartArrayBTS.MinimumValue = -200;
			m_offsetLimitAbsStartArrayBTS.Key = prefix + "OffsetLimitAbsStartBTS";
			m_offsetLimitAbsStartArrayBTS.Size = numberOfOffsets;
			// RPG step for the absolute limits.
			const double ABS_LIMIT_ABS_STEPSIZE = 0.1;
			// Both shared providers are replaced here: steps of 10 and RPG steps of 0.1. All four
			// limit groups below (absolute start and stop, relative start and stop) use these, so
			// any block moved above this point keeps the older steps.
			stepProv = new ConstantStepProvider( 10 );
			rpgProv = new ConstantStepProvider( ABS_LIMIT_ABS_STEPSIZE );
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitAbsStartArrayBTS[i].DisplayName = m_offsetString[i] + " Abs Start";
				// Shown as dBm with two decimals; for example, -24.5 is displayed as "-24.50 dBm".
				m_offsetLimitAbsStartArrayBTS[i].FormatString = "{0:F2} dBm";
				m_offsetLimitAbsStartArrayBTS[i].StepProvider = stepProv;
				m_offsetLimitAbsStartArrayBTS[i].RpgProvider = rpgProv;
			}
			// Per-element defaults override the array default. Indexes 0 to 5 are written
			// directly, so this block assumes numberOfOffsets is at least 6. BTS defaults are A
			// and B at -12.5, C at -24.5, and D to F at -11.5.
			m_offsetLimitAbsStartArrayBTS[0].DefaultValue = -12.5;
			m_offsetLimitAbsStartArrayBTS[1].DefaultValue = -12.5;
			m_offsetLimitAbsStartArrayBTS[2].DefaultValue = -24.5;
			m_offsetLimitAbsStartArrayBTS[3].DefaultValue = -11.5;
			m_offsetLimitAbsStartArrayBTS[4].DefaultValue = -11.5;
			m_offsetLimitAbsStartArrayBTS[5].DefaultValue = -11.5;
			m_offsetLimitAbsStartArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitAbsStartArrayMS = new AmplitudeParameterArray();
			// The array default is -69.57, matching element 0 set below.
			m_offsetLimitAbsStartArrayMS.DefaultValue = -69.57;
			m_offsetLimitAbsStartArrayMS.MaximumValue = 50;
			m_offsetLimitAbsStartArrayMS.MinimumValue = -200;
			m_offsetLimitAbsStartArrayMS.Key = prefix + "OffsetLimitAbsStartMS";
			m_offsetLimitAbsStartArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitAbsStartArrayMS[i].DisplayName = m_offsetLimitAbsStartArrayBTS[i].DisplayName;
				m_offsetLimitAbsStartArrayMS[i].FormatString = "{0:F2} dBm";
				m_offsetLimitAbsStartArrayMS[i].StepProvider = stepProv;
				m_offsetLimitAbsStartArrayMS[i].RpgProvider = rpgProv;
			}
			// MS absolute start defaults are A at -69.57 and B to F at -54.34.
			m_offsetLimitAbsStartArrayMS[0].DefaultValue = -69.57;
			m_offsetLimitAbsStartArrayMS[1].DefaultValue = -54.34;
			m_offsetLimitAbsStartArrayMS[2].DefaultValue = -54.34;
			m_offsetLimitAbsStartArrayMS[3].DefaultValue = -54.34;
			m_offsetLimitAbsStartArrayMS[4].DefaultValue = -54.34;
			m_offsetLimitAbsStartArrayMS[5].DefaultValue = -54.34;
			m_offsetLimitAbsStartArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitAbsStartListArray = new ListParameterArray();
			m_offsetLimitAbsStartListArray.DefaultValue = null;
			m_offsetLimitAbsStartListArray.Key = prefix + "OffsetLimitAbsStartListArray";
			m_offsetLimitAbsStartListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetLimitAbsStartListArray[i].ElementType = new AmplitudeParameter();
			}
			m_offsetLimitAbsStartListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetLimitAbsStartListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:STARt:ABSolute", isInner));

			SemUtilities.SetOffsetList( m_offsetLimitAbsStartListArray[0], m_offsetLimitAbsStartArrayBTS );
			SemUtilities.SetOffsetList( m_offsetLimitAbsStartListArray[1], m_offsetLimitAbsStartArrayMS );

			// OFFSET LIMIT ABS STOP
			m_offsetLimitAbsStopArrayBTS = new AmplitudeParameterArray();
			m_offsetLimitAbsStopArrayBTS.DefaultValue = -12.5;
			m_offsetLimitAbsStopArrayBTS.MaximumValue = 50;
			m_offsetLimitAbsStopArrayBTS.MinimumValue = -200;
			m_offsetLimitAbsStopArrayBTS.Key = prefix + "OffsetLimitAbsStopBTS";
			m_offsetLimitAbsStopArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitAbsStopArrayBTS[i].DisplayName = m_offsetString[i] + " Abs Stop";
				m_offsetLimitAbsStopArrayBTS[i].FormatString = "{0:F2} dBm";
				m_offsetLimitAbsStopArrayBTS[i].StepProvider = stepProv;
				m_offsetLimitAbsStopArrayBTS[i].RpgProvider = rpgProv;
			}
			// BTS absolute stop defaults are A at -12.5, B and C at -24.5, and D to F at -11.5.
			// Offset B therefore starts at -12.5 and stops at -24.5.
			m_offsetLimitAbsStopArrayBTS[0].DefaultValue = -12.5;
			m_offsetLimitAbsStopArrayBTS[1].DefaultValue = -24.5;
			m_offsetLimitAbsStopArrayBTS[2].DefaultValue = -24.5;
			m_offsetLimitAbsStopArrayBTS[3].DefaultValue = -11.5;
			m_offsetLimitAbsStopArrayBTS[4].DefaultValue = -11.5;
			m_offsetLimitAbsStopArrayBTS[5].DefaultValue = -11.5;
			m_offsetLimitAbsStopArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitAbsStopArrayMS = new AmplitudeParameterArray();
			m_offsetLimitAbsStopArrayMS.DefaultValue = -69.57;
			m_offsetLimitAbsStopArrayMS.MaximumValue = 50;
			m_offsetLimitAbsStopArrayMS.MinimumValue = -200;
			m_offsetLimitAbsStopArrayMS.Key = prefix + "OffsetLimitAbsStopMS";
			m_offsetLimitAbsStopArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitAbsStopArrayMS[i].DisplayName = m_offsetLimitAbsStopArrayBTS[i].DisplayName;
				m_offsetLimitAbsStopArrayMS[i].FormatString = "{0:F2} dBm";
				m_offsetLimitAbsStopArrayMS[i].StepProvider = stepProv;
				m_offsetLimitAbsStopArrayMS[i].RpgProvider = rpgProv;
			}
			// MS absolute stop defaults match MS absolute start: A at -69.57 and B to F at -54.34.
			m_offsetLimitAbsStopArrayMS[0].DefaultValue = -69.57;
			m_offsetLimitAbsStopArrayMS[1].DefaultValue = -54.34;
			m_offsetLimitAbsStopArrayMS[2].DefaultValue = -54.34;
			m_offsetLimitAbsStopArrayMS[3].DefaultValue = -54.34;
			m_offsetLimitAbsStopArrayMS[4].DefaultValue = -54.34;
			m_offsetLimitAbsStopArrayMS[5].DefaultValue = -54.34;
			m_offsetLimitAbsStopArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitAbsStopListArray = new ListParameterArray();
			m_offsetLimitAbsStopListArray.DefaultValue = null;
			m_offsetLimitAbsStopListArray.Key = prefix + "OffsetLimitAbsStopListArray";
			m_offsetLimitAbsStopListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetLimitAbsStopListArray[i].ElementType = new AmplitudeParameter();
			}
			// The SCPI command is set before the save type here, unlike the other blocks.
			SetScpiCommand(
				m_offsetLimitAbsStopListArray,
				GetScpi(
					"[:SENSe]:SEMask:OFFSet<2>:LIST:STOP:ABSolute", isInner));
			m_offsetLimitAbsStopListArray.SaveRecallType = SaveRecallType.None;

			SemUtilities.SetOffsetList( m_offsetLimitAbsStopListArray[0], m_offsetLimitAbsStopArrayBTS );
			SemUtilities.SetOffsetList( m_offsetLimitAbsStopListArray[1], m_offsetLimitAbsStopArrayMS );

			// OFFSET LIMIT ABS STOP AUTO
			m_offsetLimitAbsStopAutoArrayBTS = new BooleanParameterArray();
			// Only element defaults are written here, not element values. The direct indexes 0 to
			// 5 again assume at least six offsets.
			m_offsetLimitAbsStopAutoArrayBTS.DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayBTS.Key = prefix + "OffsetLimitAbsStopAutoBTS";
			m_offsetLimitAbsStopAutoArrayBTS.Size = numberOfOffsets;
			m_offsetLimitAbsStopAutoArrayBTS[0].DefaultValue = true;
			// BTS offset B is the only absolute stop auto flag that defaults to false. This
			// matches its start and stop defaults differing.
			m_offsetLimitAbsStopAutoArrayBTS[1].DefaultValue = false;
			m_offsetLimitAbsStopAutoArrayBTS[2].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayBTS[3].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayBTS[4].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayBTS[5].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitAbsStopAutoArrayMS = new BooleanParameterArray();
			m_offsetLimitAbsStopAutoArrayMS.DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayMS.Key = prefix + "OffsetLimitAbsStopAutoMS";
			m_offsetLimitAbsStopAutoArrayMS.Size = numberOfOffsets;
			// Every MS absolute stop auto default is true.
			m_offsetLimitAbsStopAutoArrayMS[0].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayMS[1].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayMS[2].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayMS[3].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayMS[4].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayMS[5].DefaultValue = true;
			m_offsetLimitAbsStopAutoArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitAbsStopAutoListArray = new ListParameterArray();
			m_offsetLimitAbsStopAutoListArray.DefaultValue = null;
			m_offsetLimitAbsStopAutoListArray.Key = prefix + "OffsetLimitAbsStopAutoListArray";
			m_offsetLimitAbsStopAutoListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetLimitAbsStopAutoListArray[i].ElementType = new BooleanParameter();
			}
			m_offsetLimitAbsStopAutoListArray.SaveRecallType = SaveRecallType.None;
			// Addressed as STOP:ABSolute:COUPle.
			SetScpiCommand(
				m_offsetLimitAbsStopAutoListArray,
				GetScpi(
					"[:SENSe]:SEMask:OFFSet<2>:LIST:STOP:ABSolute:COUPle", isInner));

			SemUtilities.SetOffsetList( m_offsetLimitAbsStopAutoListArray[0], m_offsetLimitAbsStopAutoArrayBTS );
			SemUtilities.SetOffsetList( m_offsetLimitAbsStopAutoListArray[1], m_offsetLimitAbsStopAutoArrayMS );

			// OFFSET LIMIT REL START
			m_offsetLimitRelStartArrayBTS = new RelativeAmplitudeParameterArray();
			// BTS relative start uses the single array default of -30 for every element, with no
			// per-element overrides.
			m_offsetLimitRelStartArrayBTS.DefaultValue = -30.0;
			m_offsetLimitRelStartArrayBTS.MaximumValue = 50;
			m_offsetLimitRelStartArrayBTS.MinimumValue = -200;
			m_offsetLimitRelStartArrayBTS.Key = prefix + "OffsetLimitRelStartBTS";
			m_offsetLimitRelStartArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitRelStartArrayBTS[i].DisplayName = m_offsetString[i] + " Rel Start";
				m_offsetLimitRelStartArrayBTS[i].StepProvider = stepProv;
				m_offsetLimitRelStartArrayBTS[i].RpgProvider = rpgProv;
			}
			m_offsetLimitRelStartArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitRelStartArrayMS = new RelativeAmplitudeParameterArray();
			// The MS array default equals element 0's override below.
			m_offsetLimitRelStartArrayMS.DefaultValue = -33.73;
			m_offsetLimitRelStartArrayMS.MaximumValue = 50;
			m_offsetLimitRelStartArrayMS.MinimumValue = -200;
			m_offsetLimitRelStartArrayMS.Key = prefix + "OffsetLimitRelStartMS";
			m_offsetLimitRelStartArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitRelStartArrayMS[i].DisplayName = m_offsetLimitRelStartArrayBTS[i].DisplayName;
				m_offsetLimitRelStartArrayMS[i].StepProvider = stepProv;
				m_offsetLimitRelStartArrayMS[i].RpgProvider = rpgProv;
			}

			// MS relative start defaults are A at -33.73, B at -34.0, C at -37.5, and D to F at
			// -47.5.
			m_offsetLimitRelStartArrayMS[0].DefaultValue = -33.73;
			m_offsetLimitRelStartArrayMS[1].DefaultValue = -34.0;
			m_offsetLimitRelStartArrayMS[2].DefaultValue = -37.5;
			m_offsetLimitRelStartArrayMS[3].DefaultValue = -47.5;
			m_offsetLimitRelStartArrayMS[4].DefaultValue = -47.5;
			m_offsetLimitRelStartArrayMS[5].DefaultValue = -47.5;
			m_offsetLimitRelStartArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitRelStartListArray = new ListParameterArray();
			m_offsetLimitRelStartListArray.DefaultValue = null;
			m_offsetLimitRelStartListArray.Key = prefix + "OffsetLimitRelStartListArray";
			m_offsetLimitRelStartListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetLimitRelStartListArray[i].ElementType = new RelativeAmplitudeParameter();
			}
			m_offsetLimitRelStartListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetLimitRelStartListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:STARt:RCARrier", isInner));

			SemUtilities.SetOffsetList( m_offsetLimitRelStartListArray[0], m_offsetLimitRelStartArrayBTS );
			SemUtilities.SetOffsetList( m_offsetLimitRelStartListArray[1], m_offsetLimitRelStartArrayMS );

			// OFFSET LIMIT REL STOP
			m_offsetLimitRelStopArrayBTS = new RelativeAmplitudeParameterArray();
			// BTS relative stop likewise uses -30 for every element.
			m_offsetLimitRelStopArrayBTS.DefaultValue = -30.0;
			m_offsetLimitRelStopArrayBTS.MaximumValue = 50;
			m_offsetLimitRelStopArrayBTS.MinimumValue = -200;
			m_offsetLimitRelStopArrayBTS.Key = prefix + "OffsetLimitRelStopBTS";
			m_offsetLimitRelStopArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitRelStopArrayBTS[i].DisplayName = m_offsetString[i] + " Rel Stop";
				m_offsetLimitRelStopArrayBTS[i].StepProvider = stepProv;
				m_offsetLimitRelStopArrayBTS[i].RpgProvider = rpgProv;
			}
			m_offsetLimitRelStopArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitRelStopArrayMS = new RelativeAmplitudeParameterArray();
			m_offsetLimitRelStopArrayMS.DefaultValue = -48.28;
			m_offsetLimitRelStopArrayMS.MaximumValue = 50;
			m_offsetLimitRelStopArrayMS.MinimumValue = -200;
			m_offsetLimitRelStopArrayMS.Key = prefix + "OffsetLimitRelStopMS";
			m_offsetLimitRelStopArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitRelStopArrayMS[i].DisplayName = m_offsetLimitRelStopArrayBTS[i].DisplayName;
				m_offsetLimitRelStopArrayMS[i].StepProvider = stepProv;
				m_offsetLimitRelStopArrayMS[i].RpgProvider = rpgProv;
			}
			// MS relative stop defaults are A at -48.28, B at -37.5, and C to F at -47.5.
			m_offsetLimitRelStopArrayMS[0].DefaultValue = -48.28;
			m_offsetLimitRelStopArrayMS[1].DefaultValue = -37.5;
			m_offsetLimitRelStopArrayMS[2].DefaultValue = -47.5;
			m_offsetLimitRelStopArrayMS[3].DefaultValue = -47.5;
			m_offsetLimitRelStopArrayMS[4].DefaultValue = -47.5;
			m_offsetLimitRelStopArrayMS[5].DefaultValue = -47.5;
			m_offsetLimitRelStopArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitRelStopListArray = new ListParameterArray();
			m_offsetLimitRelStopListArray.DefaultValue = null;
			m_offsetLimitRelStopListArray.Key = prefix + "OffsetLimitRelStopListArray";
			m_offsetLimitRelStopListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetLimitRelStopListArray[i].ElementType = new RelativeAmplitudeParameter();
			}
			m_offsetLimitRelStopListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetLimitRelStopListArray,
				GetScpi("[:SENSe]:SEMask:OFFSet<2>:LIST:STOP:RCARrier", isInner));

			SemUtilities.SetOffsetList( m_offsetLimitRelStopListArray[0], m_offsetLimitRelStopArrayBTS );
			SemUtilities.SetOffsetList( m_offsetLimitRelStopListArray[1], m_offsetLimitRelStopArrayMS );

			// OFFSET LIMIT REL STOP AUTO
			m_offsetLimitRelStopAutoArrayBTS = new BooleanParameterArray();
			m_offsetLimitRelStopAutoArrayBTS.DefaultValue = true;
			m_offsetLimitRelStopAutoArrayBTS.Key = prefix + "OffsetLimitRelStopAutoBTS";
			m_offsetLimitRelStopAutoArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				// Both the element default and its value are set true, unlike the absolute stop
				// auto flags, which set only defaults.
				m_offsetLimitRelStopAutoArrayBTS[i].DefaultValue = true;
				m_offsetLimitRelStopAutoArrayBTS[i].Value = m_offsetLimitRelStopAutoArrayBTS.DefaultValue;
			}
			m_offsetLimitRelStopAutoArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitRelStopAutoArrayMS = new BooleanParameterArray();
			m_offsetLimitRelStopAutoArrayMS.DefaultValue = true;
			m_offsetLimitRelStopAutoArrayMS.Key = prefix + "OffsetLimitRelStopAutoMS";
			m_offsetLimitRelStopAutoArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetLimitRelStopAutoArrayMS[i].DefaultValue = true;
				m_offsetLimitRelStopAutoArrayMS[i].Value = m_offsetLimitRelStopAutoArrayMS.DefaultValue;
			}
			m_offsetLimitRelStopAutoArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitRelStopAutoListArray = new ListParameterArray();
			m_offsetLimitRelStopAutoListArray.DefaultValue = null;
			m_offsetLimitRelStopAutoListArray.Key = prefix + "OffsetLimitRelStopAutoListArray";
			m_offsetLimitRelStopAutoListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetLimitRelStopAutoListArray[i].ElementType = new BooleanParameter();
			}
			m_offsetLimitRelStopAutoListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetLimitRelStopAutoListArray,
				GetScpi(
					"[:SENSe]:SEMask:OFFSet<2>:LIST:STOP:RCARrier:COUPle", isInner));

			SemUtilities.SetOffsetList( m_offsetLimitRelStopAutoListArray[0], m_offsetLimitRelStopAutoArrayBTS );
			SemUtilities.SetOffsetList( m_offsetLimitRelStopAutoListArray[1], m_offsetLimitRelStopAutoArrayMS );

			// OFFSET LIMIT FAIL MASK
			m_offsetLimitFailMaskArrayBTS =
				EnumParameterArray<FailMask>.EasyCreateEnumParameterArray( FailMask.FailAll, true );
			// BTS offsets default to FailAll.
			m_offsetLimitFailMaskArrayBTS.DefaultValue = FailMask.FailAll;
			m_offsetLimitFailMaskArrayBTS.Key = prefix + "OffsetLimitFailMaskBTS";
			m_offsetLimitFailMaskArrayBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetLimitFailMaskArrayBTS[i].Value = m_offsetLimitFailMaskArrayBTS.DefaultValue; }
			m_offsetLimitFailMaskArrayBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitFailMaskArrayMS =
				EnumParameterArray<FailMask>.EasyCreateEnumParameterArray( FailMask.FailAll, true );
			// Created with FailAll, then the default is changed to FailRelative. The loop below
			// reads the array default after this change, so each MS element starts at
			// FailRelative.
			m_offsetLimitFailMaskArrayMS.DefaultValue = FailMask.FailRelative;
			m_offsetLimitFailMaskArrayMS.Key = prefix + "OffsetLimitFailMaskMS";
			m_offsetLimitFailMaskArrayMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{ m_offsetLimitFailMaskArrayMS[i].Value = m_offsetLimitFailMaskArrayMS.DefaultValue; }
			m_offsetLimitFailMaskArrayMS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetLimitFailMaskListArray = new ListParameterArray();
			// This list array has a default of FailRelative, where the other list arrays use null.
			m_offsetLimitFailMaskListArray.DefaultValue = FailMask.FailRelative;
			m_offsetLimitFailMaskListArray.Key = prefix + "OffsetLimitFailMaskListArray";
			m_offsetLimitFailMaskListArray.Size = 2;
			for ( int i = 0; i < 2; i++ )
			{
				m_offsetLimitFailMaskListArray[i].ElementType = new EnumParameter<FailMask>( true, null );
			}
			m_offsetLimitFailMaskListArray.SaveRecallType = SaveRecallType.None;
			SetScpiCommand(
				m_offsetLimitFailMaskListArray,
				GetScpi(
					"[:SENSe]:SEMask:OFFSet<2>:LIST:TEST", isInner));

			SemUtilities.SetOffsetList( m_offsetLimitFailMaskListArray[0], m_offsetLimitFailMaskArrayBTS );
			SemUtilities.SetOffsetList( m_offsetLimitFailMaskListArray[1], m_offsetLimitFailMaskArrayMS );

			// OFFSET FREQ DEFINE
			Enum offsetFreqDefineArrayEnum =
				isInner ? (Enum)InnerOffsetFreqDefineType.Absolute : (Enum)OffsetFreqDefineType.Delta;
			// The enum value's runtime type decides the array's type:
			// InnerOffsetFreqDefineType.Absolute for inner and OffsetFreqDefineType.Delta for
			// outer.
			m_offsetFreqDefineArray =
				EnumParameterArray.EasyCreateEnumParameterArray( offsetFreqDefineArrayEnum, true );
			m_offsetFreqDefineArray.DefaultValue = offsetFreqDefineArrayEnum;
			// Fixed at two elements, independent of numberOfOffsets. Both elements get the default
			// and value explicitly below.
			m_offsetFreqDefineArray.Size = 2;
			m_offsetFreqDefineArray.DisabledErrorMessage = "";
			m_offsetFreqDefineArray.Key = prefix + "OffsetFreqDefineArray";
			m_offsetFreqDefineArray[0].DefaultValue = offsetFreqDefineArrayEnum;
			m_offsetFreqDefineArray[0].Value = offsetFreqDefineArrayEnum;
			m_offsetFreqDefineArray[1].DefaultValue = offsetFreqDefineArrayEnum;
			m_offsetFreqDefineArray[1].Value = offsetFreqDefineArrayEnum;
			m_offsetFreqDefineArray.SaveRecallType = SaveRecallType.SequenceType;
			// The command sits directly on this array, with no list array. For outer it becomes
			// "[:SENSe]:SEMask:OFFSet<2>[:OUTer]:TYPE".
			SetScpiCommand( m_offsetFreqDefineArray, GetScpi( "[:SENSe]:SEMask:OFFSet<2>:TYPE", isInner ) );

			// OFFSET MEAS UNCAL
			m_offsetMeasUncalArrayBTS = new BooleanParameterArray();
			m_offsetMeasUncalArrayBTS.DefaultValue = false;
			m_offsetMeasUncalArrayBTS.Key = prefix + "OffsetMeasUncalArrayBTS";
			// One more flag than there are offsets; for example, six offsets give seven flags.
			// Neither uncal array is saved.
			m_offsetMeasUncalArrayBTS.Size = numberOfOffsets + 1;
			m_offsetMeasUncalArrayBTS.SaveRecallType = SaveRecallType.None;
			m_offsetMeasUncalArrayMS = new BooleanParameterArray();
			m_offsetMeasUncalArrayMS.DefaultValue = false;
			m_offsetMeasUncalArrayMS.Key = prefix + "OffsetMeasUncalArrayMS";
			m_offsetMeasUncalArrayMS.Size = numberOfOffsets + 1;
			m_offsetMeasUncalArrayMS.SaveRecallType = SaveRecallType.None;

			// OFFSET RBW FILTER TYPE
			m_offsetRbwFilterTypeBTS =
				EnumParameterArray<FilterType>.EasyCreateEnumParameterArray( FilterType.Gaussian, true );
			// Every offset of both kinds starts with a Gaussian filter. Neither filter-type array
			// is saved or given a SCPI command.
			m_offsetRbwFilterTypeBTS.DefaultValue = FilterType.Gaussian;
			m_offsetRbwFilterTypeBTS.DisabledErrorMessage = "";
			m_offsetRbwFilterTypeBTS.Key = prefix + "OffsetResolutionBWFilterTypeBTS";
			m_offsetRbwFilterTypeBTS.Size = numberOfOffsets;
			m_offsetRbwFilterTypeBTS.SaveRecallType = SaveRecallType.None;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetRbwFilterTypeBTS[i].DefaultValue = FilterType.Gaussian;
				m_offsetRbwFilterTypeBTS[i].Value = FilterType.Gaussian;
			}
			m_offsetRbwFilterTypeMS =
				EnumParameterArray<FilterType>.EasyCreateEnumParameterArray( FilterType.Gaussian, true );
			m_offsetRbwFilterTypeMS.DefaultValue = FilterType.Gaussian;
			m_offsetRbwFilterTypeMS.DisabledErrorMessage = "";
			m_offsetRbwFilterTypeMS.Key = prefix + "OffsetResolutionBWFilterTypeMS";
			m_offsetRbwFilterTypeMS.Size = numberOfOffsets;
			m_offsetRbwFilterTypeMS.SaveRecallType = SaveRecallType.None;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetRbwFilterTypeMS[i].DefaultValue = FilterType.Gaussian;
				m_offsetRbwFilterTypeMS[i].Value = FilterType.Gaussian;
			}

			// OFFSET RBW FILTER TYPE AUTO SENSE TO GAUSSIAN
			m_offsetRbwFilterTypeAutoSenseToGaussian = new BooleanParameter();
			// This key has no prefix, so inner and outer factories use the same key text for this
			// flag.
			m_offsetRbwFilterTypeAutoSenseToGaussian.Key =
				"OffsetResolutionBWFilterTypeAutoSenseToGaussian";
			m_offsetRbwFilterTypeAutoSenseToGaussian.DefaultValue = false;
			m_offsetRbwFilterTypeAutoSenseToGaussian.Value =
				m_offsetRbwFilterTypeAutoSenseToGaussian.DefaultValue;
			m_offsetRbwFilterTypeAutoSenseToGaussian.SaveRecallType = SaveRecallType.None;


			// OFFSET SWEEP TYPE
			m_offsetSweepTypeBTS =
				EnumParameterArray<SemSweepType>.EasyCreateEnumParameterArray( SemSweepType.Swept, true );
			// Sweep type defaults to Swept for every offset.
			m_offsetSweepTypeBTS.DefaultValue = SemSweepType.Swept;
			m_offsetSweepTypeBTS.Key = prefix + "OffsetSweepTypeBTS";
			m_offsetSweepTypeBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				// When the platform reports that the LO cannot sweep, every sweep type element
				// starts disabled, with the same default enable state.
				m_offsetSweepTypeBTS[i].DefaultEnableState = loCanSweep;
				m_offsetSweepTypeBTS[i].Enabled = loCanSweep;
			}
			m_offsetSweepTypeBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetSweepTypeMS =
				EnumParameterArray<SemSweepType>.EasyCreateEnumParameterArray( SemSweepType.Swept, true );
			m_offsetSweepTypeMS.DefaultValue = SemSweepType.Swept;
			m_offsetSweepTypeMS.Key = prefix + "OffsetSweepTypeMS";
			m_offsetSweepTypeMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetSweepTypeMS[i].DefaultEnableState = loCanSweep;
				m_offsetSweepTypeMS[i].Enabled = loCanSweep;
			}
			m_offsetSweepTypeMS.SaveRecallType = SaveRecallType.SequenceType;

			// OFFSET SWEEP TYPE AUTO
			m_offsetSweepTypeAutoBTS = new BooleanParameterArray();
			// Sweep type auto defaults to true, and its enable state follows loCanSweep in the
			// same way.
			m_offsetSweepTypeAutoBTS.DefaultValue = true;
			m_offsetSweepTypeAutoBTS.Key = prefix + "OffsetSweepTypeAutoBTS";
			m_offsetSweepTypeAutoBTS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetSweepTypeAutoBTS[i].DefaultEnableState = loCanSweep;
				m_offsetSweepTypeAutoBTS[i].Enabled = loCanSweep;
			}
			m_offsetSweepTypeAutoBTS.SaveRecallType = SaveRecallType.SequenceType;
			m_offsetSweepTypeAutoMS = new BooleanParameterArray();
			m_offsetSweepTypeAutoMS.DefaultValue = true;
			m_offsetSweepTypeAutoMS.Key = prefix + "OffsetSweepTypeAutoMS";
			m_offsetSweepTypeAutoMS.Size = numberOfOffsets;
			for ( var i = 0; i < numberOfOffsets; i++ )
			{
				m_offsetSweepTypeAutoMS[i].DefaultEnableState = loCanSweep;
				m_offsetSweepTypeAutoMS[i].Enabled = loCanSweep;
			}
			m_offsetSweepTypeAutoMS.SaveRecallType = SaveRecallType.SequenceType;

			// Built only for outer offsets; the inner factory leaves both fields null.
			if ( !isInner )
			{
				// StartAndStopOffsetFreq--Beginning offset frequency to show SEM left offset at negative frequency
				// Should not be included for inner offset
				m_startAndStopOffsetFreq = new FrequencyParameter();
				// The default is 100, and the value is set to match. This parameter is not saved.
				m_startAndStopOffsetFreq.DefaultValue = 100;
				m_startAndStopOffsetFreq.Value = m_startAndStopOffsetFreq.DefaultValue;
				m_startAndStopOffsetFreq.Key = "StartAndStopOffsetFreq";
				m_startAndStopOffsetFreq.SaveRecallType = SaveRecallType.None;

				// OFFSET MAX SPAN (MAX value of the upper offset side)
				m_offsetMaxSpan = new FrequencyParameter();
				// The default is 0. Unlike the start/stop offset frequency, it is saved with
				// SequenceType, and its key carries no prefix.
				m_offsetMaxSpan.DefaultValue = 0.0D;
				m_offsetMaxSpan.Key = "MaxSpanUpperSide";
				m_offsetMaxSpan.SaveRecallType = SaveRecallType.SequenceType;
			}
			
			// INNER Parameters
			if (isInner)
			{
				// INNER OFFSET CUMULATE MASK ENABLE
				CreateInnerCumulateMaskEnable();

				// INNER OFFSET CUMULATE MASK STOP FREQUENCY
				CreateInnerCumulateMaskStopFreq();
			}
		}

		#region Helpers
		/// <summary>
		/// Inserts the inner or outer node right after "OFFSet&lt;2&gt;". Every call in this class
		/// passes a path containing that marker.
		/// </summary>
		private string GetScpi(string originalScpi, bool isInner)
		{
			// In SCPI notation, square brackets mark an optional node, so outer commands also work
			// without ":OUTer".
			string innerOuterLink = "[:OUTer]";
			if (isInner)
			{
				// The inner node has no brackets, so inner commands must spell ":INNer".
				innerOuterLink = ":INNer";
			}
			// "OFFSet<2>" is 9 characters, so the insert point falls right after the marker. For
			// "[:SENSe]:SEMask:OFFSet<2>:LIST:STATe", the marker starts at 16, giving 25. If the
			// marker were absent, IndexOf returns -1 and the index would be 8.
			int scpiInsertIndex = originalScpi.IndexOf("OFFSet<2>") +
			                     "OFFSet<2>".Length;
			// For example, ":LIST:STATe" stays after the inserted node, giving
			// "[:SENSe]:SEMask:OFFSet<2>[:OUTer]:LIST:STATe".
			string newScpi = originalScpi.Substring(0, scpiInsertIndex) +
			                 innerOuterLink + originalScpi.Substring(scpiInsertIndex);

			return newScpi;
		}
		#endregion

		#region Inner Offset parameters
		/// <summary>
		/// Creates the boolean parameter array containing the InnerCumulateMaskEnable parameters
		/// </summary>
		void CreateInnerCumulateMaskEnable()
		{
			// Called only for inner factories, after all other parameters exist.
			_innerCumulateMaskEnable = new BooleanParameterArray();
			// The key has no prefix; the word Inner is already in the text.
			_innerCumulateMaskEnable.Key = "InnerCumulateMaskEnable";
			_innerCumulateMaskEnable.DefaultValue = true;
			// Fixed at two elements, not numberOfOffsets.
			_innerCumulateMaskEnable.Size = 2;


			// Looping to Size keeps the value initialisation matched to the element count.
			for ( var i = 0; i < _innerCumulateMaskEnable.Size; i++ )
			{
				_innerCumulateMaskEnable[i].Value = _innerCumulateMaskEnable.DefaultValue;
			}

			_innerCumulateMaskEnable.SaveRecallType = SaveRecallType.SequenceType;
			// The inner path is written out directly rather than built by GetScpi. The command is
			// attached to this array itself, with no list array.
			SetScpiCommand( _innerCumulateMaskEnable, "[:SENSe]:SEMask:OFFSet<2>:INNer:CMASk[:STATe]" );
		}

		/// <summary>
		/// Creates the frequency parameter array containing the inner cumulative mask stop frequencies.
		/// </summary>
		void CreateInnerCumulateMaskStopFreq()
		{
			// Fixed at two elements and saved with SequenceType.
			_innerCumulateMaskStopFreq = new FrequencyParameterArray();
			_innerCumulateMaskStopFreq.Key = "InnerCumulateMaskStopFreq";
			_innerCumulateMaskStopFreq.SaveRecallType = SaveRecallType.SequenceType;
			// The range is 0 to 5e8 and the default is 10.5E6.
			_innerCumulateMaskStopFreq.MaximumValue = 5e8;
			_innerCumulateMaskStopFreq.MinimumValue = 0;
			_innerCumulateMaskStopFreq.DefaultValue = 10.5E6;
			_innerCumulateMaskStopFreq.Size = 2;

			// Common accuracy for cumulative mask stop frequencies
			Accuracy cumulativeMaskFreqAccuracy = AccuracyFactory.Complex( 9, 0 );

			// Using Resolution Bandwidth StepProviders:
			INumericStepProvider rbwRpgProvider = new DigitStepProvider( 3 );
			// RPG uses a three-digit provider and knob stepping uses SixPPD. Both, like the
			// accuracy object, are single instances shared by the two elements.
			INumericStepProvider rbwStepProvider = new SixPPDStepProvider();

			for ( var i = 0; i < _innerCumulateMaskStopFreq.Size; i++ )
			{
				// Both elements share the label "Stop Freq" and start at the array default.
				_innerCumulateMaskStopFreq[i].DisplayName = "Stop Freq";
				_innerCumulateMaskStopFreq[i].Value = _innerCumulateMaskStopFreq.DefaultValue;
				_innerCumulateMaskStopFreq[i].Accuracy = cumulativeMaskFreqAccuracy;
				_innerCumulateMaskStopFreq[i].RpgProvider = rbwRpgProvider;
				_innerCumulateMaskStopFreq[i].StepProvider = rbwStepProvider;
			}
			// Like the enable flag, this array carries its own hard-coded inner SCPI path.
			SetScpiCommand( _innerCumulateMaskStopFreq, "[:SENSe]:SEMask:OFFSet<2>:INNer:CMASk:FREQuency:STOP" );
		}
		#endregion
	}
}
