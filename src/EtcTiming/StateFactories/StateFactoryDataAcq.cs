/*
 * Creates the timing measurement's acquisition settings and result values as dictionary parameters
 * and binds the settings to SCPI commands. The constructor first builds the result parameters,
 * which allow NaN and carry unit suffixes. It then builds the symbol rate, result length and
 * points-per-symbol settings with their ranges and defaults. The two preamp parameters are taken
 * from the passed dictionary when present and created only when missing. Initialize then registers
 * the commands, and SetupMac later reads these same keys to configure the MAC object.
 */
using Keysight.SA.Data;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.EtcTiming.StateFactories;
using BriroDor.Types;


namespace BriroDor.Measurements.EtcTiming.StateFactories
{
	[DesignerCategoryAttribute("")]
	public class StateFactoryDataAcq : StateFactoryBase
	{
		private IEnumParameter _InternalPreampBand;
		private IBooleanParameter _InternalPreampOnOff;
		private IIntParameter _ResultLength;
		private IIntParameter _PointsPerSymbol;
		private IFrequencyParameter _SymbolRate;
		private IDoubleParameter _Threshold;
		private IDoubleParameter _TimeRatio;
		private IDoubleParameter _AmplitudeRatio;
		private IDoubleParameter _AmplitudeRatioDB;
		private IDoubleParameter _ModulationIndexInner;
		private IDoubleParameter _ModulationIndexOuter;
		private IDoubleParameter _OnOffRatioInnerDB;
		private IDoubleParameter _OnOffRatioOuterDB;
		private IDoubleParameter _PeakPower_dBm;

		/// <summary>
		/// The data dictionary is used only to look up the existing preamp parameters.
		/// </summary>
		public StateFactoryDataAcq(IDataDictionary data) : base("StateFactoryDataAcq")
		{
			_Threshold = new DoubleParameter();
			_Threshold.Key = "TIM_Threshold";
			// The result values allow NaN and get no range, default or SCPI command here.
			_Threshold.NanAllowed = true;
			_Threshold.FormattedValueSuffix = " V";

			_TimeRatio = new DoubleParameter();
			_TimeRatio.Key = "TIM_TimeRatio";
			_TimeRatio.NanAllowed = true;

			_AmplitudeRatio = new DoubleParameter();
			_AmplitudeRatio.Key = "TIM_AmplitudeRatio";
			_AmplitudeRatio.NanAllowed = true;

            _AmplitudeRatioDB = new DoubleParameter();
            _AmplitudeRatioDB.Key = "TIM_AmplitudeRatioDB";
            _AmplitudeRatioDB.NanAllowed = true;

            _ModulationIndexInner = new DoubleParameter();
			_ModulationIndexInner.Key = "TIM_ModulationIndexInner";
			_ModulationIndexInner.NanAllowed = true;

			_ModulationIndexOuter = new DoubleParameter();
			_ModulationIndexOuter.Key = "TIM_ModulationIndexOuter";
			_ModulationIndexOuter.NanAllowed = true;

			_OnOffRatioInnerDB = new DoubleParameter();
			_OnOffRatioInnerDB.Key = "TIM_OnOffRatioInnerDB";
			_OnOffRatioInnerDB.NanAllowed = true;
			_OnOffRatioInnerDB.FormattedValueSuffix = " dB";

			_OnOffRatioOuterDB = new DoubleParameter();
			_OnOffRatioOuterDB.Key = "TIM_OnOffRatioOuterDB";
			_OnOffRatioOuterDB.NanAllowed = true;
			_OnOffRatioOuterDB.FormattedValueSuffix = " dB";

			_PeakPower_dBm = new DoubleParameter();
			_PeakPower_dBm.Key = "TIM_PeakPower_dBm";
			_PeakPower_dBm.NanAllowed = true;
			_PeakPower_dBm.FormattedValueSuffix = " dBm";

			_SymbolRate = new FrequencyParameter();
			_SymbolRate.Key = "TIM_SymbolRate";
			// Unlike the results, the symbol rate rejects NaN and is limited to 1.024–4.096 MHz,
			// starting at 2.048 MHz.
			_SymbolRate.NanAllowed = false;
			_SymbolRate.DefaultValue = 2048000.0;
			_SymbolRate.Value = _SymbolRate.DefaultValue;
			_SymbolRate.MinValue = 1024000.0;
			_SymbolRate.MaxValue = 4096000.0;
			_SymbolRate.Precision = new Keysight.Ccl.Api.UI.Precision(4, 4);

            _SymbolRate.SaveRecallType = SaveRecallType.Volatile;
			_SymbolRate.DisplayName = "Symbol Rate";

			_ResultLength = new IntParameter();
			_ResultLength.Key = "TIM_ResultLength";
			_ResultLength.FormattedValueSuffix = " symbols";
			// Result length runs from 5 to 50 symbols with a default of 30, and SetupMac passes it
			// to the MAC ResultLength.
			_ResultLength.MinValue = 5;
			_ResultLength.MaxValue = 50;
			_ResultLength.DefaultValue = 30;
			_ResultLength.Value = _ResultLength.DefaultValue;
            _ResultLength.SaveRecallType = SaveRecallType.Volatile;
			_ResultLength.DisplayName = "Result Length";

			_PointsPerSymbol = new IntParameter();
			_PointsPerSymbol.Key = "TIM_PointsPerSymbol";
			_PointsPerSymbol.FormattedValueSuffix = "";
			// Points per symbol runs from 2 to 50 and defaults to the maximum. SetupMac passes it
			// on as SamplesPerSymbol, so the defaults give 30 symbols of 50 samples each.
			_PointsPerSymbol.MinValue = 2;
			_PointsPerSymbol.MaxValue = 50;
			_PointsPerSymbol.DefaultValue = 50;
			_PointsPerSymbol.Value = _PointsPerSymbol.DefaultValue;
			_PointsPerSymbol.SaveRecallType = SaveRecallType.Volatile;
			_PointsPerSymbol.DisplayName = "Points Per Symbol";

			//Internal Preamp On/off and Internal Preamp Band already exist, use what we have
			_InternalPreampOnOff = data.SafeGetIfExists<IBooleanParameter>("Internal Preamp");
			// A reused preamp parameter keeps its own default and value. Only a newly created one
			// is set to off, given a disabled message and made volatile.
			if(_InternalPreampOnOff == null)
			{
				_InternalPreampOnOff = new BooleanParameter();
				_InternalPreampOnOff.Key = "Internal Preamp";
				_InternalPreampOnOff.DefaultValue = false;
				_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.DisabledTraceTitleDisplay);
				_InternalPreampOnOff.Value = _InternalPreampOnOff.DefaultValue;
				_InternalPreampOnOff.SaveRecallType = SaveRecallType.Volatile;
			}

