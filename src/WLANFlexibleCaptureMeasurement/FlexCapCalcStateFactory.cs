/*
 * Builds the calculate-layer parameter set for a WLAN sequence measurement, with nearly every
 * command path rooted at ":CALCulate:WLSequence". The constructor hands a name to the base class
 * and then runs Initialize once. Initialize creates each parameter, sets its key, range, default
 * and recall type, and then registers most of them through SetScpiCommand. The groups are
 * limit-test switches, per-standard limit and EVM-setup arrays of seven elements, burst ranges of
 * 1 to 45 with matching 45-entry state arrays and fail lists, flatness segments, and display and
 * fetch controls. CreateIntParamArray is a static helper that builds the one int array used here.
 */
using BriroDor.Types;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application;


namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    #region CalcState

    /// <summary>
    /// The DesignerCategory attribute from System.ComponentModel is given an empty category. The
    /// class takes all of its behaviour from StateFactoryBase plus the parameters built in
    /// Initialize.
    /// </summary>
    [DesignerCategory("")]
    public class FlexCapCalcStateFactory : StateFactoryBase
    {

        #region Factory variables

        #region Limit Factory Variables

        /// <summary>
        /// Limit-test state for the Tx power, output spectrum and EVM groups. Each group has an
        /// on/off switch, a start and stop burst, a 45-entry burst state array and a hidden fail
        /// list. All of these fields are assigned only in Initialize.
        /// </summary>
        private IBooleanParameter m_TxPowerLimitTestState;
        private IAmplitudeParameterArray m_TxPowerTotalPowerLimit;
        private IDoubleParameterArray m_TxPowerPSDLimit;
        private IListParameter m_TxPowerFail;
        private IIntParameter m_TxPowerStartBurst;
        private IIntParameter m_TxPowerStopBurst;
        private IBooleanParameterArray m_TxPowerBurstStateArray;
        private IBooleanParameter m_TXOutputLimitTestState;
        private IListParameter m_TXOutputFail;
        private IListParameterArray m_TXOutputLevel;
        private IIntParameter m_TXOutputStartBurst;
        private IIntParameter m_TXOutputStopBurst;
        private IBooleanParameterArray m_TXOutputStateArray;
        private IBooleanParameter m_EVMLimitTestState;
        private IIntParameter m_EVMStartBurst;
        private IIntParameter m_EVMStopBurst;
        private IBooleanParameterArray m_EVMBurstStateArray;
        private IListParameter m_EVMFail;
        /// <summary>
        /// The EVM limit arrays from here down to m_Limit256QamR5B6RmsEvm each hold seven elements,
        /// one per entry of the "&lt;7&gt;" command path they are registered under.
        /// </summary>
        private IDoubleParameterArray m_LimitFreqError;
        private IDoubleParameterArray m_LimitSymbolClockError;
        private IDoubleParameterArray m_LimitChipClockError;
        private IRelativeAmplitudeParameterArray m_LimitIQOffset;
        /// <summary>
        /// The RMS EVM limit arrays for the rate-named entries (6M to 54M) allow -100 to 0. The
        /// modulation and coding-rate entries (BPSK to 256QAM) allow -1000 to 0.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_Limit6MRmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit9MRmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit12MRmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit18MRmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit24MRmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit36MRmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit48MRmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit54MRmsEvm;
        private IRelativeAmplitudeParameterArray m_LimitBpskR1B2RmsEvm;
        private IRelativeAmplitudeParameterArray m_LimitQpskR1B2RmsEvm;
        private IRelativeAmplitudeParameterArray m_LimitQpskR3B4RmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit16QamR1B2RmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit16QamR3B4RmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit64QamR2B3RmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit64QamR3B4RmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit64QamR5B6RmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit256QamR3B4RmsEvm;
        private IRelativeAmplitudeParameterArray m_Limit256QamR5B6RmsEvm;

	    /// <summary>
	    /// Flatness limits for two segments. The upper arrays allow 0.1 to 10, while the two lower
	    /// arrays have different maximums (0.1 and -0.1).
	    /// </summary>
	    private IRelativeAmplitudeParameterArray m_UpperLimitA;
        private IRelativeAmplitudeParameterArray m_UpperLimitB;
        private IRelativeAmplitudeParameterArray m_LowerLimitA;
        private IRelativeAmplitudeParameterArray m_LowerLimitB;
        /// <summary>
        /// These three limits are single values rather than seven-element arrays, so each has one
        /// command path without a "&lt;7&gt;" suffix.
        /// </summary>
        private IRelativeAmplitudeParameter m_LimitRfCarrSuppress;
        private IDoubleParameter m_LimitRmsEvm;
        private IDoubleParameter m_Limit1000ChipsEvm;
        /// <summary>
        /// EVM setup switches and enums, each sized to seven entries. None of them carries a
        /// numeric limit.
        /// </summary>
        private IBooleanParameterArray m_TrkAmplitude;
        private IBooleanParameterArray m_TrkTiming;
        private IBooleanParameterArray m_TrkPhase;
        private IEnumParameterArray m_EqTraining;
        private IBooleanParameterArray m_IQNormalize;
        private IEnumParameterArray m_MirrorFreq;


        /// <summary>
        /// Display-related state. Only m_viewSwitch is registered with a command path. The others
        /// are created with keys and defaults but never passed to SetScpiCommand.
        /// </summary>
        private IBooleanParameter m_updateDispalyResult;
        private IBooleanParameter m_displayResults;
        private IIntParameter m_selectedRowNum;
        private IBooleanParameter m_showAllSummaryItems;
        private IEnumParameter m_viewSwitch;
        #endregion
        #region Measurement calculate variables
        /// <summary>
        /// Read/fetch selectors and sequence bookkeeping. Among them, only m_displayResults uses
        /// RecallType.HardwareSetup instead of RecallType.Calculate.
        /// </summary>
        private IIntParameter m_MeasReadFetchAcqNumber;
        private IIntParameter m_MeasReadFetchStepNumber;
        private IIntParameter m_MeasReadFetchMeasBitmap;
        private IIntParameter m_MeasReadFetchType;
        private IDoubleParameter m_passFail;
        private IIntParameter m_radioStandardCount;
        private IIntParameterArray m_semOffsetCount;
        #endregion


        #endregion

        /// <summary>
        /// Passes "CalcStateFactory" to the base constructor, which finishes before Initialize
        /// runs, so the base state exists before any parameter is created and registered.
        /// </summary>
        public FlexCapCalcStateFactory() :
            base("CalcStateFactory")
        {
            // This is the common prefix for the registered paths. For example, node +
            // ":EVM:LIMit:STATe" becomes ":CALCulate:WLSequence:EVM:LIMit:STATe". Only the view
            // selector uses an absolute path of its own.
            string node = ":CALCulate:WLSequence";
            Initialize(node);
        }

        /// <summary>
        /// Runs once from the constructor and assigns every field. The steps within each block
        /// follow a set order: DefaultValue is set before Value is copied from it, and Size is set
        /// before any per-element loop or index. Indexing an array before its Size is set would
        /// reach elements that were not created yet.
        /// </summary>
        private void Initialize(string node)
        {

        #region measure limit test parameters

            // The three limit-test switches default to on. Each one copies DefaultValue into
            // Value, so a freshly built factory starts with all three tests enabled.
            m_TxPowerLimitTestState = new BooleanParameter();
            m_TxPowerLimitTestState.Key = "TxPower Limit Test State";
            m_TxPowerLimitTestState.DefaultValue = true;
            m_TxPowerLimitTestState.Value = m_TxPowerLimitTestState.DefaultValue;
            m_TxPowerLimitTestState.SaveRecallType = RecallType.Calculate;
            SetScpiCommand(m_TxPowerLimitTestState, node + ":TXPower:LIMit:STATe");

            m_TXOutputLimitTestState = new BooleanParameter();
            m_TXOutputLimitTestState.Key = "TxOutput Limit Test State";
            m_TXOutputLimitTestState.DefaultValue = true;
            m_TXOutputLimitTestState.Value = m_TXOutputLimitTestState.DefaultValue;
            m_TXOutputLimitTestState.SaveRecallType = RecallType.Calculate;
            SetScpiCommand(m_TXOutputLimitTestState, node + ":TOSPectrum:LIMit:STATe");

            m_EVMLimitTestState = new BooleanParameter();
            m_EVMLimitTestState.Key = "EVM Limit Test State";
            m_EVMLimitTestState.DefaultValue = true;
            m_EVMLimitTestState.Value = m_EVMLimitTestState.DefaultValue;
            m_EVMLimitTestState.SaveRecallType = RecallType.Calculate;
            SetScpiCommand(m_EVMLimitTestState, node + ":EVM:LIMit:STATe");

            // Total power limit per standard, with a default of 16 and a range of -100 to 30. Size
            // 7 is set after the array-level default and range.
            m_TxPowerTotalPowerLimit = new AmplitudeParameterArray();
            m_TxPowerTotalPowerLimit.Key = "TxPower Total Power Limit";
            m_TxPowerTotalPowerLimit.DefaultValue = 16.0;
            m_TxPowerTotalPowerLimit.MaximumValue = 30.0;
            m_TxPowerTotalPowerLimit.MinimumValue = -100.0;
            m_TxPowerTotalPowerLimit.SaveRecallType = RecallType.Calculate;
            m_TxPowerTotalPowerLimit.Size = 7;

            // This loop runs after Size is set to 7, so it walks all seven elements and gives each
            // one the two-decimal "dBm" format, for example 16 shows as "16.00 dBm".
            foreach (IAmplitudeParameter param in m_TxPowerTotalPowerLimit)
            {
                param.FormatString = "{0:F2} dBm";
            }
            // String concatenation turns "<" + 7 + ">" into "<7>". The full path becomes
            // ":CALCulate:WLSequence:TXPower:LIMit:STANdard<7>:TPOWer". The 7 in the path matches
            // the array Size.
            SetScpiCommand(m_TxPowerTotalPowerLimit, node + ":TXPower:LIMit:STANdard<" + 7 + ">:TPOWer", false);

            // Power spectral density limit per standard, with a default of 4 and a range of -100
            // to 30. Unlike the total power array, no per-element format string is set.
            m_TxPowerPSDLimit = new DoubleParameterArray();
            m_TxPowerPSDLimit.Key = "TxPower PSD Limit";
            m_TxPowerPSDLimit.DefaultValue = 4.0;
            m_TxPowerPSDLimit.MaximumValue = 30.0;
			m_TxPowerPSDLimit.MinimumValue = -100.0;
            m_TxPowerPSDLimit.SaveRecallType = RecallType.Calculate;
			m_TxPowerPSDLimit.Size = 7;
            
			SetScpiCommand(m_TxPowerPSDLimit, node + ":TXPower:LIMit:STANdard<" + 7 + ">:PSDensity", false);

			// This 45-entry bool array becomes the default of all three fail lists (Tx power,
			// output spectrum, EVM). Every entry is false, both from the array's creation and from
			// the loop, so each list starts with no burst flagged.
			bool[] truePassBits = new bool[45];
			for (int i = 0; i < 45; i++)
			{
				truePassBits[i] = false;
			}
			// The fail list is registered with two extra flag arguments, and CustomerVisible is
			// then set to false. The same pattern is repeated for the output spectrum and EVM fail
			// lists.
			m_TxPowerFail = new ListParameter();
			m_TxPowerFail.Key = "TxPower Fail";
			m_TxPowerFail.DefaultValue = new ListValue(truePassBits);
			m_TxPowerFail.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_TxPowerFail, node + ":TXPower:LIMit:FAIL", false, true);
            m_TxPowerFail.CustomerVisible = false;

			#region burst for Power
			m_TxPowerStartBurst = new IntParameter();
			m_TxPowerStartBurst.Key = "TxPowerStartBurst";

			// Avoid the gap between parameter and DisplayName.
			m_TxPowerStartBurst.DisplayName = "Tx Power Start Burst";
			// Start and stop burst both range from 1 to 45, which matches the 45 entries of the
			// burst state array and the fail list. Both default to 1, so only the first burst is
			// selected at startup.
			m_TxPowerStartBurst.MaxValue = 45;
            m_TxPowerStartBurst.MinValue = 1;
            m_TxPowerStartBurst.DefaultValue = 1;
            m_TxPowerStartBurst.Value = m_TxPowerStartBurst.DefaultValue;
			m_TxPowerStartBurst.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_TxPowerStartBurst, node + ":TXPower:BURSt:STARt");

			m_TxPowerStopBurst = new IntParameter();
			m_TxPowerStopBurst.Key = "TxPowerStopBurst";

			// Avoid the gap between parameter and DisplayName.
			m_TxPowerStopBurst.DisplayName = "Tx Power Stop Burst";
			m_TxPowerStopBurst.MaxValue = 45;
            m_TxPowerStopBurst.MinValue = 1;
            m_TxPowerStopBurst.DefaultValue = 1;
            m_TxPowerStopBurst.Value = m_TxPowerStopBurst.DefaultValue;
			m_TxPowerStopBurst.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_TxPowerStopBurst, node + ":TXPower:BURSt:STOP");

			// The burst state array is sized to 45 before the loop indexes elements 0 to 44. After
			// the loop, element 0 alone is true, which matches the start/stop default of 1.
			m_TxPowerBurstStateArray = new BooleanParameterArray();
			m_TxPowerBurstStateArray.Key = "TxPowerBurstStateArray";
			m_TxPowerBurstStateArray.Size = 45;
			m_TxPowerBurstStateArray.SaveRecallType = RecallType.Calculate;
			for (int i = 0; i < 45; i++)
			{
				m_TxPowerBurstStateArray[i].DefaultValue = false;
				m_TxPowerBurstStateArray[i].Value = m_TxPowerBurstStateArray[i].DefaultValue;
			}
			// This runs after the loop. Reversing the order would let the loop overwrite element 0
			// back to false.
			m_TxPowerBurstStateArray[0].DefaultValue = true;
			m_TxPowerBurstStateArray[0].Value = m_TxPowerBurstStateArray[0].DefaultValue;
			#endregion

            #endregion

        #region TXOutput Power

			// The output spectrum burst range repeats the Tx power setup: 1 to 45, defaulting to
			// 1, with its own STARt and STOP paths under ":TOSPectrum".
			m_TXOutputStartBurst = new IntParameter();
			m_TXOutputStartBurst.Key = "TXOutputStartBurst";

			// Avoid the gap between parameter and DisplayName.
			m_TXOutputStartBurst.DisplayName = "Tx Output Spectrum Start Burst";
			m_TXOutputStartBurst.MaxValue = 45;
			m_TXOutputStartBurst.MinValue = 1;
			m_TXOutputStartBurst.DefaultValue = 1;
			m_TXOutputStartBurst.Value = m_TXOutputStartBurst.DefaultValue;
			m_TXOutputStartBurst.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_TXOutputStartBurst, node + ":TOSPectrum:BURSt:STARt");

			m_TXOutputStopBurst = new IntParameter();
			m_TXOutputStopBurst.Key = "TXOutputStopBurst";

			// Avoid the gap between parameter and DisplayName.
			m_TXOutputStopBurst.DisplayName = "Tx Output Spectrum Stop Burst";
			m_TXOutputStopBurst.MaxValue = 45;
			m_TXOutputStopBurst.MinValue = 1;
			m_TXOutputStopBurst.DefaultValue = 1;
			m_TXOutputStopBurst.Value = m_TXOutputStopBurst.DefaultValue;
			m_TXOutputStopBurst.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_TXOutputStopBurst, node + ":TOSPectrum:BURSt:STOP");

			// This array sets an array-level DefaultValue of false before the loop. The Tx power
			// and EVM state arrays rely on the loop alone for that.
			m_TXOutputStateArray = new BooleanParameterArray();
			m_TXOutputStateArray.Key = "TXOutputBurstStateArray";
			m_TXOutputStateArray.Size = 45;
			m_TXOutputStateArray.DefaultValue = false;
			m_TXOutputStateArray.SaveRecallType = RecallType.Calculate;
			for (int i = 0; i < 45; i++)
			{
				m_TXOutputStateArray[i].DefaultValue = false;
				m_TXOutputStateArray[i].Value = m_TXOutputStateArray[i].DefaultValue;
			}
			// Only burst 1 is marked by default, as in the Tx power and EVM state arrays. As in
			// those arrays, both DefaultValue and Value are set.
			m_TXOutputStateArray[0].DefaultValue = true;
			m_TXOutputStateArray[0].Value = m_TXOutputStateArray[0].DefaultValue;
			
            // This reuses the same all-false 45-entry array as the Tx power fail list, so the
            // output spectrum fail list also starts with no burst flagged.
            m_TXOutputFail = new ListParameter();
			m_TXOutputFail.Key = "TXOutput Fail";
			m_TXOutputFail.DefaultValue = new ListValue(truePassBits);
            m_TXOutputFail.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_TXOutputFail, node + ":TOSPectrum:LIMit:FAIL", false, true);
            m_TXOutputFail.CustomerVisible = false;

            #endregion

		#region burst for EVM
			// Here MinValue and DefaultValue are set before MaxValue, which differs from the other
			// burst blocks. The resulting range of 1 to 45 with a default of 1 is the same.
			m_EVMStartBurst = new IntParameter();
			m_EVMStartBurst.Key = "EVMStartBurst";
			// Avoid the gap between parameter and DisplayName.
            m_EVMStartBurst.DisplayName = "Mod Accuracy Start Burst";
            m_EVMStartBurst.MinValue = 1;
			m_EVMStartBurst.DefaultValue = 1;
			m_EVMStartBurst.MaxValue = 45;
			m_EVMStartBurst.Value = m_EVMStartBurst.DefaultValue;
			m_EVMStartBurst.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_EVMStartBurst, node + ":EVM:BURSt:STARt");

			m_EVMStopBurst = new IntParameter();
			m_EVMStopBurst.Key = "EVMStopBurst";

			// Avoid the gap between parameter and DisplayName.
            m_EVMStopBurst.DisplayName = "Mod Accuracy Stop Burst";
            m_EVMStopBurst.MinValue = 1;
			m_EVMStopBurst.DefaultValue = 1;
			m_EVMStopBurst.MaxValue = 45;
			m_EVMStopBurst.Value = m_EVMStopBurst.DefaultValue;
			m_EVMStopBurst.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_EVMStopBurst, node + ":EVM:BURSt:STOP");

			// This follows the same sequence as the Tx power state array: size 45, all elements
			// false, then element 0 set true.
			m_EVMBurstStateArray = new BooleanParameterArray();
			m_EVMBurstStateArray.Key = "EVMBurstStateArray";
			m_EVMBurstStateArray.Size = 45;
			m_EVMBurstStateArray.SaveRecallType = RecallType.Calculate;
			for (int i = 0; i < 45; i++)
			{
				m_EVMBurstStateArray[i].DefaultValue = false;
				m_EVMBurstStateArray[i].Value = m_EVMBurstStateArray[i].DefaultValue;
			}
			m_EVMBurstStateArray[0].DefaultValue = true;
			m_EVMBurstStateArray[0].Value = m_EVMBurstStateArray[0].DefaultValue;

			#endregion

			#region EVM  Limit

            // The EVM fail list is the third list built from the shared all-false 45-entry array.
            // It is hidden from the customer after registration.
            m_EVMFail = new ListParameter();
			m_EVMFail.Key = "EVM Fail";
            m_EVMFail.DefaultValue = new ListValue(truePassBits);
            m_EVMFail.SaveRecallType = RecallType.Calculate;
			SetScpiCommand(m_EVMFail, node + ":EVM:LIMit:FAIL", false, true);
            m_EVMFail.CustomerVisible = false;
			#endregion

            #region Output Spectrum
            // These are three four-point default limit shapes for the output spectrum mask. Each
            // has exactly four values, matching the MaxLength of 4 set on every row below. For
            // example, the first holds 0, -20, -28 and -40.
            ListValue limitValue6M = new ListValue(new double[4]{0.0,-20.0,-28.0,-40.0});
            ListValue limitValue6 = new ListValue(new double[4] { -30.0, -50.0, -50.0, -50.0 });
            ListValue limitValue54M = new ListValue(new double[4] { 0.0, -20.0, -28.0, -45.0 });

            // A single relative amplitude prototype with a range of -100 to 100 serves as the
            // ElementType for all seven rows.
            RelativeAmplitudeParameter type = new RelativeAmplitudeParameter();
            type.MaxValue = 100.0;
            type.MinValue = -100.0;
			IRelativeAmplitudeParameter relType;
           
            relType = type;
            // CustomerVisible is set to true here, but the assignment after SetScpiCommand leaves
            // the array hidden once Initialize finishes.
            m_TXOutputLevel = new ListParameterArray();
            m_TXOutputLevel.Key = "TXOutput Level";
            m_TXOutputLevel.CustomerVisible = true;
            m_TXOutputLevel.DisabledErrorMessage = "";
            m_TXOutputLevel.SaveRecallType = RecallType.Calculate;
            m_TXOutputLevel.Size = 7;
            m_TXOutputLevel.DefaultValue = limitValue6M;
            // The loop is bounded by Size, which was just set to 7. It gives every row the same
            // element type and the four-value cap before any row default is assigned.
            for (int i = 0; i < m_TXOutputLevel.Size; i++)
            {
                m_TXOutputLevel[i].ElementType = relType;
                m_TXOutputLevel[i].MaxLength = 4;
            }
            // Row defaults by index: rows 0, 2, 5 and 6 use limitValue6M, row 1 uses limitValue6,
            // and rows 3 and 4 use limitValue54M. Each row also copies its default into Value.
            m_TXOutputLevel[0].DefaultValue = limitValue6M;
            m_TXOutputLevel[0].Value = m_TXOutputLevel[0].DefaultValue;
            m_TXOutputLevel[1].DefaultValue = limitValue6;
            m_TXOutputLevel[1].Value = m_TXOutputLevel[1].DefaultValue;
            m_TXOutputLevel[2].DefaultValue = limitValue6M;
            m_TXOutputLevel[2].Value = m_TXOutputLevel[2].DefaultValue;
            m_TXOutputLevel[3].DefaultValue = limitValue54M;
            m_TXOutputLevel[3].Value = m_TXOutputLevel[3].DefaultValue;
            m_TXOutputLevel[4].DefaultValue = limitValue54M;
            m_TXOutputLevel[4].Value = m_TXOutputLevel[4].DefaultValue;
            m_TXOutputLevel[5].DefaultValue = limitValue6M;
            m_TXOutputLevel[5].Value = m_TXOutputLevel[5].DefaultValue;
            m_TXOutputLevel[6].DefaultValue = limitValue6M;
            m_TXOutputLevel[6].Value = m_TXOutputLevel[6].DefaultValue;

            SetScpiCommand(m_TXOutputLevel, node + ":TOSPectrum:LIMit:STANdard<" + 7 + ">:DATA", false);
            m_TXOutputLevel.CustomerVisible = false;

            #endregion

            #region EVM No Limits
            // Pilot amplitude and timing tracking default to off in all seven entries. Phase
            // tracking, set up next, defaults to on.
            m_TrkAmplitude = new BooleanParameterArray();
            m_TrkAmplitude.Key = "Trk Amplitude";
            m_TrkAmplitude.DefaultValue = false;
            m_TrkAmplitude.SaveRecallType = RecallType.Calculate;
            m_TrkAmplitude.Size = 7;
            SetScpiCommand(m_TrkAmplitude, node + ":EVM:STANdard<" + 7 + ">:PILot:TRACk:AMPLitude", false);

            m_TrkTiming = new BooleanParameterArray();
            m_TrkTiming.Key = "Trk Timing";
            m_TrkTiming.DefaultValue = false;
            m_TrkTiming.SaveRecallType = RecallType.Calculate;
            m_TrkTiming.Size = 7;
            SetScpiCommand(m_TrkTiming, node + ":EVM:STANdard<" + 7 + ">:PILot:TRACk:TIMing", false);

            m_TrkPhase = new BooleanParameterArray();
            m_TrkPhase.Key = "Trk Phase";
            m_TrkPhase.DefaultValue = true;
            m_TrkPhase.SaveRecallType = RecallType.Calculate;
            m_TrkPhase.Size = 7;
            SetScpiCommand(m_TrkPhase, node + ":EVM:STANdard<" + 7 + ">:PILot:TRACk:PHASe", false);

            // The enum array comes from the EasyCreateEnumParameterArray factory seeded with
            // OLTraining. Size and the array default are then set explicitly to seven entries and
            // OLTraining.
            m_EqTraining = EnumParameterArray<WLSEqTraininType>.EasyCreateEnumParameterArray(WLSEqTraininType.OLTraining, true);
            m_EqTraining.Key = "Eq Training";
            m_EqTraining.CustomerVisible = true;
            m_EqTraining.DisabledErrorMessage = "";
            m_EqTraining.SaveRecallType = RecallType.Calculate;
            m_EqTraining.Size = 7;
            m_EqTraining.DefaultValue = WLSEqTraininType.OLTraining;
            SetScpiCommand(m_EqTraining, node + ":EVM:STANdard<" + 7 + ">:EQUalizer:TMODe", false);

            // IQ normalization defaults to on for every standard.
            m_IQNormalize = new BooleanParameterArray();
            m_IQNormalize.Key = "IQ Normalize";
            m_IQNormalize.DefaultValue = true;
            m_IQNormalize.SaveRecallType = RecallType.Calculate;
            m_IQNormalize.Size = 7;
            SetScpiCommand(m_IQNormalize, node + ":EVM:STANdard<" + 7 + ">:IQNorm", false);

            // This is built the same way as the equalizer training array, but over
            // WLSSpectrumType, with Mirror as the seed and default.
            m_MirrorFreq = EnumParameterArray<WLSSpectrumType>.EasyCreateEnumParameterArray(WLSSpectrumType.Mirror, true);
            m_MirrorFreq.Key = "Mirror Freq";
            m_MirrorFreq.CustomerVisible = true;
            m_MirrorFreq.DisabledErrorMessage = "";
            m_MirrorFreq.SaveRecallType = RecallType.Calculate;
            m_MirrorFreq.Size = 7;
            m_MirrorFreq.DefaultValue = WLSSpectrumType.Mirror;
            SetScpiCommand(m_MirrorFreq, node + ":EVM:STANdard<" + 7 + ">:SPECtrum", false);
            #endregion

            #region EVM Limit

            // The frequency error limit defaults to 20 within 0 to 500. The symbol and chip clock
            // error limits that follow use narrower 0 to 100 ranges, with defaults of 20 and 25.
            m_LimitFreqError = new DoubleParameterArray();
            m_LimitFreqError.Key = "LimitFreqError";
            m_LimitFreqError.DefaultValue = 20.0;
            m_LimitFreqError.MaximumValue = 500.0;
            m_LimitFreqError.MinimumValue = 0.0;
            m_LimitFreqError.SaveRecallType = RecallType.Calculate;
            m_LimitFreqError.Size = 7;
            SetScpiCommand(m_LimitFreqError, node + ":EVM:LIMit:STANdard<" + 7 + ">:FERRor", false);

            m_LimitSymbolClockError = new DoubleParameterArray();
            m_LimitSymbolClockError.Key = "LimitSymbolClockError";
            m_LimitSymbolClockError.DefaultValue = 20.0;
            m_LimitSymbolClockError.MaximumValue = 100.0;
            m_LimitSymbolClockError.MinimumValue = 0.0;
            m_LimitSymbolClockError.SaveRecallType = RecallType.Calculate;
            m_LimitSymbolClockError.Size = 7;
            SetScpiCommand(m_LimitSymbolClockError, node + ":EVM:LIMit:STANdard<" + 7 + ">:SCLKerror", false);

            m_LimitChipClockError = new DoubleParameterArray();
            m_LimitChipClockError.Key = "LimitChipClockError";
            m_LimitChipClockError.DefaultValue = 25.0;
            m_LimitChipClockError.MaximumValue = 100.0;
            m_LimitChipClockError.MinimumValue = 0.0;
            m_LimitChipClockError.SaveRecallType = RecallType.Calculate;
            m_LimitChipClockError.Size = 7;
            SetScpiCommand(m_LimitChipClockError, node + ":EVM:LIMit:STANdard<" + 7 + ">:CCLKerror", false);
			
            // This array is passed to SetScpiCommand twice: first with the CFLeakage path, then
            // with the IQOFfset path. The default of -15 lies within -100 to 0.
            m_LimitIQOffset = new RelativeAmplitudeParameterArray();
            m_LimitIQOffset.Key = "LimitIQOffset";
            m_LimitIQOffset.DefaultValue = -15.0;
            m_LimitIQOffset.MaximumValue = 0.0;
            m_LimitIQOffset.MinimumValue = -100.0;
            m_LimitIQOffset.SaveRecallType = RecallType.Calculate;
            m_LimitIQOffset.Size = 7;
            SetScpiCommand(m_LimitIQOffset, node + ":EVM:LIMit:STANdard<" + 7 + ">:CFLeakage", false);
            SetScpiCommand(m_LimitIQOffset, node + ":EVM:LIMit:STANdard<" + 7 + ">:IQOFfset", false);

            // The rate-based RMS EVM limits tighten as the rate rises: 6M -5, 9M -8, 12M -10, 18M
            // -13, 24M -16, 36M -19, 48M -22, 54M -25. Each path appends a ":RMS:D<rate>MBits"
            // suffix.
            m_Limit6MRmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit6MRmsEvm.Key = "Limit6MRmsEvm";
            m_Limit6MRmsEvm.DefaultValue = -5.0;
            m_Limit6MRmsEvm.MaximumValue = 0.0;
            m_Limit6MRmsEvm.MinimumValue = -100.0;
            m_Limit6MRmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit6MRmsEvm.Size = 7;
            SetScpiCommand(m_Limit6MRmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:D6MBits", false);

            m_Limit9MRmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit9MRmsEvm.Key = "Limit9MRmsEvm";
            m_Limit9MRmsEvm.DefaultValue = -8.0;
            m_Limit9MRmsEvm.MaximumValue = 0.0;
            m_Limit9MRmsEvm.MinimumValue = -100.0;
            m_Limit9MRmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit9MRmsEvm.Size = 7;
            SetScpiCommand(m_Limit9MRmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:D9MBits", false);

            m_Limit12MRmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit12MRmsEvm.Key = "Limit12MRmsEvm";
            m_Limit12MRmsEvm.DefaultValue = -10.0;
            m_Limit12MRmsEvm.MaximumValue = 0.0;
            m_Limit12MRmsEvm.MinimumValue = -100.0;
            m_Limit12MRmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit12MRmsEvm.Size = 7;
            SetScpiCommand(m_Limit12MRmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:D12MBits", false);

            m_Limit18MRmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit18MRmsEvm.Key = "Limit18MRmsEvm";
            m_Limit18MRmsEvm.DefaultValue = -13.0;
            m_Limit18MRmsEvm.MaximumValue = 0.0;
            m_Limit18MRmsEvm.MinimumValue = -100.0;
            m_Limit18MRmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit18MRmsEvm.Size = 7;
            SetScpiCommand(m_Limit18MRmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:D18MBits", false);

            m_Limit24MRmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit24MRmsEvm.Key = "Limit24MRmsEvm";
            m_Limit24MRmsEvm.DefaultValue = -16.0;
            m_Limit24MRmsEvm.MaximumValue = 0.0;
            m_Limit24MRmsEvm.MinimumValue = -100.0;
            m_Limit24MRmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit24MRmsEvm.Size = 7;
            SetScpiCommand(m_Limit24MRmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:D24MBits", false);

            m_Limit36MRmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit36MRmsEvm.Key = "Limit36MRmsEvm";
            m_Limit36MRmsEvm.DefaultValue = -19.0;
            m_Limit36MRmsEvm.MaximumValue = 0.0;
            m_Limit36MRmsEvm.MinimumValue = -100.0;
            m_Limit36MRmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit36MRmsEvm.Size = 7;
            SetScpiCommand(m_Limit36MRmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:D36MBits", false);

            m_Limit48MRmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit48MRmsEvm.Key = "Limit48MRmsEvm";
            m_Limit48MRmsEvm.DefaultValue = -22.0;
            m_Limit48MRmsEvm.MaximumValue = 0.0;
            m_Limit48MRmsEvm.MinimumValue = -100.0;
            m_Limit48MRmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit48MRmsEvm.Size = 7;
            SetScpiCommand(m_Limit48MRmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:D48MBits", false);

            m_Limit54MRmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit54MRmsEvm.Key = "Limit54MRmsEvm";
            m_Limit54MRmsEvm.DefaultValue = -25.0;
            m_Limit54MRmsEvm.MaximumValue = 0.0;
            m_Limit54MRmsEvm.MinimumValue = -100.0;
            m_Limit54MRmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit54MRmsEvm.Size = 7;
            SetScpiCommand(m_Limit54MRmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:D54MBits", false);

            // The modulation-based limits run from BPSK R1B2 at -5 down to 256QAM R5B6 at -32.
            // Their minimum is -1000 rather than -100.
            m_LimitBpskR1B2RmsEvm = new RelativeAmplitudeParameterArray();
            m_LimitBpskR1B2RmsEvm.Key = "LimitBpskR1B2RmsEvm";
            m_LimitBpskR1B2RmsEvm.DefaultValue = -5.0;
            m_LimitBpskR1B2RmsEvm.MaximumValue = 0.0;
            m_LimitBpskR1B2RmsEvm.MinimumValue = -1000.0;
            m_LimitBpskR1B2RmsEvm.SaveRecallType = RecallType.Calculate;
            m_LimitBpskR1B2RmsEvm.Size = 7;
            SetScpiCommand(m_LimitBpskR1B2RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:BPSK:R1B2", false);

            m_LimitQpskR1B2RmsEvm = new RelativeAmplitudeParameterArray();
            m_LimitQpskR1B2RmsEvm.Key = "LimitQpskR1B2RmsEvm";
            m_LimitQpskR1B2RmsEvm.DefaultValue = -10.0;
            m_LimitQpskR1B2RmsEvm.MaximumValue = 0.0;
            m_LimitQpskR1B2RmsEvm.MinimumValue = -1000.0;
            m_LimitQpskR1B2RmsEvm.SaveRecallType = RecallType.Calculate;
            m_LimitQpskR1B2RmsEvm.Size = 7;
            SetScpiCommand(m_LimitQpskR1B2RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QPSK:R1B2", false);

            m_LimitQpskR3B4RmsEvm = new RelativeAmplitudeParameterArray();
            m_LimitQpskR3B4RmsEvm.Key = "LimitQpskR3B4RmsEvm";
            m_LimitQpskR3B4RmsEvm.DefaultValue = -13.0;
            m_LimitQpskR3B4RmsEvm.MaximumValue = 0.0;
            m_LimitQpskR3B4RmsEvm.MinimumValue = -1000.0;
            m_LimitQpskR3B4RmsEvm.SaveRecallType = RecallType.Calculate;
            m_LimitQpskR3B4RmsEvm.Size = 7;
            SetScpiCommand(m_LimitQpskR3B4RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QPSK:R3B4", false);

            m_Limit16QamR1B2RmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit16QamR1B2RmsEvm.Key = "Limit16QamR1B2RmsEvm";
            m_Limit16QamR1B2RmsEvm.DefaultValue = -16.0;
            m_Limit16QamR1B2RmsEvm.MaximumValue = 0.0;
            m_Limit16QamR1B2RmsEvm.MinimumValue = -1000.0;
            m_Limit16QamR1B2RmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit16QamR1B2RmsEvm.Size = 7;
            SetScpiCommand(m_Limit16QamR1B2RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QA16:R1B2", false);

            m_Limit16QamR3B4RmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit16QamR3B4RmsEvm.Key = "Limit16QamR3B4RmsEvm";
            m_Limit16QamR3B4RmsEvm.DefaultValue = -19.0;
            m_Limit16QamR3B4RmsEvm.MaximumValue = 0.0;
            m_Limit16QamR3B4RmsEvm.MinimumValue = -1000.0;
            m_Limit16QamR3B4RmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit16QamR3B4RmsEvm.Size = 7;
            SetScpiCommand(m_Limit16QamR3B4RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QA16:R3B4", false);

            m_Limit64QamR2B3RmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit64QamR2B3RmsEvm.Key = "Limit64QamR2B3RmsEvm";
            m_Limit64QamR2B3RmsEvm.DefaultValue = -22.0;
            m_Limit64QamR2B3RmsEvm.MaximumValue = 0.0;
            m_Limit64QamR2B3RmsEvm.MinimumValue = -1000.0;
            m_Limit64QamR2B3RmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit64QamR2B3RmsEvm.Size = 7;
            SetScpiCommand(m_Limit64QamR2B3RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QA64:R2B3", false);

            m_Limit64QamR3B4RmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit64QamR3B4RmsEvm.Key = "Limit64QamR3B4RmsEvm";
            m_Limit64QamR3B4RmsEvm.DefaultValue = -25.0;
            m_Limit64QamR3B4RmsEvm.MaximumValue = 0.0;
            m_Limit64QamR3B4RmsEvm.MinimumValue = -1000.0;
            m_Limit64QamR3B4RmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit64QamR3B4RmsEvm.Size = 7;
            SetScpiCommand(m_Limit64QamR3B4RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QA64:R3B4", false);

            m_Limit64QamR5B6RmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit64QamR5B6RmsEvm.Key = "Limit64QamR5B6RmsEvm";
            m_Limit64QamR5B6RmsEvm.DefaultValue = -28.0;
            m_Limit64QamR5B6RmsEvm.MaximumValue = 0.0;
            m_Limit64QamR5B6RmsEvm.MinimumValue = -1000.0;
            m_Limit64QamR5B6RmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit64QamR5B6RmsEvm.Size = 7;
            SetScpiCommand(m_Limit64QamR5B6RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QA64:R5B6", false);

            m_Limit256QamR3B4RmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit256QamR3B4RmsEvm.Key = "Limit256QamR3B4RmsEvm";
            m_Limit256QamR3B4RmsEvm.DefaultValue = -30.0;
            m_Limit256QamR3B4RmsEvm.MaximumValue = 0.0;
            m_Limit256QamR3B4RmsEvm.MinimumValue = -1000.0;
            m_Limit256QamR3B4RmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit256QamR3B4RmsEvm.Size = 7;
            SetScpiCommand(m_Limit256QamR3B4RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QA256:R3B4", false);

            m_Limit256QamR5B6RmsEvm = new RelativeAmplitudeParameterArray();
            m_Limit256QamR5B6RmsEvm.Key = "Limit256QamR5B6RmsEvm";
            m_Limit256QamR5B6RmsEvm.DefaultValue = -32.0;
            m_Limit256QamR5B6RmsEvm.MaximumValue = 0.0;
            m_Limit256QamR5B6RmsEvm.MinimumValue = -1000.0;
            m_Limit256QamR5B6RmsEvm.SaveRecallType = RecallType.Calculate;
            m_Limit256QamR5B6RmsEvm.Size = 7;
            SetScpiCommand(m_Limit256QamR5B6RmsEvm, node + ":EVM:LIMit:STANdard<" + 7 + ">:RMS:QA256:R5B6", false);

            // The carrier suppression limit is a single positive value, defaulting to 15 within 0
            // to 100. Key and recall type are set after Value here, unlike most blocks in this
            // method.
            m_LimitRfCarrSuppress = new RelativeAmplitudeParameter();
            m_LimitRfCarrSuppress.DefaultValue = 15.0;
            m_LimitRfCarrSuppress.Value = m_LimitRfCarrSuppress.DefaultValue;
            m_LimitRfCarrSuppress.MinValue = 0.0;
            m_LimitRfCarrSuppress.MaxValue = 100.0;
            m_LimitRfCarrSuppress.Key = "LimitRfCarrSuppress";
            m_LimitRfCarrSuppress.SaveRecallType = RecallType.Calculate;
            SetScpiCommand(m_LimitRfCarrSuppress, node + ":EVM:LIMit:CSUPpression");           
            // The RMS EVM and 1000-chip EVM limits are plain doubles on a 0 to 100 scale with a
            // "%" suffix, defaulting to 16 and 35. Neither is a per-standard array.
            m_LimitRmsEvm = new DoubleParameter();
            m_LimitRmsEvm.DefaultValue = 16.0;
            m_LimitRmsEvm.Value = m_LimitRmsEvm.DefaultValue;
            m_LimitRmsEvm.MinValue = 0.0;
            m_LimitRmsEvm.MaxValue = 100.0;
            m_LimitRmsEvm.Key = "LimitRmsEvm";
            m_LimitRmsEvm.SaveRecallType = RecallType.Calculate;
            m_LimitRmsEvm.FormattedValueSuffix = "%";
            SetScpiCommand(m_LimitRmsEvm, node + ":EVM:LIMit:RMS");

            m_Limit1000ChipsEvm = new DoubleParameter();
            m_Limit1000ChipsEvm.DefaultValue = 35.0;
            m_Limit1000ChipsEvm.Value = m_Limit1000ChipsEvm.DefaultValue;
            m_Limit1000ChipsEvm.MinValue = 0.0;
            m_Limit1000ChipsEvm.MaxValue = 100.0;
            m_Limit1000ChipsEvm.Key = "Limit1000ChipsEvm";
            m_Limit1000ChipsEvm.FormattedValueSuffix = "%";
            m_Limit1000ChipsEvm.SaveRecallType = RecallType.Calculate;
            SetScpiCommand(m_Limit1000ChipsEvm, node + ":EVM:LIMit:CHIP");

            #endregion

            #region Flatness
            // Both upper segments default to 2 within 0.1 to 10. Each segment has its own SEG1 or
            // SEG2 path under ":FLATness:LIMit:STANdard<7>".
            m_UpperLimitA = new RelativeAmplitudeParameterArray();
            m_UpperLimitA.Key = "UpperLimitA";
            m_UpperLimitA.DefaultValue = 2.0;
            m_UpperLimitA.MaximumValue = 10.0;
            m_UpperLimitA.MinimumValue = 0.1;
            m_UpperLimitA.SaveRecallType = RecallType.Calculate;
            m_UpperLimitA.Size = 7;
            SetScpiCommand(m_UpperLimitA, node + ":FLATness:LIMit:STANdard<" + 7 + ">:UPPer:SEG1", false);

            m_UpperLimitB = new RelativeAmplitudeParameterArray();
            m_UpperLimitB.Key = "UpperLimitB";
            m_UpperLimitB.DefaultValue = 2.0;
            m_UpperLimitB.MaximumValue = 10.0;
            m_UpperLimitB.MinimumValue = 0.1;
            m_UpperLimitB.SaveRecallType = RecallType.Calculate;
            m_UpperLimitB.Size = 7;
            SetScpiCommand(m_UpperLimitB, node + ":FLATness:LIMit:STANdard<" + 7 + ">:UPPer:SEG2", false);

            // Segment 1 defaults to -2 with a maximum of 0.1. Segment 2 defaults to -4 with a
            // maximum of -0.1, so only segment 1 can be set slightly above zero.
            m_LowerLimitA = new RelativeAmplitudeParameterArray();
            m_LowerLimitA.Key = "LowerLimitA";
            m_LowerLimitA.DefaultValue = -2.0;
            m_LowerLimitA.MaximumValue = 0.1;
            m_LowerLimitA.MinimumValue = -10.0;
            m_LowerLimitA.SaveRecallType = RecallType.Calculate;
            m_LowerLimitA.Size = 7;
            SetScpiCommand(m_LowerLimitA, node + ":FLATness:LIMit:STANdard<" + 7 + ">:LOWer:SEG1", false);

            m_LowerLimitB = new RelativeAmplitudeParameterArray();
            m_LowerLimitB.Key = "LowerLimitB";
            m_LowerLimitB.DefaultValue = -4.0;
            m_LowerLimitB.MaximumValue = -0.1;
            m_LowerLimitB.MinimumValue = -10.0;
            m_LowerLimitB.SaveRecallType = RecallType.Calculate;
            m_LowerLimitB.Size = 7;
            SetScpiCommand(m_LowerLimitB, node + ":FLATness:LIMit:STANdard<" + 7 + ">:LOWer:SEG2", false);

        #endregion

            #region add
            // This flag is hidden, defaults to true and has Value set directly to true. It has no
            // command path.
            m_updateDispalyResult = new BooleanParameter();
            m_updateDispalyResult.CustomerVisible = false;
            m_updateDispalyResult.DefaultValue = true;
            m_updateDispalyResult.Key = "UpdateDisplayResult";
            m_updateDispalyResult.SaveRecallType = RecallType.Calculate;
            m_updateDispalyResult.Value = true;

            // The selected row is 1-based, with no practical upper bound (int.MaxValue). It has no
            // recall type or command path set here.
            m_selectedRowNum = new IntParameter();
            m_selectedRowNum.Key = SAMParameterNameString.SelectedRowNum;
            m_selectedRowNum.DefaultValue = 1;
            m_selectedRowNum.Value = 1;
            m_selectedRowNum.MinValue = 1;
            m_selectedRowNum.MaxValue = int.MaxValue;

            // This flag defaults to false. Value and SaveRecallType are not assigned, so they stay
            // at whatever the BooleanParameter constructor leaves.
            m_showAllSummaryItems = new BooleanParameter();
            m_showAllSummaryItems.Key = SAMParameterNameString.ShowAllSummaryItems;
            m_showAllSummaryItems.DefaultValue = false;

            // The view selector is registered with an absolute ":DISPlay" path instead of the node
            // prefix, so it sits outside the calculate subtree. In SCPI, the bracketed ":SELect"
            // is an optional keyword.
            m_viewSwitch = new EnumParameter<WLSViewSelect>(true, null);
            m_viewSwitch.Key = SAMParameterNameString.ViewSelect;
            m_viewSwitch.DefaultValue = WLSViewSelect.Priview;
            m_viewSwitch.Value = m_viewSwitch.DefaultValue;
            m_viewSwitch.SaveRecallType = RecallType.Calculate;
            SetScpiCommand(m_viewSwitch, ":DISPlay:WLSequence:VIEW[:SELect]");
            #endregion


            #region measure calc parameters

            // This defaults to 0 within 0 to 135. The step number below follows the same pattern
            // with a range of 0 to 405.
            m_MeasReadFetchAcqNumber = new IntParameter();
            m_MeasReadFetchAcqNumber.CustomerVisible = true;
            m_MeasReadFetchAcqNumber.DefaultValue = 0;
            m_MeasReadFetchAcqNumber.MinValue = 0;
            m_MeasReadFetchAcqNumber.MaxValue = 135;
            m_MeasReadFetchAcqNumber.Key = "MeasReadFetchAcquisitionNumber";
            m_MeasReadFetchAcqNumber.SaveRecallType = RecallType.Calculate;
            m_MeasReadFetchAcqNumber.Value = m_MeasReadFetchAcqNumber.DefaultValue;

            m_MeasReadFetchStepNumber = new IntParameter();
            m_MeasReadFetchStepNumber.CustomerVisible = true;
            m_MeasReadFetchStepNumber.DefaultValue = 0;
            m_MeasReadFetchStepNumber.MinValue = 0;
            m_MeasReadFetchStepNumber.MaxValue = 405;
            m_MeasReadFetchStepNumber.Key = "MeasReadFetchAnalysisStepNumber";
            m_MeasReadFetchStepNumber.SaveRecallType = RecallType.Calculate;
            m_MeasReadFetchStepNumber.Value = m_MeasReadFetchStepNumber.DefaultValue;

            // The bitmap defaults to int.MaxValue, which is 0x7FFFFFFF, so all 31 non-sign bits
            // are set. The minimum of 0 keeps negative values out.
            m_MeasReadFetchMeasBitmap = new IntParameter();
            m_MeasReadFetchMeasBitmap.CustomerVisible = true;
            m_MeasReadFetchMeasBitmap.DefaultValue = int.MaxValue;
            m_MeasReadFetchMeasBitmap.MinValue = 0;
            m_MeasReadFetchMeasBitmap.MaxValue = int.MaxValue;
            m_MeasReadFetchMeasBitmap.Key = "MeasReadFetchMeasBitmap";
            m_MeasReadFetchMeasBitmap.SaveRecallType = RecallType.Calculate;
            m_MeasReadFetchMeasBitmap.Value = m_MeasReadFetchMeasBitmap.DefaultValue;

            // This selector accepts 0 to 3 and defaults to 0.
            m_MeasReadFetchType = new IntParameter();
            m_MeasReadFetchType.CustomerVisible = true;
            m_MeasReadFetchType.DefaultValue = 0;
            m_MeasReadFetchType.MinValue = 0;
            m_MeasReadFetchType.MaxValue = 3;
            m_MeasReadFetchType.Key = "MeasReadFetchBasicIQBinary";
            m_MeasReadFetchType.SaveRecallType = RecallType.Calculate;
            m_MeasReadFetchType.Value = m_MeasReadFetchType.DefaultValue;

            // The value is constrained to -1 through 1 and starts at the lower bound of -1. No
            // recall type or command path is set.
            m_passFail = new DoubleParameter();
            m_passFail.Key = "SequencePassFail";
            m_passFail.DefaultValue = -1.0;
            m_passFail.MinValue = -1.0;
            m_passFail.MaxValue = 1.0;
            m_passFail.Value = m_passFail.DefaultValue;

            // Creates a seven-element int array with the key "SemOffsetCount" and an empty display
            // name, a range of 1 to 4 and a default of 4.
            m_semOffsetCount = CreateIntParamArray("SemOffsetCount"
                 , ""
                , 7
                , 1
                , 4
                , 4);

            // This ranges from 1 to 7 and defaults to 7, the same count as the seven-element
            // per-standard arrays above.
            m_radioStandardCount = new IntParameter();
            m_radioStandardCount.Key = "RadioStandardCount";
            m_radioStandardCount.MinValue = 1;
            m_radioStandardCount.MaxValue = 7;
            m_radioStandardCount.DefaultValue = 7;
            m_radioStandardCount.Value = m_radioStandardCount.DefaultValue;

            // This display flag defaults to true. It is the only parameter in this method with
            // RecallType.HardwareSetup.
            m_displayResults = new BooleanParameter();
            m_displayResults.CustomerVisible = true;
            m_displayResults.DefaultValue = true;
            m_displayResults.Key = "Display Results";
            m_displayResults.SaveRecallType = RecallType.HardwareSetup;
            m_displayResults.Value = true;
            #endregion
        }

		/// <summary>
		/// A static helper that builds an int array with a key, size, range and default. It always
		/// uses RecallType.Calculate and gives every element the same display name. It does not
		/// register a command path.
		/// </summary>
		public static IIntParameterArray CreateIntParamArray(
			string key,
			string dispKey,
			int size,
			int min,
			int max,
			int def)
		{
			IIntParameterArray array = new IntParameterArray();
			array.Key = key;
			// Size is set first, so the DisplayName loop below reaches every element. With size 7
			// the loop sets indices 0 to 6.
			array.Size = size;
			array.MinimumValue = min;
			array.MaximumValue = max;
			array.DefaultValue = def;
			array.SaveRecallType = RecallType.Calculate;
			for (int i = 0; i < array.Size; ++i)
			{
				array[i].DisplayName = dispKey;
			}
			return array;
		}
    }
    #endregion

}
