using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Msr
{
	/// <summary>
	/// MSR Shared Carrier Params.
	/// 
	/// <para>
	/// MSR methodology is to create data objects in a state factory, do SCPI linkage in state factory,
	/// then hook up the UI in a user interface presenter. In other measurements the three aspects tend
	/// to be more intertwined.
	/// </para>
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class MsrSharedCarrierParamsStateFactory : StateFactoryBase
	{
		/// <summary>
		/// RefCarrierScpiString
		/// </summary>
		public const string RefCarrierScpiString = "[:SENSe]:CARRier<>:REFerence";

		/// <summary>
		/// CarrierRefFreqDefVal
		/// </summary>
		public const double CarrierRefFreqDefVal = 1.0e9;

		// shared carrier params
		private IFrequencyParameter _refCarrierFreq;

		// others
		private readonly Hashtable _platformDB;

		/// <summary>
		/// CC dictionary wrapper.
		/// </summary>
		/// <param name="measBase">Measurement Base</param>
		public MsrSharedCarrierParamsStateFactory(MeasurementBase measBase)
			: this(measBase.DataDictionary)
		{
		}

		/// <summary>
		/// Dictionary wrapper.
		/// </summary>
		/// <param name="dic">Dictionary</param>
		public MsrSharedCarrierParamsStateFactory(IDataDictionary dic)
			: base("MsrSharedCarrierParamsStateFactory")
		{
			// With a null dictionary the platform database stays null. The debug assert then
			// fires, but construction goes on.
			if (dic != null)
				_platformDB = dic.SafeGet<Hashtable>("PlatformDatabase");

			AssertUtil.DebugAssert("Platform DB is null.", _platformDB != null);

			CreateDataObjects();
		}

		/// <summary>
		/// Create the data objects
		/// </summary>
		protected void CreateDataObjects()
		{
			var stepFactory = StepFactory.Fixed(5.0e6);
			var rpgFactory = StepFactory.Fixed(5000);

			// -------------
			_refCarrierFreq = new FrequencyParameter();
			_refCarrierFreq.Key = "CarrierRefFreq";
			// The frequency gets a 5 MHz step and a 5 kHz knob increment.
			_refCarrierFreq.SaveRecallType = 22;
			_refCarrierFreq.FormatString = "{0:A13}Hz";
			_refCarrierFreq.DisplayName = "Carrier Ref Freq";
			_refCarrierFreq.Accuracy =Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12,0);
			_refCarrierFreq.StepProvider = stepFactory;
			_refCarrierFreq.RpgProvider = rpgFactory;
			_scpiExtender.SetScpiCommand(_refCarrierFreq, RefCarrierScpiString);
			_scpiExtender.SetScpiQuery(_refCarrierFreq, RefCarrierScpiString);
			// update max/min
			FreqAdjUtilities.OffsetMaxValueFromDbMax(_refCarrierFreq, _platformDB, 5.0);
			FreqAdjUtilities.OffsetMinValueFromDbMin(_refCarrierFreq, _platformDB, 5.0);
			var refCarrierFreq = CarrierRefFreqDefVal;
			// The 1 GHz default is snapped to a valid RF center frequency for this platform before
			// it becomes both default and value, so the preset value is always one the hardware
			// accepts.
			refCarrierFreq = FreqAdjUtilities.SnapToValidRFCenterFreq(refCarrierFreq, _platformDB);
			FreqAdjUtilities.InitializeDefaultAndValue(_refCarrierFreq, refCarrierFreq, SignalInput.RFInput);
		}
	}

	/// <summary>
	/// Parameters for MSR Harmonic/Spurious measurement configuration.
	/// </summary>
	public class FormatParameterCommonStateFactory : StateFactoryBase
	{
		#region Fields
		/// <summary>
		/// phase noise optimization value
		/// </summary>
		private IIntParameter _phaseNoiseOptimization;
		#endregion Fields

		/// <summary>
		/// Scpi Extender
		/// </summary>
		public ScpiExtender ScpiExtender
		{
			get { return _scpiExtender; }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="scpiRoot"></param>
		/// <param name="formatName"></param>
		public FormatParameterCommonStateFactory(IDataDictionary data, string scpiRoot, string formatName)
			: base("FormatParameterCommonStateFactory" + formatName)
		{
			CreateDataObjects(data, scpiRoot);
		}

		/// <summary>
		/// Datas the objects.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="scpiHead">The scpiHead.</param>
		private void CreateDataObjects(IDataDictionary data, string scpiHead)
		{
			_phaseNoiseOptimization = new IntParameter();
			_phaseNoiseOptimization.Key = "Phase Noise Opt";
			_phaseNoiseOptimization.DisplayName = "Phase Noise Opt";
			var platformDB = (Hashtable)data["PlatformDatabase"];
			var lomapping = (BriroDor.PlatformDatabase.ILoMapping)platformDB["LOMapping"];
			// The default comes from the LO mapping's auto rule, called with argument 1. The value
			// starts at this default.
			_phaseNoiseOptimization.DefaultValue = (int)(lomapping.AutoRule_PhaseNoiseOptDefaultValue(1));
			_phaseNoiseOptimization.Value = _phaseNoiseOptimization.DefaultValue;
			_phaseNoiseOptimization.SaveRecallType = 22;
			// The upper limit is 5 with spur avoidance hardware and 3 without. The lower limit is
			// always 1.
			_phaseNoiseOptimization.MaxValue = (lomapping.HasSpurAvoidance) ? (5) : (3);
			_phaseNoiseOptimization.MinValue = (1);
			_phaseNoiseOptimization.DefaultEnableState = true;
			_phaseNoiseOptimization.Enabled = true;
			// The remote command is registered only if phase noise optimization is available now
			// or as an upgrade. Otherwise the parameter exists but has no remote access.
			if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
			{
				SetScpiCommand(_phaseNoiseOptimization, scpiHead + ":FREQuency:SYNThesis[:STATe]");
			}
		}
	}
}
