/*
 * Sets up the parameters of a measurement whose SCPI commands sit under the "[:SENSe]:CFWimax"
 * subtree. The constructor passes that prefix to Initialize, which builds each parameter field in
 * turn. For each one it creates the object, gives it a key, display name, limits and default,
 * copies the default into Value, picks a save/recall category and, for most parameters, binds a
 * SCPI path through the base class's SetScpiCommand. The nested enums supply the choices for the
 * enum parameters, and their ScpiName attributes carry the SCPI token for each choice. TX power,
 * TX output spectrum and modulation accuracy each get the same start burst, stop burst and
 * 36-entry burst state pattern.
 */
using System;
using System.Windows.Forms;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConfInterfaces;

using ScpiStrings = BriroDor.Measurements.ScpiStrings;
using BriroDor.Application.ResourceCatalog.files.Common;

using Keysight.Ccl.Api;

namespace BriroDor.Measurements.CombinedFixWimax
{
	/// <summary>
	///   AddIn Sense measurement state factory
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class SenseStateFactory : StateFactoryBase
	{
		#region Private datamembers

		/// <summary>
		/// Turns the RF trace on or off; it starts true and is bound to ":TRACe:RF[:ENABle]" under
		/// the node.
		/// </summary>
		private IBooleanParameter m_RFEnvelopeSelect;
		/// <summary>
		/// Holds a MeasOpt choice; unlike the other enum parameters, its members are listed by hand
		/// in Initialize.
		/// </summary>
		private IEnumParameter m_MeasMethod;
		/// <summary>
		/// Enable flag for TX power; Initialize gives it a default of true but binds no SCPI
		/// command to it.
		/// </summary>
		private IBooleanParameter m_TxPowerConfig;
		private IBooleanParameter m_TxPowerAverageState;
        /// <summary>
        /// Start and stop burst numbers for TX power, each limited to 1..36 and defaulting to 1, so
        /// by default the range covers the first burst only.
        /// </summary>
        private IIntParameter m_TxStartBurst;
        private IIntParameter m_TxStopBurst;
        /// <summary>
        /// One boolean per burst, 36 in all to match the highest burst number; only the first entry
        /// defaults to true.
        /// </summary>
        private IBooleanParameterArray m_TxPowerBurstStateArray;
        /// <summary>
        /// TX output spectrum settings follow the TX power layout: an enable flag, a 1..36
        /// start/stop burst pair and a 36-entry burst state array.
        /// </summary>
        private IBooleanParameter m_TXOutputSpectrumConfig;
        private IIntParameter m_TxOutputStartBurst;
        private IIntParameter m_TxOutputStopBurst;
        private IBooleanParameterArray m_TXOutputBurstStateArray;
        /// <summary>
        /// Modulation accuracy settings: an enable flag, burst range and state array as above, then
        /// the time window, result length, guard interval, subcarrier, tracking, equalizer and
        /// demodulation settings.
        /// </summary>
        private IBooleanParameter m_ModulationAccuracyConfig;
        private IIntParameter m_ModStartBurst;
        private IIntParameter m_ModStopBurst;
        private IBooleanParameterArray m_ModBurstStateArray;
        /// <summary>
        /// Interval, offset and both result lengths are counted in symbols, as their "symbols"
        /// suffix shows.
        /// </summary>
        private IIntParameter m_ModMeasInterval;
        private IIntParameter m_ModMeasOffset;
        private IIntParameter m_ModMaxResLength;
        private IIntParameter m_ModResLength;
        private IBooleanParameter m_ModResLengthSel;
        private ITimeParameter m_ModSearchLength;
        private IDoubleParameter m_ModSymTimeAdj;
        private IEnumParameter m_ModGuardInterval;
        private IEnumParameter m_ModSubCarrier;
        private IIntParameter m_ModSubCarrierNo;
        private IEnumParameter m_ModMirror;
        private IBooleanParameter m_ModTrackAmp;
        private IBooleanParameter m_ModTrackPhase;
        private IBooleanParameter m_ModTrackTiming;
        private IIntParameter m_ModUplinkIndex;
        private IEnumParameter m_ModFormat;
        private IEnumParameter m_ModEqTraining;

        /// <summary>
        /// Preamp on/off and band; both get a SCPI binding only when IoUtils reports an internal
        /// preamp.
        /// </summary>
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;

        /// <summary>
        /// IF gain auto flag and IF gain state, both false by default.
        /// </summary>
        private IBooleanParameter m_ifGainAuto;
        private IBooleanParameter m_ifGainState;
        #endregion
        #region Enumeration

        /// <summary>
        /// Selection values for burst information; unlike the enums below it carries no ScpiName
        /// attributes, and no parameter built in Initialize uses it.
        /// </summary>
        public enum BurstInfoSelType
        {
            AUTO,
            MAN,
            DECODE,
            AUTO_ONE
        };

		/// <summary>
		/// Choices for the measurement method; each ScpiName gives the token sent over SCPI for
		/// that member.
		/// </summary>
		public enum MeasOpt
		{
			[ScpiName("FAST")]
			FAST,
			[ScpiName("BALanced")]
			Balanced,
			[ScpiName("ACCuracy")]
			Accuracy,
			/// <summary>
			/// Speed is an alias that takes the value of FAST (0), so the two compare equal and
			/// share the "FAST" token; Initialize adds only FAST as a member, so the list has three
			/// entries.
			/// </summary>
			[ScpiName("FAST")]
			Speed = FAST,
		}

		/// <summary>
		/// Guard interval ratio choices; each member's SCPI token is spelled the same as its name.
		/// </summary>
		public enum GuardIntervalType
		{ 
			[ScpiName("R1BY32")]
			R1BY32,
			[ScpiName("R1BY16")]
			R1BY16,
			[ScpiName("R1BY8")]
			R1BY8,
			[ScpiName("R1BY4")]
			R1BY4
		}

		/// <summary>
		/// Subcarrier selection choices; the tokens use mixed case, "SINGle" and "PILot", while ALL
		/// matches its name.
		/// </summary>
		public enum SubCarrier
		{
			[ScpiName("ALL")]
            ALL,
			[ScpiName("SINGle")]
            SINGLE,
			[ScpiName("PILot")]
			PILOT
		}
		
		/// <summary>
		/// UNKNOWN has no ScpiName, unlike INVERT and NORMAL; the mirror parameter starts at
		/// NORMAL.
		/// </summary>
		public enum SpectrumType
		{ 
			[ScpiName("INVert")]
            INVERT,
			[ScpiName("NORMal")]
            NORMAL,
            UNKNOWN,
		}
		
		/// <summary>
		/// Equalizer training choices whose SCPI tokens differ from the member names: CHAN_EST maps
		/// to "SEQ" and CHAN_DATA_EST to "SDATa".
		/// </summary>
		public enum EqTraininType
		{ 
			[ScpiName("SEQ")]
			CHAN_EST,
			[ScpiName("SDATa")]
			CHAN_DATA_EST			
		}
		
		/// <summary>
		/// Demodulation formats numbered 0 to 5 from AUTO to QAM64; no member has a ScpiName
		/// attribute.
		/// </summary>
		public enum ModFormatType
		{ 
			AUTO,
			FCH,
			BPSK,
			QPSK,
			QAM16,
			QAM64,
			/// <summary>
			/// PRE is an alias of AUTO with value 0, so the two cannot be told apart once stored.
			/// </summary>
			PRE = AUTO,
		}

        #endregion

		#region Public datamembers

		/// <summary>
		///   Constructor
		/// </summary>
        /// <param name="data">state dictionary</param>
        public SenseStateFactory(
            IDataDictionary data) : base("SenseStateFactory")
		{
			// Square brackets mark an optional SCPI mnemonic, so every path built from this prefix
			// can be sent with or without the SENSe part; for example node + ":METHod" gives
			// "[:SENSe]:CFWimax:METHod", which also matches ":CFWimax:METHod".
			String node = "[:SENSe]:CFWimax";
			Initialize(node);
		}

		#endregion
		#region Private member functions

		/// <summary>
		/// Called once from the constructor, it fills each parameter field. Each block sets limits
		/// first, then the default, and then copies the default into Value, so each parameter
		/// starts at its default. The TX power enable flag and the three burst state arrays get no
		/// SetScpiCommand call here.
		/// </summary>
		private void Initialize(string node)
		{
			// 
			// RFEnvelopeSelect
			// 			
			m_RFEnvelopeSelect = new BooleanParameter();
			m_RFEnvelopeSelect.Key = "RFEnvelopeSelect";
			m_RFEnvelopeSelect.DisplayName = "RF Trace Enable";
			m_RFEnvelopeSelect.DefaultValue = true;
			m_RFEnvelopeSelect.Value = m_RFEnvelopeSelect.DefaultValue;
			m_RFEnvelopeSelect.SaveRecallType = SaveRecallType.State;
			// The trailing [:ENABle] is optional, so the command also matches ":TRACe:RF" under
			// the node.
			SetScpiCommand(m_RFEnvelopeSelect, node + ":TRACe:RF[:ENABle]");
			
			//
			// MeasMethod
			//
			m_MeasMethod = new EnumParameter<MeasOpt>(false);
			// This parameter is built with false, and its members are then added one by one with
			// display text, SCPI token and order index 0 to 2; the other enum parameters are built
			// with true and get no Members calls.
			m_MeasMethod.Key = "MeasMethod";
			m_MeasMethod.DefaultValue = MeasOpt.FAST;
			m_MeasMethod.DisplayName = "Meas Method";
			// The display text differs from the member name here: FAST is shown as "Best Speed"
			// and Accuracy as "Best Accuracy".
			m_MeasMethod.Members.Add(new EnumMemberInfo(MeasOpt.FAST, "Best Speed", "FAST", 0, true, true));
			m_MeasMethod.Members.Add(new EnumMemberInfo(MeasOpt.Balanced, "Balanced", "BALanced", 1, true, true));
			m_MeasMethod.Members.Add(new EnumMemberInfo(MeasOpt.Accuracy, "Best Accuracy", "ACCuracy", 2, true, true));
			m_MeasMethod.SaveRecallType = SaveRecallType.State;
			m_MeasMethod.Value = m_MeasMethod.DefaultValue;
            // Two extra true arguments are passed here, as for the TX output spectrum and
            // modulation accuracy enable flags; the other bindings use the two-argument form.
            SetScpiCommand(m_MeasMethod, node + ":METHod", true, true);
			
			// 
			// TX Power Configuration
			//             
            m_TxPowerConfig = new BooleanParameter();
			// This enable flag defaults to true, while the TX output spectrum and modulation
			// accuracy flags default to false, so by default only this one of the three is set.
			m_TxPowerConfig.DefaultValue = true;
			m_TxPowerConfig.DisplayName = "TX power Enable";
			m_TxPowerConfig.Key = "TXpowerEnable";
			m_TxPowerConfig.SaveRecallType = SaveRecallType.State;
			m_TxPowerConfig.Value = m_TxPowerConfig.DefaultValue;

			//
			// TxPowerAverageState
			// 
            m_TxPowerAverageState = new BooleanParameter();
			m_TxPowerAverageState.Key = "TxPowerAverageState";
			m_TxPowerAverageState.DisplayName = "TX Power Average State";
			m_TxPowerAverageState.DefaultValue = false;
			m_TxPowerAverageState.Value = m_TxPowerAverageState.DefaultValue;
			m_TxPowerAverageState.SaveRecallType = SaveRecallType.State;
			// TX power averaging starts off.
			SetScpiCommand(m_TxPowerAverageState, node + ":TXPower:AVERage[:STATe]");

            //
            // TX POWER START BURST
            //
            this.m_TxStartBurst = new IntParameter();
            this.m_TxStartBurst.Key = "TxPowerStartBurst";
            this.m_TxStartBurst.DisplayName = "TX Power Start Burst";
            // Burst numbers count from 1, so the limits are 1..36 rather than 0..35.
            this.m_TxStartBurst.MaxValue = 36;
            this.m_TxStartBurst.MinValue = 1;
            this.m_TxStartBurst.DefaultValue = 1;
            this.m_TxStartBurst.Value = this.m_TxStartBurst.DefaultValue;
            this.m_TxStartBurst.SaveRecallType = SaveRecallType.State;
            // Nothing in this method requires start not to exceed stop; with both at their default
            // of 1, the selected range is the single burst 1.
            this.SetScpiCommand(m_TxStartBurst, node + ":TXPower:BURSt:STARt");

            //
            // TX POWER STOP BURST
            //
            this.m_TxStopBurst = new IntParameter();
            this.m_TxStopBurst.Key = "TxPowerStopBurst";
            this.m_TxStopBurst.DisplayName = "TX Power Stop Burst";
            this.m_TxStopBurst.MaxValue = 36;
            this.m_TxStopBurst.MinValue = 1;
            this.m_TxStopBurst.DefaultValue = 1;
            this.m_TxStopBurst.Value = this.m_TxStopBurst.DefaultValue;
            this.m_TxStopBurst.SaveRecallType = SaveRecallType.State;
            this.SetScpiCommand(m_TxStopBurst, node + ":TXPower:BURSt:STOP");

            //
            // TX POWER BURST STATE ARRAY
            //
            this.m_TxPowerBurstStateArray = new BooleanParameterArray();
            this.m_TxPowerBurstStateArray.Key = "TxPowerBurstStateArray";
            // The size matches the burst maximum of 36, so burst n from the start/stop range sits
            // at index n − 1, and burst 36 is at index 35.
            this.m_TxPowerBurstStateArray.Size = 36;
            this.m_TxPowerBurstStateArray.DefaultValue = false;
            // Saved and recalled as a sweep list; only defaults are set for the array here, and no
            // Value is assigned.
            this.m_TxPowerBurstStateArray.SaveRecallType = SaveRecallType.SweepList;
            // Set default for first burst to true
            this.m_TxPowerBurstStateArray[0].DefaultValue = true;

			//
			// TX Output Spectrum Configuration
			// 
            m_TXOutputSpectrumConfig = new BooleanParameter();
			m_TXOutputSpectrumConfig.DefaultValue = false;
			m_TXOutputSpectrumConfig.DisplayName = "TX Output Spectrum Enable";
			m_TXOutputSpectrumConfig.Key = "TXOutputEnable";
			m_TXOutputSpectrumConfig.SaveRecallType = SaveRecallType.State;
			m_TXOutputSpectrumConfig.Value = m_TXOutputSpectrumConfig.DefaultValue;
			// The literal prefix here spells out the same text as node, so the path is
			// "[:SENSe]:CFWimax:TOSPectrum[:ENABle]".
			SetScpiCommand(m_TXOutputSpectrumConfig, "[:SENSe]:CFWimax:TOSPectrum[:ENABle]", true, true);

            //
            // TX OUTPUT START BURST
            //
            this.m_TxOutputStartBurst = new IntParameter();
            this.m_TxOutputStartBurst.Key = "TxOutputStartBurst";
            this.m_TxOutputStartBurst.DisplayName = "TX Output Spectrum Start Burst";
            this.m_TxOutputStartBurst.MaxValue = 36;
            this.m_TxOutputStartBurst.MinValue = 1;
            this.m_TxOutputStartBurst.DefaultValue = 1;
            this.m_TxOutputStartBurst.Value = this.m_TxOutputStartBurst.DefaultValue;
            this.m_TxOutputStartBurst.SaveRecallType = SaveRecallType.State;
            // Same 1..36 limits and default of 1 as the TX power pair, under ":TOSPectrum:BURSt".
            this.SetScpiCommand(m_TxOutputStartBurst, node + ":TOSPectrum:BURSt:STARt");

            //
            // TX OUTPUT STOP BURST
            //
            this.m_TxOutputStopBurst = new IntParameter();
            this.m_TxOutputStopBurst.Key = "TxOutputStopBurst";
            this.m_TxOutputStopBurst.DisplayName = "TX Output Spectrum Stop Burst";
            this.m_TxOutputStopBurst.MaxValue = 36;
            this.m_TxOutputStopBurst.MinValue = 1;
            this.m_TxOutputStopBurst.DefaultValue = 1;
            this.m_TxOutputStopBurst.Value = this.m_TxOutputStopBurst.DefaultValue;
            this.m_TxOutputStopBurst.SaveRecallType = SaveRecallType.State;
            this.SetScpiCommand(m_TxOutputStopBurst, node + ":TOSPectrum:BURSt:STOP");

            //
            // TX OUTPUT BURST STATE ARRAY
            //
            this.m_TXOutputBurstStateArray = new BooleanParameterArray();
            this.m_TXOutputBurstStateArray.Key = "TxOutputBurstStateArray";
            // Same 36-entry layout as the TX power array, with only the first burst on by default.
            this.m_TXOutputBurstStateArray.Size = 36;
            this.m_TXOutputBurstStateArray.DefaultValue = false;
            this.m_TXOutputBurstStateArray.SaveRecallType = SaveRecallType.State;
            // Set default for first burst to true
            this.m_TXOutputBurstStateArray[0].DefaultValue = true;

            //
            // Modulation Accuracy Configuration
            // 
            m_ModulationAccuracyConfig = new BooleanParameter();
			m_ModulationAccuracyConfig.DefaultValue = false;
			m_ModulationAccuracyConfig.DisplayName = "Mod Accuracy Enable";
			m_ModulationAccuracyConfig.Key = "ModAccuracyEnable";
			m_ModulationAccuracyConfig.SaveRecallType = SaveRecallType.State;
			m_ModulationAccuracyConfig.Value = m_ModulationAccuracyConfig.DefaultValue;
            // Uses the literal prefix, equal to node, and the same two extra flags as the method
            // and TX output spectrum bindings.
            SetScpiCommand(m_ModulationAccuracyConfig, "[:SENSe]:CFWimax:EVM[:ENABle]", true, true);
            
            //
            // MOD ACCURACY START BURST
            //
            this.m_ModStartBurst = new IntParameter();
            this.m_ModStartBurst.Key = "ModStartBurst";
            this.m_ModStartBurst.DisplayName = "Mod Accuracy Start Burst";
            this.m_ModStartBurst.MaxValue = 36;
            this.m_ModStartBurst.MinValue = 1;
            this.m_ModStartBurst.DefaultValue = 1;
            this.m_ModStartBurst.Value = this.m_ModStartBurst.DefaultValue;
            this.m_ModStartBurst.SaveRecallType = SaveRecallType.State;
            // The modulation accuracy burst pair repeats the 1..36 range under ":EVM:BURSt".
            this.SetScpiCommand(m_ModStartBurst, node + ":EVM:BURSt:STARt");

            //
            // MOD ACCURACY STOP BURST
            //
            this.m_ModStopBurst = new IntParameter();
            this.m_ModStopBurst.Key = "ModStopBurst";
            this.m_ModStopBurst.DisplayName = "Mod Accuracy Stop Burst";
            this.m_ModStopBurst.MaxValue = 36;
            this.m_ModStopBurst.MinValue = 1;
            this.m_ModStopBurst.DefaultValue = 1;
            this.m_ModStopBurst.Value = this.m_ModStopBurst.DefaultValue;
            this.m_ModStopBurst.SaveRecallType = SaveRecallType.State;
            this.SetScpiCommand(m_ModStopBurst, node + ":EVM:BURSt:STOP");

            //
            // MOD ACCURACY BURST STATE ARRAY
            //
            this.m_ModBurstStateArray = new BooleanParameterArray();
            this.m_ModBurstStateArray.Key = "ModBurstStateArray";
            this.m_ModBurstStateArray.Size = 36;
            this.m_ModBurstStateArray.DefaultValue = false;
            // Saved as a sweep list, like the TX power array.
            this.m_ModBurstStateArray.SaveRecallType = SaveRecallType.SweepList;
            // Set default for first burst to true
            this.m_ModBurstStateArray[0].DefaultValue = true;

            //
            // Mod Accuracy Search Length
            //
            m_ModSearchLength = new TimeParameter();
            m_ModSearchLength.Key = "ModSearchLength";
            m_ModSearchLength.DisplayName = "Mod Accuracy Search Length";
            // Search length spans 1 µs to 100 ms and defaults to 4.8 ms (4800E-6 s).
            m_ModSearchLength.MaxValue = 100E-3;
            m_ModSearchLength.MinValue = 1E-6;
            m_ModSearchLength.DefaultValue = 4800E-6;
            m_ModSearchLength.FormatString = "{0:A4}s";
            // The formatted value is set to a fixed text before any Value is assigned, and the
            // Value line that follows replaces it with the default.
            m_ModSearchLength.FormattedValue = "1.000s";
            m_ModSearchLength.Value = m_ModSearchLength.DefaultValue;
            m_ModSearchLength.Accuracy = AccuracyFactory.Fixed(9);
            m_ModSearchLength.SaveRecallType = SaveRecallType.State;
            // The RpgProvider uses a constant 1e-6 s step, so one step from the 4.8 ms default
            // gives 4.801 ms; StepProvider uses SixPPDStepProvider instead.
            m_ModSearchLength.RpgProvider = new ConstantStepProvider(1e-6);
            m_ModSearchLength.StepProvider = new SixPPDStepProvider();
            SetScpiCommand(m_ModSearchLength, node + ":EVM:TIME:SEARchlength");

            //
            // Mod Accuracy Meas Interval
            //
            m_ModMeasInterval = new IntParameter();
            m_ModMeasInterval.Key = "ModMeasInterval";
            m_ModMeasInterval.DisplayName = "Mod Accuracy Meas Interval";
            // Interval runs from 1 to 1680 symbols and defaults to 60.
            m_ModMeasInterval.MaxValue = 1680;
            m_ModMeasInterval.MinValue = 1;
            m_ModMeasInterval.DefaultValue = 60;
            m_ModMeasInterval.Value = m_ModMeasInterval.DefaultValue;
            m_ModMeasInterval.FormattedValueSuffix = "symbols";
            m_ModMeasInterval.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModMeasInterval, node + ":EVM:TIME:INTerval");

            //
            // Mod Accuracy Meas Offset
            //
            m_ModMeasOffset = new IntParameter();
            m_ModMeasOffset.Key = "ModMeasOffset";
            m_ModMeasOffset.DisplayName = "Mod Accuracy Meas Offset";
            // Offset allows 0 to 1679, one below the interval's upper limit of 1680; no check in
            // this method ties offset and interval together.
            m_ModMeasOffset.MaxValue = 1679;
            m_ModMeasOffset.MinValue = 0;
            m_ModMeasOffset.DefaultValue = 0;
            m_ModMeasOffset.Value = m_ModMeasOffset.DefaultValue;
            m_ModMeasOffset.FormattedValueSuffix = "symbols";
            m_ModMeasOffset.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModMeasOffset, node + ":EVM:TIME:OFFSet");
            