			_InternalPreampBand = data.SafeGetIfExists<IEnumParameter>("Internal Preamp Band");		
			// A new band parameter defaults to LowBand, which SetupMac maps to PreAmpMode.LowBand
			// when the preamp is on.
			if(_InternalPreampBand == null)
			{
				_InternalPreampBand = new EnumParameter<PreampBand>(true, null);
				_InternalPreampBand.Key = "Internal Preamp Band";
				_InternalPreampBand.DefaultValue = PreampBand.LowBand;
				_InternalPreampBand.Value = _InternalPreampBand.DefaultValue;
				_InternalPreampBand.SaveRecallType = SaveRecallType.Volatile;																
			}

			Initialize();
		}

		private void Initialize()
		{
			// Every command below except the preamp commands begins with this node. The preamp
			// commands use the standard sense root.
			string node = "[:SENSe]:TIMing";
			SetupScpiCommand(node);
		}

		protected void SetupScpiCommand(string node)
		{
			SetScpiCommand(_InternalPreampOnOff, "[:SENSe]:POWer[:RF]:GAIN[:STATe]", true, true);
			SetScpiCommand(_InternalPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND", true, true);
			// Each timing setting gets a primary command and an alias. With node [:SENSe]:TIMing,
			// result length answers to both [:SENSe]:TIMing:RLENgth and
			// [:SENSe]:TIMing:RESultlength.
			SetScpiCommand(_ResultLength, node + ":RLENgth", true, true);
			SetScpiCommandAlias(_ResultLength, node + ":RESultlength", true, true);
			SetScpiCommand(_SymbolRate, node + ":SRATe", true, true);
			SetScpiCommandAlias(_SymbolRate, node + ":SYMBolrate", true, true);
			SetScpiCommand(_PointsPerSymbol, node + ":PPSYmbol", true, true);
			SetScpiCommandAlias(_PointsPerSymbol, node + ":POINtspersym", true, true);
		}
	}
}
