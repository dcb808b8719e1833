/*
 * Builds the parameter objects for an EVM measurement and binds some of them to SCPI commands. The
 * constructor stores the data dictionary and the platform table. It always creates the
 * analysis-subframe and result-length integers. It creates the averaging, limit-array, bandwidth,
 * IF gain, preamp and dither parameters only when the dictionary's parent is not named "MSR". It
 * then registers SCPI nodes, checking each field for null, so under an "MSR" parent only the
 * subframe and result-length nodes are registered. The five limit arrays each hold two elements
 * with their own defaults and use absolute CALCulate:EVM:LIMit paths, independent of the scpiRoot
 * argument.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Agilent.TMFramework.DataAnalysis;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;
using System.Windows.Forms;
using BriroDor.InternalSource;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.TdEvm
{
	/// <summary>
	/// An empty DesignerCategory stops the Visual Studio designer from treating this component
	/// class as designable, so it opens as code. The class keeps every created parameter in a
	/// private field; the fields stay null when the matching creation step is skipped.
	/// </summary>
	[DesignerCategory( "" )]
	public class StateFactoryEvmTdscdma : StateFactoryBase
	{
		#region Constructors

		/// <summary>
		/// The default scpiRoot "[:SENSe]:EVM" follows the SCPI convention that a bracketed node is
		/// optional, so commands built from it accept both the long and short forms. Only the
		/// averaging, analysis-subframe and result-interval nodes are prefixed with this root.
		/// </summary>
		public StateFactoryEvmTdscdma( Hashtable platform, IDataDictionary data, string scpiRoot = "[:SENSe]:EVM" ) : base( "StateFactoryEvmTdscdma" )
		{
			// Both fields must be assigned before any creation step runs, because
			// CreateDataObjects reads _data for existing averaging entries and passes
			// _platformDatabase to the information-bandwidth maximum lookup.
			_data = data;
			_platformDatabase = platform;
			// This runs for every parent, so m_analysisSubframe and m_resultInterval are never
			// null once construction finishes.
			CreateDataObjectsUsedInMsrCevm();

			// The parent is cast directly to Serialize.ISaveRecallable, so a parent that does not
			// implement it throws InvalidCastException here. The comparison is an exact,
			// case-sensitive match on "MSR"; any other name, including "msr", takes the full
			// creation path.
			if( ( ( Serialize.ISaveRecallable )_data.Parent ).Name != "MSR" )
				CreateDataObjects();

			// Registration has to come after creation, because CreateScpiNodes skips any field
			// that is still null. Reversing the order would register only nodes for objects that
			// already existed.
			CreateScpiNodes( scpiRoot );
		}

		#endregion


		#region Internal Methods

		/// <summary>
		/// Creates or reuses the averaging parameters, then builds fresh limit arrays and front-end
		/// settings. For the four averaging objects, an entry found in _data under the same key is
		/// reused instead of a new one being created. Its limits, default and current value are
		/// then overwritten the same way as for a new object, so any value held before is replaced
		/// by the default.
		/// </summary>
		private void CreateDataObjects()
		{
			// Uses "as", so an entry under this key that is not an IIntParameter leaves the field
			// null, and the casts that follow then throw NullReferenceException.
			if( _data.Contains( "Average Counter" ) )
				m_averageCounter = _data[ "Average Counter" ] as IIntParameter;
			else
			{
				// A newly created counter gets only its key here. This counter allows 0 to 8192
				// and starts at 1, and CreateScpiNodes registers no SCPI command for it.
				m_averageCounter = new IntParameter();
				( ( ISetting )m_averageCounter ).Key = "Average Counter";
			}
			( ( INumericParameter<int> )m_averageCounter ).MaxValue = 8192;
			( ( INumericParameter<int> )m_averageCounter ).MinValue = 0;
			( ( IParameter<int> )m_averageCounter ).DefaultValue = 1;
			( ( IParameter<int> )m_averageCounter ).Value = ( ( IParameter<int> )m_averageCounter ).DefaultValue;
			( ( ISetting )m_averageCounter ).SaveRecallType = SaveRecallType.MeasSpecific;

			// The average count range is 1 to 8192 and its default is 25. The RPG step of 1 and
			// the step-key increment of 10 mean that, for example, one step-key press from 25
			// gives 35.
			if( _data.Contains( "Average Number" ) )
				m_avgNumber = _data[ "Average Number" ] as IIntParameter;
			else
			{
				m_avgNumber = new IntParameter();
				( ( ISetting )m_avgNumber ).Key = "Average Number";
			}
			( ( INumericParameter<int> )m_avgNumber ).MaxValue = 8192;
			( ( INumericParameter<int> )m_avgNumber ).MinValue = 1;
			( ( IParameter<int> )m_avgNumber ).DefaultValue = 25;
			( ( IParameter<int> )m_avgNumber ).Value = ( ( IParameter<int> )m_avgNumber ).DefaultValue;
			( ( ISetting )m_avgNumber ).SaveRecallType = SaveRecallType.MeasSpecific;
			( ( IDataObject )m_avgNumber ).DisplayName = "Average Number";
            ( ( INumericParameter )m_avgNumber ).RpgProvider = new ConstantStepProvider( 1 );
            ( ( INumericParameter )m_avgNumber ).StepProvider = new ConstantStepProvider( 10 );

			// Average State defaults to true and has WrapAround enabled, so stepping past the last
			// value cycles back to the first. It is reused from _data on the same terms as the
			// counter.
			if( _data.Contains( "Average State" ) )
				m_avgState = _data[ "Average State" ] as IBooleanParameter;
			else
			{
				m_avgState = new BooleanParameter();
                ( ( ISetting )m_avgState ).Key = "Average State";
			}
			( ( IParameter<bool> )m_avgState ).DefaultValue = true;
			( ( IParameter<bool> )m_avgState ).Value = ( ( IParameter<bool> )m_avgState ).DefaultValue;
			( ( IScpiFactoryObject )m_avgState ).DisabledErrorMessage = "";
			( ( IDataObject )m_avgState ).FormatProvider = null;
			( ( IWrapAround )m_avgState ).WrapAround = true;
			( ( ISetting )m_avgState ).SaveRecallType = SaveRecallType.MeasSpecific;

			// Average Mode is an ExpRepeatParameter pinned to Repeat. Its FormattedValue,
			// DefaultValue and Value are all set to Repeat explicitly, so a reused entry loses any
			// Exponential setting it carried.
			if( _data.Contains( "Average Mode" ) )
				m_avgMode = _data[ "Average Mode" ] as IExpRepeatParameter;
			else
			{
				// Only a newly created mode object needs its key assigned; a reused one already
				// carries "Average Mode" from the dictionary lookup.
				m_avgMode = new ExpRepeatParameter();
				( ( ISetting )m_avgMode ).Key = "Average Mode";
			}
			( ( IDataObject )m_avgMode ).FormatProvider = null;
			( ( IDataObject )m_avgMode ).FormatString = "";
			( ( IParameter )m_avgMode ).FormattedValue = "Repeat";
			( ( IWrapAround )m_avgMode ).WrapAround = true;
			( ( IParameter<ExpRepeatParameter.ExpRepeat> )m_avgMode ).DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
			( ( IParameter<ExpRepeatParameter.ExpRepeat> )m_avgMode ).Value = ExpRepeatParameter.ExpRepeat.Repeat;
			( ( ISetting )m_avgMode ).SaveRecallType = SaveRecallType.MeasSpecific;

			// RMS limit array under the key "EMS EVM", with two elements limited to 0 to 100 and
			// shown with one decimal and a "%" suffix. Element 0 defaults to 12.5 and element 1 to
			// 17.5. Each element clears EntryQuantizer first and attaches a one-decimal
			// FixedAccuracyQuantizer only after its Value is set to the default.
			m_rmsEvmArray = new DoubleParameterArray();
			( ( IScpiFactoryObject )m_rmsEvmArray ).CustomerVisible = true;
			( ( IParameterArray<double> )m_rmsEvmArray ).DefaultValue = 0;
			( ( IScpiFactoryObject )m_rmsEvmArray ).DisabledErrorMessage = "";
			( ( ISetting )m_rmsEvmArray ).Key = "EMS EVM";
			( ( INumericParameterArray<double> )m_rmsEvmArray ).MaximumValue = 100d;
			( ( INumericParameterArray<double> )m_rmsEvmArray ).MinimumValue = 0;
			( ( ISetting )m_rmsEvmArray ).SaveRecallType = SaveRecallType.MeasSpecific;
			( ( IParameterArray )m_rmsEvmArray ).Size = 2;
			( ( IFloatingPointParameter<double> )m_rmsEvmArray[ 0 ] ).Accuracy = AccuracyFactory.Fixed( 1 );
			( ( IScpiFactoryObject )m_rmsEvmArray[ 0 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_rmsEvmArray[ 0 ] ).DefaultValue = 12.5;
			( ( IScpiFactoryObject )m_rmsEvmArray[ 0 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_rmsEvmArray[ 0 ] ).DisplayName = "EMS EVM";
			( ( INumericParameter )m_rmsEvmArray[ 0 ] ).EntryQuantizer = null;
			( ( IDataObject )m_rmsEvmArray[ 0 ] ).FormatString = "{0:F1}";
			( ( IParameter )m_rmsEvmArray[ 0 ] ).FormattedValue = "12.5";
			( ( INumericParameter )m_rmsEvmArray[ 0 ] ).FormattedValueSuffix = "%";
			( ( ISetting )m_rmsEvmArray[ 0 ] ).Key = "EMS EVM 0";
			( ( IFloatingPointParameter<double> )m_rmsEvmArray[ 0 ] ).NanAllowed = false;
			( ( INumericParameter )m_rmsEvmArray[ 0 ] ).RpgProvider = new ConstantStepProvider( 0.1 );
			( ( INumericParameter )m_rmsEvmArray[ 0 ] ).StepProvider = new ConstantStepProvider( 1 );
			( ( IParameter<double> )m_rmsEvmArray[ 0 ] ).Value = ( ( IParameter<double> )m_rmsEvmArray[ 0 ] ).DefaultValue;
			( ( INumericParameter )m_rmsEvmArray[ 0 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 1 );
			( ( IFloatingPointParameter<double> )m_rmsEvmArray[ 1 ] ).Accuracy = AccuracyFactory.Fixed( 1 );
			( ( IScpiFactoryObject )m_rmsEvmArray[ 1 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_rmsEvmArray[ 1 ] ).DefaultValue = 17.5;
			( ( IScpiFactoryObject )m_rmsEvmArray[ 1 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_rmsEvmArray[ 1 ] ).DisplayName = "EMS EVM";
			( ( INumericParameter )m_rmsEvmArray[ 1 ] ).EntryQuantizer = null;
			( ( IDataObject )m_rmsEvmArray[ 1 ] ).FormatString = "{0:F1}";
			( ( IParameter )m_rmsEvmArray[ 1 ] ).FormattedValue = "17.5";
			( ( INumericParameter )m_rmsEvmArray[ 1 ] ).FormattedValueSuffix = "%";
			( ( ISetting )m_rmsEvmArray[ 1 ] ).Key = "EMS EVM 1";
			( ( IFloatingPointParameter<double> )m_rmsEvmArray[ 1 ] ).NanAllowed = false;
			( ( INumericParameter )m_rmsEvmArray[ 1 ] ).RpgProvider = new ConstantStepProvider( 0.1 );
			( ( INumericParameter )m_rmsEvmArray[ 1 ] ).StepProvider = new ConstantStepProvider( 1 );
			( ( IParameter<double> )m_rmsEvmArray[ 1 ] ).Value = ( ( IParameter<double> )m_rmsEvmArray[ 1 ] ).DefaultValue;
			( ( INumericParameter )m_rmsEvmArray[ 1 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 1 );

			// Peak limit array with a range of 0 to 200. Both elements default to 200, the top of
			// the range, and display as "200.0" with a "%" suffix. Steps are 0.1 per RPG click and
			// 1 per step key, matching the one-decimal accuracy.
			m_peakEvmArray = new DoubleParameterArray();
			( ( IScpiFactoryObject )m_peakEvmArray ).CustomerVisible = true;
			( ( IParameterArray<double> )m_peakEvmArray ).DefaultValue = 200;
			( ( IScpiFactoryObject )m_peakEvmArray ).DisabledErrorMessage = "";
			( ( ISetting )m_peakEvmArray ).Key = "Peak EVM";
			( ( INumericParameterArray<double> )m_peakEvmArray ).MaximumValue = 200d;
			( ( INumericParameterArray<double> )m_peakEvmArray ).MinimumValue = 0;
			( ( ISetting )m_peakEvmArray ).SaveRecallType = SaveRecallType.MeasSpecific;
			( ( IParameterArray )m_peakEvmArray ).Size = 2;
			( ( IFloatingPointParameter<double> )m_peakEvmArray[ 0 ] ).Accuracy = AccuracyFactory.Fixed( 1 );
			( ( IScpiFactoryObject )m_peakEvmArray[ 0 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_peakEvmArray[ 0 ] ).DefaultValue = 200d;
			( ( IScpiFactoryObject )m_peakEvmArray[ 0 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_peakEvmArray[ 0 ] ).DisplayName = "Peak EVM";
			( ( INumericParameter )m_peakEvmArray[ 0 ] ).EntryQuantizer = null;
			( ( IDataObject )m_peakEvmArray[ 0 ] ).FormatString = "{0:F1}";
			( ( IParameter )m_peakEvmArray[ 0 ] ).FormattedValue = "200.0";
			( ( INumericParameter )m_peakEvmArray[ 0 ] ).FormattedValueSuffix = "%";
			( ( ISetting )m_peakEvmArray[ 0 ] ).Key = "Peak EVM 0";
			( ( IFloatingPointParameter<double> )m_peakEvmArray[ 0 ] ).NanAllowed = false;
			( ( INumericParameter )m_peakEvmArray[ 0 ] ).RpgProvider = new ConstantStepProvider( 0.1 );
			( ( INumericParameter )m_peakEvmArray[ 0 ] ).StepProvider = new ConstantStepProvider( 1 );
			( ( IParameter<double> )m_peakEvmArray[ 0 ] ).Value = ( ( IParameter<double> )m_peakEvmArray[ 0 ] ).DefaultValue;
			( ( INumericParameter )m_peakEvmArray[ 0 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 1 );
			( ( IFloatingPointParameter<double> )m_peakEvmArray[ 1 ] ).Accuracy = AccuracyFactory.Fixed( 1 );
			( ( IScpiFactoryObject )m_peakEvmArray[ 1 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_peakEvmArray[ 1 ] ).DefaultValue = 200d;
			( ( IScpiFactoryObject )m_peakEvmArray[ 1 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_peakEvmArray[ 1 ] ).DisplayName = "Peak EVM";
			( ( INumericParameter )m_peakEvmArray[ 1 ] ).EntryQuantizer = null;
			( ( IDataObject )m_peakEvmArray[ 1 ] ).FormatString = "{0:F1}";
			( ( IParameter )m_peakEvmArray[ 1 ] ).FormattedValue = "200.0";
			( ( INumericParameter )m_peakEvmArray[ 1 ] ).FormattedValueSuffix = "%";
			( ( ISetting )m_peakEvmArray[ 1 ] ).Key = "Peak EVM 1";
			( ( IFloatingPointParameter<double> )m_peakEvmArray[ 1 ] ).NanAllowed = false;
			( ( INumericParameter )m_peakEvmArray[ 1 ] ).RpgProvider = new ConstantStepProvider( 0.1 );
			( ( INumericParameter )m_peakEvmArray[ 1 ] ).StepProvider = new ConstantStepProvider( 1 );
			( ( IParameter<double> )m_peakEvmArray[ 1 ] ).Value = ( ( IParameter<double> )m_peakEvmArray[ 1 ] ).DefaultValue;
			( ( INumericParameter )m_peakEvmArray[ 1 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 1 );

			// Rho limit array with a range of 0 to 1 and five-decimal accuracy. With "{0:F5}", the
			// default 0.5 renders as "0.50000", although FormattedValue is seeded with "0.5". The
			// RPG step of 0.00001 equals one unit in the fifth decimal, and the step key moves ten
			// times that, 0.0001.
			m_rhoArray = new DoubleParameterArray();
			( ( IScpiFactoryObject )m_rhoArray ).CustomerVisible = true;
			( ( IParameterArray<double> )m_rhoArray ).DefaultValue = 0.5;
			( ( IScpiFactoryObject )m_rhoArray ).DisabledErrorMessage = "";
			( ( ISetting )m_rhoArray ).Key = "Rho";
			( ( INumericParameterArray<double> )m_rhoArray ).MaximumValue = 1;
			( ( INumericParameterArray<double> )m_rhoArray ).MinimumValue = 0;
			( ( ISetting )m_rhoArray ).SaveRecallType = SaveRecallType.MeasSpecific;
			( ( IParameterArray )m_rhoArray ).Size = 2;
			( ( IFloatingPointParameter<double> )m_rhoArray[ 0 ] ).Accuracy = AccuracyFactory.Fixed( 5 );
			( ( IScpiFactoryObject )m_rhoArray[ 0 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_rhoArray[ 0 ] ).DefaultValue = 0.5;
			( ( IScpiFactoryObject )m_rhoArray[ 0 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_rhoArray[ 0 ] ).DisplayName = "Rho";
			( ( INumericParameter )m_rhoArray[ 0 ] ).EntryQuantizer = null;
			( ( IDataObject )m_rhoArray[ 0 ] ).FormatString = "{0:F5}";
			( ( IParameter )m_rhoArray[ 0 ] ).FormattedValue = "0.5";
			( ( ISetting )m_rhoArray[ 0 ] ).Key = "Rho 0";
			( ( IFloatingPointParameter<double> )m_rhoArray[ 0 ] ).NanAllowed = false;
			( ( INumericParameter )m_rhoArray[ 0 ] ).RpgProvider = new ConstantStepProvider( 0.00001 );
			( ( INumericParameter )m_rhoArray[ 0 ] ).StepProvider = new ConstantStepProvider( 0.0001 );
			( ( IParameter<double> )m_rhoArray[ 0 ] ).Value = ( ( IParameter<double> )m_rhoArray[ 0 ] ).DefaultValue;
			( ( INumericParameter )m_rhoArray[ 0 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 5 );
			( ( IFloatingPointParameter<double> )m_rhoArray[ 1 ] ).Accuracy = AccuracyFactory.Fixed( 5 );
			( ( IScpiFactoryObject )m_rhoArray[ 1 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_rhoArray[ 1 ] ).DefaultValue = 0.5;
			( ( IScpiFactoryObject )m_rhoArray[ 1 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_rhoArray[ 1 ] ).DisplayName = "Rho";
			( ( INumericParameter )m_rhoArray[ 1 ] ).EntryQuantizer = null;
			( ( IDataObject )m_rhoArray[ 1 ] ).FormatString = "{0:F5}";
			( ( IParameter )m_rhoArray[ 1 ] ).FormattedValue = "0.5";
			( ( ISetting )m_rhoArray[ 1 ] ).Key = "Rho 1";
			( ( IFloatingPointParameter<double> )m_rhoArray[ 1 ] ).NanAllowed = false;
			( ( INumericParameter )m_rhoArray[ 1 ] ).RpgProvider = new ConstantStepProvider( 0.00001 );
			( ( INumericParameter )m_rhoArray[ 1 ] ).StepProvider = new ConstantStepProvider( 0.0001 );
			( ( IParameter<double> )m_rhoArray[ 1 ] ).Value = ( ( IParameter<double> )m_rhoArray[ 1 ] ).DefaultValue;
			( ( INumericParameter )m_rhoArray[ 1 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 5 );

			// Relative-amplitude limit array with a range of -100 to 0, so every allowed value is
			// at or below zero. Element 0 defaults to -28 and element 1 to -21. The format string
			// "{0:F1}dB" embeds the unit in the format itself, so -28 displays as "-28.0dB" and no
			// FormattedValueSuffix is set, unlike the percent arrays.
			m_peakCdeArray = new RelativeAmplitudeParameterArray();
			( ( IScpiFactoryObject )m_peakCdeArray ).CustomerVisible = true;
			( ( IParameterArray<double> )m_peakCdeArray ).DefaultValue = 0;
			( ( IScpiFactoryObject )m_peakCdeArray ).DisabledErrorMessage = "";
			( ( ISetting )m_peakCdeArray ).Key = "Peak CDE";
			( ( INumericParameterArray<double> )m_peakCdeArray ).MaximumValue = 0;
			( ( INumericParameterArray<double> )m_peakCdeArray ).MinimumValue = -100;
			( ( ISetting )m_peakCdeArray ).SaveRecallType = SaveRecallType.MeasSpecific;
			( ( IParameterArray )m_peakCdeArray ).Size = 2;
			( ( IFloatingPointParameter<double> )m_peakCdeArray[ 0 ] ).Accuracy = AccuracyFactory.Fixed( 1 );
			( ( IScpiFactoryObject )m_peakCdeArray[ 0 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_peakCdeArray[ 0 ] ).DefaultValue = -28;
			( ( IScpiFactoryObject )m_peakCdeArray[ 0 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_peakCdeArray[ 0 ] ).DisplayName = "Peak CDE";
			( ( INumericParameter )m_peakCdeArray[ 0 ] ).EntryQuantizer = null;
			( ( IDataObject )m_peakCdeArray[ 0 ] ).FormatString = "{0:F1}dB";
			( ( IParameter )m_peakCdeArray[ 0 ] ).FormattedValue = "-28.0";
			( ( ISetting )m_peakCdeArray[ 0 ] ).Key = "Peak CDE 0";
			( ( IFloatingPointParameter<double> )m_peakCdeArray[ 0 ] ).NanAllowed = false;
			( ( INumericParameter )m_peakCdeArray[ 0 ] ).RpgProvider = new ConstantStepProvider( 0.1 );
			( ( INumericParameter )m_peakCdeArray[ 0 ] ).StepProvider = new ConstantStepProvider( 1 );
			( ( IParameter<double> )m_peakCdeArray[ 0 ] ).Value = ( ( IParameter<double> )m_peakCdeArray[ 0 ] ).DefaultValue;
			( ( INumericParameter )m_peakCdeArray[ 0 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 1 );
			( ( IFloatingPointParameter<double> )m_peakCdeArray[ 1 ] ).Accuracy = AccuracyFactory.Fixed( 1 );
			( ( IScpiFactoryObject )m_peakCdeArray[ 1 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_peakCdeArray[ 1 ] ).DefaultValue = -21;
			( ( IScpiFactoryObject )m_peakCdeArray[ 1 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_peakCdeArray[ 1 ] ).DisplayName = "Peak CDE";
			( ( INumericParameter )m_peakCdeArray[ 1 ] ).EntryQuantizer = null;
			( ( IDataObject )m_peakCdeArray[ 1 ] ).FormatString = "{0:F1}dB";
			( ( IParameter )m_peakCdeArray[ 1 ] ).FormattedValue = "-21.0";
			( ( ISetting )m_peakCdeArray[ 1 ] ).Key = "Peak CDE 1";
			( ( IFloatingPointParameter<double> )m_peakCdeArray[ 1 ] ).NanAllowed = false;
			( ( INumericParameter )m_peakCdeArray[ 1 ] ).RpgProvider = new ConstantStepProvider( 0.1 );
			( ( INumericParameter )m_peakCdeArray[ 1 ] ).StepProvider = new ConstantStepProvider( 1 );
			( ( IParameter<double> )m_peakCdeArray[ 1 ] ).Value = ( ( IParameter<double> )m_peakCdeArray[ 1 ] ).DefaultValue;
			( ( INumericParameter )m_peakCdeArray[ 1 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 1 );

			// Frequency-error limit array with a range of 0 to 2, three-decimal accuracy and a
			// "ppm" suffix. Element 0 defaults to 0.05, which "{0:F3}" renders as "0.050"; element
			// 1 defaults to 0.1. Steps are 0.001 per RPG click and 0.1 per step key.
			m_freqErrorArray = new DoubleParameterArray();
			( ( IScpiFactoryObject )m_freqErrorArray ).CustomerVisible = true;
			( ( IParameterArray<double> )m_freqErrorArray ).DefaultValue = 0;
			( ( IScpiFactoryObject )m_freqErrorArray ).DisabledErrorMessage = "";
			( ( ISetting )m_freqErrorArray ).Key = "Freq Error";
			( ( INumericParameterArray<double> )m_freqErrorArray ).MaximumValue = 2;
			( ( INumericParameterArray<double> )m_freqErrorArray ).MinimumValue = 0;
			( ( ISetting )m_freqErrorArray ).SaveRecallType = SaveRecallType.MeasSpecific;
			( ( IParameterArray )m_freqErrorArray ).Size = 2;
			( ( IFloatingPointParameter<double> )m_freqErrorArray[ 0 ] ).Accuracy = AccuracyFactory.Fixed( 3 );
			( ( IScpiFactoryObject )m_freqErrorArray[ 0 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_freqErrorArray[ 0 ] ).DefaultValue = 0.05;
			( ( IScpiFactoryObject )m_freqErrorArray[ 0 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_freqErrorArray[ 0 ] ).DisplayName = "Freq Error";
			( ( INumericParameter )m_freqErrorArray[ 0 ] ).EntryQuantizer = null;
			( ( IDataObject )m_freqErrorArray[ 0 ] ).FormatString = "{0:F3}";
			( ( IParameter )m_freqErrorArray[ 0 ] ).FormattedValue = "0.05";
			( ( INumericParameter )m_freqErrorArray[ 0 ] ).FormattedValueSuffix = "ppm";
			( ( ISetting )m_freqErrorArray[ 0 ] ).Key = "Freq Error 0";
			( ( IFloatingPointParameter<double> )m_freqErrorArray[ 0 ] ).NanAllowed = false;
			( ( INumericParameter )m_freqErrorArray[ 0 ] ).RpgProvider = new ConstantStepProvider( 0.001 );
			( ( INumericParameter )m_freqErrorArray[ 0 ] ).StepProvider = new ConstantStepProvider( 0.1 );
			( ( IParameter<double> )m_freqErrorArray[ 0 ] ).Value = ( ( IParameter<double> )m_freqErrorArray[ 0 ] ).DefaultValue;
			( ( INumericParameter )m_freqErrorArray[ 0 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 3 );
			( ( IFloatingPointParameter<double> )m_freqErrorArray[ 1 ] ).Accuracy = AccuracyFactory.Fixed( 3 );
			( ( IScpiFactoryObject )m_freqErrorArray[ 1 ] ).CustomerVisible = true;
			( ( IParameter<double> )m_freqErrorArray[ 1 ] ).DefaultValue = 0.1;
			( ( IScpiFactoryObject )m_freqErrorArray[ 1 ] ).DisabledErrorMessage = "";
			( ( IDataObject )m_freqErrorArray[ 1 ] ).DisplayName = "Freq Error";
			( ( INumericParameter )m_freqErrorArray[ 1 ] ).EntryQuantizer = null;
			( ( IDataObject )m_freqErrorArray[ 1 ] ).FormatString = "{0:F3}";
			( ( IParameter )m_freqErrorArray[ 1 ] ).FormattedValue = "0.1";
			( ( INumericParameter )m_freqErrorArray[ 1 ] ).FormattedValueSuffix = "ppm";
			( ( ISetting )m_freqErrorArray[ 1 ] ).Key = "Freq Error 1";
			( ( IFloatingPointParameter<double> )m_freqErrorArray[ 1 ] ).NanAllowed = false;
			( ( INumericParameter )m_freqErrorArray[ 1 ] ).RpgProvider = new ConstantStepProvider( 0.001 );
			( ( INumericParameter )m_freqErrorArray[ 1 ] ).StepProvider = new ConstantStepProvider( 0.1 );
			( ( IParameter<double> )m_freqErrorArray[ 1 ] ).Value = ( ( IParameter<double> )m_freqErrorArray[ 1 ] ).DefaultValue;
			( ( INumericParameter )m_freqErrorArray[ 1 ] ).EntryQuantizer = new FixedAccuracyQuantizer( 3 );

			// Information bandwidth, with its upper bound read from the platform table through
			// InfoBwUtils.GetMaxInfoBW. That call is why the constructor stores _platformDatabase
			// before creating objects. The minimum is 1 kHz and the default is 1.5 MHz, and
			// zero-decimal accuracy plus the matching quantizer keep entries to whole hertz.
			m_InfoBw = new FrequencyParameter();
			( ( ISetting )m_InfoBw ).Key = "InfoBw";
			( ( IDataObject )m_InfoBw ).FormatString = "{0:A5}Hz";
			( ( INumericParameter<double> )m_InfoBw ).MaxValue = InfoBwUtils.GetMaxInfoBW( _platformDatabase );
			( ( INumericParameter<double> )m_InfoBw ).MinValue = 1000;
			( ( IParameter<double> )m_InfoBw ).DefaultValue = 1.5e6;
			( ( IParameter<double> )m_InfoBw ).Value = ( ( IParameter<double> )m_InfoBw ).DefaultValue;
			( ( IFloatingPointParameter<double> )m_InfoBw ).Accuracy = AccuracyFactory.Fixed( 0 );
			( ( IDataObject )m_InfoBw ).DisplayName = SoftpanelResources.InfoBw;
			( ( INumericParameter )m_InfoBw ).EntryQuantizer = new FixedAccuracyQuantizer( 0 );

			// IF gain switch, off by default. FormattedValue "Off" is set before the boolean
			// value, so its text agrees with the false value.
			m_IfGainOnOff = new BooleanParameter();
			( ( IScpiFactoryObject )m_IfGainOnOff ).DisabledErrorMessage = "";
			( ( IDataObject )m_IfGainOnOff ).FormatProvider = null;
			( ( IParameter )m_IfGainOnOff ).FormattedValue = "Off";
			( ( ISetting )m_IfGainOnOff ).Key = "IFGain";
			( ( IParameter<bool> )m_IfGainOnOff ).DefaultValue = false;
			( ( IParameter<bool> )m_IfGainOnOff ).Value = false;

			// Companion automatic-IF-gain switch, on by default with FormattedValue "On". Neither
			// IF gain object receives a SCPI node in this class.
			m_IfGainAutoMan = new BooleanParameter();
			( ( IScpiFactoryObject )m_IfGainAutoMan ).DisabledErrorMessage = "";
			( ( IDataObject )m_IfGainAutoMan ).FormatProvider = null;
			( ( IParameter )m_IfGainAutoMan ).FormattedValue = "On";
			( ( ISetting )m_IfGainAutoMan ).Key = "IFGainAuto";
			( ( IParameter<bool> )m_IfGainAutoMan ).DefaultValue = true;
			( ( IParameter<bool> )m_IfGainAutoMan ).Value = true;

			// Internal preamp switch, off by default, with no range or SCPI registration here.
			m_InternalPreamp = new BooleanParameter();
			( ( ISetting )m_InternalPreamp ).Key = "Internal Preamp";
			( ( IParameter<bool> )m_InternalPreamp ).DefaultValue = false;
			( ( IParameter<bool> )m_InternalPreamp ).Value = false;

			// The EnumParameter is built with an empty member list, so the two members must be
			// added before DefaultValue and Value are set to PreampBand.Full. Otherwise the value
			// would not be one of the listed members.
			m_InternalPreampBand = new EnumParameter<PreampBand>( false, null );
			( ( ISetting )m_InternalPreampBand ).Key = "Internal Preamp Band";
			// Each EnumMemberInfo pairs a PreampBand value with a display text and an upper-case
			// token, followed by an ordering number and two flags that are true for both members.
			m_InternalPreampBand.Members.Add( new EnumMemberInfo( PreampBand.Low, "Low", "LOW", 1, true, true ) );
			m_InternalPreampBand.Members.Add( new EnumMemberInfo( PreampBand.Full, "Full", "FULL", 2, true, true ) );
			( ( IDataObject )m_InternalPreampBand ).DefaultValue = PreampBand.Full;
			( ( IDataObject )m_InternalPreampBand ).Value = PreampBand.Full;

			// ADC dither state, on by default.
			m_adcDitherState = new BooleanParameter();
			( ( ISetting )m_adcDitherState ).Key = "TD Evm AdcDitherState";
			( ( IParameter<bool> )m_adcDitherState ).DefaultValue = true;
			( ( IParameter<bool> )m_adcDitherState ).Value = ( ( IParameter<bool> )m_adcDitherState ).DefaultValue;
		}

		/// <summary>
		/// Creates the two integers that exist under every parent, including "MSR". Both are always
		/// recreated instead of being looked up in _data.
		/// </summary>
		private void CreateDataObjectsUsedInMsrCevm()
		{
			// Analysis Subframe SCPI Command (used only in Msr CEVM but not in VSA UI to mock Painted Trace)
			m_analysisSubframe = new IntParameter();
			( ( ISetting )m_analysisSubframe ).Key = "Analysis Subframe";
			( ( INumericParameter<int> )m_analysisSubframe ).MaxValue = 11;
			( ( INumericParameter<int> )m_analysisSubframe ).MinValue = 0;
			( ( IParameter<int> )m_analysisSubframe ).DefaultValue = 0;
			( ( IParameter<int> )m_analysisSubframe ).Value = ( ( IParameter<int> )m_analysisSubframe ).DefaultValue;
			( ( ISetting )m_analysisSubframe ).SaveRecallType = SaveRecallType.MeasSpecific;
			( ( IDataObject )m_analysisSubframe ).DisplayName = "Analysis Subframe";

			// Result length, counted in subframes, runs from 1 to 12 and defaults to 1, one more
			// than the analysis-subframe range of 0 to 11. For example, subframe index 11 pairs
			// with a length of 12. The key "Result Length" is registered below under RINTerval
			// with a CINTerval alias.
			m_resultInterval = new IntParameter();
			( ( ISetting )m_resultInterval ).Key = "Result Length";
			( ( INumericParameter<int> )m_resultInterval ).MaxValue = 12;
			( ( INumericParameter<int> )m_resultInterval ).MinValue = 1;
			( ( IParameter<int> )m_resultInterval ).DefaultValue = 1;
			( ( IParameter<int> )m_resultInterval ).Value = ( ( IParameter<int> )m_resultInterval ).DefaultValue;
			( ( ISetting )m_resultInterval ).SaveRecallType = SaveRecallType.MeasSpecific;
			( ( IDataObject )m_resultInterval ).DisplayName = "Result Length";
			( ( INumericParameter )m_resultInterval ).FormattedValueSuffix = "subframes";
		}

		/// <summary>
		/// Binds parameter objects to SCPI paths. Every call is guarded by a null check, so the
		/// same method serves both the full and the "MSR" construction paths. The averaging and
		/// interval nodes are built from scpiName; the five limit nodes use fixed
		/// CALCulate:EVM:LIMit paths and pass an extra false argument that the other calls do not.
		/// </summary>
		private void CreateScpiNodes( string scpiName )
		{
			// Under an "MSR" parent, CreateDataObjects never ran, so this and the following
			// averaging checks are false and no averaging commands exist.
			if( m_avgNumber != null )
				SetScpiCommand( m_avgNumber, scpiName + ":AVERage:COUNt", true, true );

			if( m_avgState != null )
				SetScpiCommand( m_avgState, scpiName + ":AVERage[:STATe]", true, true );

			if( m_avgMode != null )
				SetScpiCommand( m_avgMode, scpiName + ":AVERage:TCONtrol", true, true );

			// Used in emulate the painted trace in Measurement CEVM server side:
			if( m_analysisSubframe != null )
				SetScpiCommand( m_analysisSubframe, scpiName + ":ANALysis:SUBFrame", true, true );

			// These limit paths do not use scpiName, so a caller passing a different root still
			// gets the same CALCulate:EVM:LIMit nodes.
			if( m_rmsEvmArray != null )
				SetScpiCommand( m_rmsEvmArray, "CALCulate:EVM:LIMit<2>:RMS", true, true, false );

			if( m_peakEvmArray != null )
				SetScpiCommand( m_peakEvmArray, "CALCulate:EVM:LIMit<2>:PEAK", true, true, false );

			if( m_rhoArray != null )
				SetScpiCommand( m_rhoArray, "CALCulate:EVM:LIMit<2>:RHO", true, true, false );

			if( m_peakCdeArray != null )
				SetScpiCommand( m_peakCdeArray, "CALCulate:EVM:LIMit<2>:PCDE", true, true, false );

			if( m_freqErrorArray != null )
				SetScpiCommand( m_freqErrorArray, "CALCulate:EVM:LIMit<2>:FERRor", true, true, false );

			// Braces are needed because the primary command and its alias must be registered
			// together on the same object.
			if( m_resultInterval != null )
			{
				// The primary command is registered first and the alias afterwards, pointing at
				// the same m_resultInterval object.
				SetScpiCommand( m_resultInterval, scpiName + ":RINTerval", true, true );
				// The alias adds a second path to the same parameter, so a value written through
				// either path is read back through both.
				SetScpiCommandAlias( m_resultInterval, scpiName + ":CINTerval", true, true );
			}
		}

		#endregion


		#region Properties

		/// <summary>
		/// Storage for the ScpiExtender property.
		/// </summary>
		public ScpiExtender ScpiExtender { get { return _scpiExtender; } }

		#endregion

		#region Member data

		/// <summary>
		/// Stays null under an "MSR" parent; when created, it allows 0 to 8192 and has no SCPI
		/// node.
		/// </summary>
		private IIntParameter m_averageCounter;
		/// <summary>
		/// Average count, 1 to 8192 with a default of 25; registered under the root's
		/// AVERage:COUNt.
		/// </summary>
		private IIntParameter m_avgNumber;
		private IBooleanParameter m_avgState;
		private IExpRepeatParameter m_avgMode;

		/// <summary>
		/// Always created; integer from 0 to 11 registered under ANALysis:SUBFrame.
		/// </summary>
		private IIntParameter m_analysisSubframe;

		/// <summary>
		/// The five limit arrays are each sized to two elements, with separate defaults per
		/// element, and each is registered as one SCPI node.
		/// </summary>
		private IDoubleParameterArray m_rmsEvmArray;
		private IDoubleParameterArray m_peakEvmArray;
		private IDoubleParameterArray m_rhoArray;
		private IDoubleParameterArray m_peakCdeArray;
		private IDoubleParameterArray m_freqErrorArray;

		/// <summary>
		/// Bounds come from the platform table at creation; the object is never null after a full
		/// (non-"MSR") construction.
		/// </summary>
		private IFrequencyParameter m_InfoBw;
		private IBooleanParameter m_IfGainOnOff;
		private IBooleanParameter m_IfGainAutoMan;
		private IBooleanParameter m_InternalPreamp;
		/// <summary>
		/// Held through the non-generic IEnumParameter interface, while the generic
		/// EnumParameter&lt;PreampBand&gt; type is used only at creation.
		/// </summary>
		private IEnumParameter m_InternalPreampBand;

		/// <summary>
		/// Always created; reachable through both RINTerval and CINTerval.
		/// </summary>
		private IIntParameter m_resultInterval;

		private IBooleanParameter m_adcDitherState;

        /// <summary>
        /// Platform table passed in by the caller and used only to look up the
        /// information-bandwidth maximum.
        /// </summary>
        Hashtable _platformDatabase;
		/// <summary>
		/// Data dictionary used in two ways: its parent's name selects the construction path, and
		/// its entries supply existing averaging objects to reuse.
		/// </summary>
		IDataDictionary _data;

		#endregion
	}
}