            //
            // Mod Accuracy Result Length
            //
            m_ModResLength = new IntParameter();
            m_ModResLength.Key = "ModResLength";
            m_ModResLength.DisplayName = "Mod Accuracy Result Length";
            // Result length and max result length share the interval's 1..1680 symbol range and
            // its default of 60.
            m_ModResLength.MaxValue = 1680;
            m_ModResLength.MinValue = 1;
            m_ModResLength.DefaultValue = 60;
            m_ModResLength.FormattedValueSuffix = "symbols";
            m_ModResLength.Value = m_ModResLength.DefaultValue;
            m_ModResLength.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModResLength, node + ":EVM:TIME:RESult:LENGth");

            //
            // Mod Accuracy Result Length State
            //
            m_ModResLengthSel = new BooleanParameter();
            m_ModResLengthSel.Key = "ModResLengthSel";
            m_ModResLengthSel.DisplayName = "Mod Accuracy Result Length State";
            m_ModResLengthSel.DefaultValue = true;
            // Value is set to the literal true, the same as its default, so automatic result
            // length starts enabled.
            m_ModResLengthSel.Value = true;
            m_ModResLengthSel.SaveRecallType = SaveRecallType.State;
            // The path is ":EVM:TIME:RESult[:STATe]:AUTO", and [:STATe] is optional.
            SetScpiCommand(m_ModResLengthSel, node + ":EVM:TIME:RESult[:STATe]:AUTO");
            
            //
            // Mod Accuracy Max Result Length
            //
            m_ModMaxResLength = new IntParameter();
            m_ModMaxResLength.Key = "ModMaxResLength";
            m_ModMaxResLength.DisplayName = "Mod Accuracy Max Result Length";
            m_ModMaxResLength.MaxValue = 1680;
            m_ModMaxResLength.MinValue = 1;
            m_ModMaxResLength.DefaultValue = 60;
            m_ModMaxResLength.FormattedValueSuffix = "symbols";
            m_ModMaxResLength.Value = m_ModMaxResLength.DefaultValue;
            m_ModMaxResLength.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModMaxResLength, node + ":EVM:TIME:RESult:MAX");

            //
            // Mod Accuracy Guard Interval
            //
			m_ModGuardInterval = new EnumParameter<GuardIntervalType>(true);
            m_ModGuardInterval.Key = "ModGuardInterval";
            m_ModGuardInterval.DisplayName = "Mod Accuracy Guard Interval";
            // Defaults to R1BY8, sent as the token "R1BY8".
            m_ModGuardInterval.DefaultValue = GuardIntervalType.R1BY8;
            m_ModGuardInterval.Value = m_ModGuardInterval.DefaultValue;
            m_ModGuardInterval.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModGuardInterval, node + ":EVM:GINTerval:RATio");

            //
            // Mod Accuracy Subcarrier
            //
			m_ModSubCarrier = new EnumParameter<SubCarrier>(true);
            m_ModSubCarrier.Key = "ModSubCarrier";
            m_ModSubCarrier.DisplayName = "Mod Accuracy Subcarrier";
            // Defaults to ALL, sent as "ALL".
            m_ModSubCarrier.DefaultValue = SubCarrier.ALL;
            m_ModSubCarrier.Value = m_ModSubCarrier.DefaultValue;
            m_ModSubCarrier.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModSubCarrier, node + ":EVM:SUBCarrier:SELect");

            //
            // Mod Accuracy Symbol Time Adjust
            //
            m_ModSymTimeAdj = new DoubleParameter();
            m_ModSymTimeAdj.Key = "ModSymTimeAdj";
            m_ModSymTimeAdj.DisplayName = "Mod Accuracy Symbol Time Adjust";
            // Only zero or negative values are allowed, from -12.5 to 0 with a "%" suffix, and the
            // default is -3.125.
            m_ModSymTimeAdj.MaxValue = 0;
            m_ModSymTimeAdj.MinValue = -12.5;
            m_ModSymTimeAdj.DefaultValue = -3.125;
            m_ModSymTimeAdj.FormattedValueSuffix = "%";
			// "{0:F3}" shows three decimals, which displays the default -3.125 in full.
			m_ModSymTimeAdj.FormatString = "{0:F3}";
			m_ModSymTimeAdj.Accuracy = AccuracyFactory.Fixed(3);
            m_ModSymTimeAdj.Value = m_ModSymTimeAdj.DefaultValue;
            // The RpgProvider steps by 0.001 and the StepProvider by 0.01; one step up from -3.125
            // gives -3.115, and 0 is the upper limit.
            m_ModSymTimeAdj.RpgProvider = new ConstantStepProvider(0.001);
            m_ModSymTimeAdj.StepProvider = new ConstantStepProvider(0.01);
            m_ModSymTimeAdj.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModSymTimeAdj, node + ":EVM:TADJust");

            // 
            // Mod Accuracy Subcarrier Number
            // 
            m_ModSubCarrierNo = new IntParameter();
            m_ModSubCarrierNo.Key = "ModSubCarrierNo";
            m_ModSubCarrierNo.DisplayName = "Mod Accuracy Subcarrier Number";
            // Subcarrier number runs from -100 to 100, so negative numbers are valid, and it
            // defaults to 1.
            m_ModSubCarrierNo.MaxValue = 100;
            m_ModSubCarrierNo.MinValue = -100;
            m_ModSubCarrierNo.DefaultValue = 1;
            m_ModSubCarrierNo.Value = m_ModSubCarrierNo.DefaultValue;
            m_ModSubCarrierNo.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModSubCarrierNo, node + ":EVM:SUBCarrier:NUMBer");

            //
            // Mod Accuracy Mirror Spectrum
            //
			m_ModMirror = new EnumParameter<SpectrumType>(true);
            m_ModMirror.Key = "ModMirror";
            m_ModMirror.DisplayName = "Mod Accuracy Mirror Spectrum";
            // Default and Value are both set to NORMAL directly, so UNKNOWN is never the starting
            // value.
            m_ModMirror.DefaultValue = SpectrumType.NORMAL;
            m_ModMirror.Value = SpectrumType.NORMAL;
            m_ModMirror.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModMirror, node + ":EVM:SPECtrum");
            
            //
            // Mod Accuracy Track Amplitude
            //
            m_ModTrackAmp = new BooleanParameter();
            m_ModTrackAmp.Key = "ModTrackAmp";
            m_ModTrackAmp.DisplayName = "Mod Accuracy Track Amplitude";
            m_ModTrackAmp.DefaultValue = false;
            m_ModTrackAmp.Value = m_ModTrackAmp.DefaultValue;
            m_ModTrackAmp.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModTrackAmp, node + ":EVM:TRACk:AMP");
            
            //
            // Mod Accuracy Track Phase
            //
            m_ModTrackPhase = new BooleanParameter();
            m_ModTrackPhase.Key = "ModTrackPhase";
            m_ModTrackPhase.DisplayName = "Mod Accuracy Track Phase";
            m_ModTrackPhase.DefaultValue = true;
            m_ModTrackPhase.Value = m_ModTrackPhase.DefaultValue;
            m_ModTrackPhase.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModTrackPhase, node + ":EVM:TRACk:PHASe");
            
            //
            // Mod Accuracy Track Timing
            //
            m_ModTrackTiming = new BooleanParameter();
            m_ModTrackTiming.Key = "ModTrackTiming";
            m_ModTrackTiming.DisplayName = "Mod Accuracy Track Timing";
            m_ModTrackTiming.DefaultValue = false;
            m_ModTrackTiming.Value = m_ModTrackTiming.DefaultValue;
            m_ModTrackTiming.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModTrackTiming, node + ":EVM:TRACk:TIMing");
            
            //
            // Mod Accuracy Equalizer Training
            //
			m_ModEqTraining = new EnumParameter<EqTraininType>(true);
            m_ModEqTraining.Key = "ModEqTraining";
            m_ModEqTraining.DisplayName = "Mod Accuracy Equalizer Training";
            // Defaults to CHAN_EST, sent as "SEQ".
            m_ModEqTraining.DefaultValue = EqTraininType.CHAN_EST;
            m_ModEqTraining.Value = m_ModEqTraining.DefaultValue;
            m_ModEqTraining.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModEqTraining, node + ":EVM:EQUalizer:TRAining");

            //
            // Mod Accuracy Modualation Format
            //
			m_ModFormat = new EnumParameter<ModFormatType>(true);
            m_ModFormat.Key = "ModFormat";
            m_ModFormat.DisplayName = "Mod Accuracy Modualation Format";
            // The AUTO default also stands for PRE, and ModFormatType has no ScpiName attributes,
            // unlike the other enums bound to EVM commands.
            m_ModFormat.DefaultValue = ModFormatType.AUTO;
            m_ModFormat.Value = m_ModFormat.DefaultValue;
            m_ModFormat.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModFormat, node + ":EVM:DEMod");
            
            //
            // Mod Accuracy Uplink Subchannel Index
            //
            m_ModUplinkIndex = new IntParameter();
            m_ModUplinkIndex.Key = "ModUplinkIndex";
            m_ModUplinkIndex.DisplayName = "Mod Accuracy Uplink Subchannel Index";
            // Uplink subchannel index runs from 1 to 31 and starts at 16.
            m_ModUplinkIndex.MaxValue = 31;
            m_ModUplinkIndex.MinValue = 1;
            m_ModUplinkIndex.DefaultValue = 16;
            m_ModUplinkIndex.Value = m_ModUplinkIndex.DefaultValue;
            m_ModUplinkIndex.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ModUplinkIndex, node + ":EVM:USINdex");

            //
            // Internal Preamp
            //
            m_internalPreamp = new BooleanParameter();
            // The key contains a space and no DisplayName is set; the message shown while the
            // parameter is disabled is looked up through ApplicationResourceHelper from the common
            // resources.
            m_internalPreamp.Key = "Internal Preamp";
            m_internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.MustHaveOption001);
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.SaveRecallType = SaveRecallType.State;
            // When IoUtils.InternalPreampAvailable is false, the parameter still exists with its
            // default of false but has no SCPI command; when it is true, the path comes from the
            // shared ScpiStrings constants, not from node.
            if (IoUtils.InternalPreampAvailable)
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);

            //
            // Internal Preamp Band
            // 
            m_internalPreampBand = new EnumParameter<PreampBand>(true);
            m_internalPreampBand.Key = "Internal Preamp Band";
            // Defaults to PreampBand.Low and uses the same availability check as the preamp flag.
            m_internalPreampBand.DefaultValue = PreampBand.Low;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = SaveRecallType.State;
            if (IoUtils.InternalPreampAvailable)
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);

            //
            // IF Gain
            //
            m_ifGainAuto = new BooleanParameter();
            m_ifGainAuto.Key = "IFGainAuto";
            m_ifGainAuto.DisplayName = "IF Gain Auto";
            m_ifGainAuto.DefaultValue = false;
            m_ifGainAuto.Value = false;
            m_ifGainAuto.SaveRecallType = SaveRecallType.State;
            // IF gain auto path under the node; the trailing [:STATe] is optional.
            SetScpiCommand(m_ifGainAuto, node + ":IF:GAIN:AUTO[:STATe]");

            // A separate IF gain on/off flag bound to ":IF:GAIN[:STATe]"; both IF settings start
            // false through literal Value assignments that equal their defaults.
            m_ifGainState = new BooleanParameter();
            m_ifGainState.Key = "IFGain";
            m_ifGainState.DisplayName = "IF Gain State";
            m_ifGainState.DefaultValue = false;
            m_ifGainState.Value = false;
            m_ifGainState.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_ifGainState, node + ":IF:GAIN[:STATe]");
        }

        #endregion
    }
}
