/*
 * Builds and configures the parameter set for an EDGE EVM measurement. The set covers burst sync
 * and demod options, a large grid of pass/fail limit values, LO mode, internal preamp and IF
 * settings, and two symbol-rate step sequences. The constructor runs four private steps in a fixed
 * order: allocate every parameter object, build the symbol-rate step providers from the public
 * tables, fill in keys, ranges, defaults and display formatting, then attach SCPI command paths.
 * Limit parameters are arranged by quantity, by BTS or MS variant and by Normal or Extreme
 * condition, with extra EVM variants per modulation under NSR and HSR prefixes. The parent
 * dictionary passed in is read once to choose the LO mode default, and IoUtils capability flags
 * decide whether the preamp and IF gain parameters receive command paths.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.FrameworkCore;
using BriroDor.FrameworkPresentation;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements.EvdoEnums;

#region - namespace and Class definition -
namespace BriroDor.Measurements.EdgeEvm
{
  /// <summary>
  /// Factory for the EDGE EVM measurement's parameter objects, derived from StateFactoryBase and
  /// named by the string passed to the base constructor. Each setting lives in a private field
  /// typed by its interface (IEnumParameter, IBooleanParameter, IDoubleParameter,
  /// IFrequencyParameter) and receives a concrete instance in CreateDataObjects. The empty
  /// DesignerCategory attribute keeps Visual Studio from opening the class in its component
  /// designer, so the file opens as plain code.
  /// </summary>
  [DesignerCategory("")]
  public class EdgeEvmParameterStateFactory : StateFactoryBase
  {
    #region - Constant Definitions -
    /// <summary>
    /// Public constant 8.0. Because it is const, its value is compiled into every caller that reads
    /// it, so changing it means rebuilding those callers as well as this assembly.
    /// </summary>
    public const Double AqpskScpirLimitAbsThreshold = 8.0;
    #endregion

    #region - Public Variables -

    /// <summary>
    /// Eight downlink symbol rates, each double the one before, from 7500 up to 960000.
    /// CreateStepProvider wraps this array to build the downlink symbol-rate step provider.
    /// readonly fixes only the array reference; the elements themselves can still be written.
    /// </summary>
    public readonly double[] symbolRateTableDownlink = new double[] { 7500, 15000, 30000, 60000, 120000, 240000, 480000, 960000 };
    /// <summary>
    /// Same doubling pattern shifted one place up: it starts at 15000 and ends at 1920000, twice
    /// the downlink maximum. Both tables hold eight entries, so uplink index i equals downlink
    /// index i+1 for i from 0 to 6, e.g. uplink[0] = downlink[1] = 15000.
    /// </summary>
    public readonly double[] symbolRateTableUplink   = new double[] { 15000, 30000, 60000, 120000, 240000, 480000, 960000, 1920000 };
    
    #endregion
      
    #region - Constructor and Destructor -
    /// <summary>
		/// constructor to create an instance of the factory
		/// </summary>
    public EdgeEvmParameterStateFactory(IDataDictionary parent) : base("EdgeEvmParameterStateFactory")
    {
      // Must run first: before this call every parameter field is null, and both
      // InitializeDataObjects and SetScpi dereference those fields, so moving it later would throw
      // NullReferenceException.
      CreateDataObjects();
      // Reads symbolRateTableDownlink and symbolRateTableUplink. Those arrays come from field
      // initializers, which C# runs before any constructor body, so they are already filled here;
      // this step does not touch the parameter objects.
      CreateStepProvider();

      // Sets keys, ranges, defaults and formatting on the objects just allocated. The parent
      // dictionary is used here only to pick the LO mode default, and the two internal preamp
      // parameters receive their SCPI commands inside this call rather than in SetScpi.
      InitializeDataObjects(parent);
      // Runs last, so every parameter already carries its key and default when it is handed to
      // SetScpiCommand together with its path.
      SetScpi();
    }
    #endregion

    #region - Public Properties -
    #endregion

    #region - Nonpublic data objects -

    /// <summary>
    /// Burst sync source selector of type GsmBurstSyncType; it defaults to NormalBurst and is bound
    /// to the BSYNc:SOURce command.
    /// </summary>
    private IEnumParameter   m_burstSync;

    // Temporary copy of BurstSync value, to allow the measurement to run when using
    // the EDGE burstsync option, without affecting the global BurstSync setting.
    private IEnumParameter   m_BurstSyncTemp;
    /// <summary>
    /// Companion flag for the temporary burst sync copy; it starts false and, like that copy, is
    /// saved with the instrument state, so both are restored together on recall.
    /// </summary>
    private IBooleanParameter m_BurstSyncTempFlag;
    /// <summary>
    /// Droop compensation switch, on by default, controlled through the DROop command.
    /// </summary>
    private IBooleanParameter m_droopComp;
    /// <summary>
    /// Frequency error tolerance range, a FreqErrorTolRange enum defaulting to Normal and saved
    /// with the instrument state.
    /// </summary>
    private IEnumParameter   m_freqErrorTolRange;
    /// <summary>
    /// Polar modulation alignment switch, off by default, whose command sits under the burst sync
    /// subtree.
    /// </summary>
    private IBooleanParameter m_polarModAlign;
    /// <summary>
    /// Test condition selector of type TestConditionType, default Normal, set through the limit
    /// TYPE command; the limit fields below come in Normal and Extreme pairs.
    /// </summary>
    private IEnumParameter   m_testCondition;

    /// <summary>
    /// Master switch for limit testing, on by default.
    /// </summary>
    private IBooleanParameter m_limitTest;
    /// <summary>
    /// 8PSK RMS EVM limits, one per BTS/MS and Normal/Extreme pairing; defaults rise 7, 8, 9, 10
    /// percent in declaration order.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsBtsNormal;
    private IDoubleParameter m_limitEvmRmsBtsExtreme;
    private IDoubleParameter m_limitEvmRmsMsNormal;
    private IDoubleParameter m_limitEvmRmsMsExtreme;

    /// <summary>
    /// BTS Normal RMS EVM limits under the NSR prefix for 16QAM, 32QAM and two AQPSK SCPIR
    /// variants; defaults 5, 5, 7 and 5 percent.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsBtsNormalNsrQam16;
    private IDoubleParameter m_limitEvmRmsBtsNormalNsrQam32;
    private IDoubleParameter m_limitEvmRmsBtsNormalNsrAqpskScpirLow;
    private IDoubleParameter m_limitEvmRmsBtsNormalNsrAqpskScpirHigh;
   
    /// <summary>
    /// Extreme counterparts of the four BTS NSR limits above, defaulting to 6, 6, 8 and 6 percent.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsBtsExtremeNsrQam16;
    private IDoubleParameter m_limitEvmRmsBtsExtremeNsrQam32;
    private IDoubleParameter m_limitEvmRmsBtsExtremeNsrAqpskScpirLow;
    private IDoubleParameter m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh;

    /// <summary>
    /// MS NSR limits cover 16QAM and 32QAM only, with no AQPSK pair; the Normal 16QAM default is 7
    /// percent and 32QAM sits at 100.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsMsNormalNsrQam16;
    private IDoubleParameter m_limitEvmRmsMsNormalNsrQam32;

    /// <summary>
    /// MS Extreme NSR limits: 16QAM defaults to 8 percent, 32QAM to 100.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsMsExtremeNsrQam16;
    private IDoubleParameter m_limitEvmRmsMsExtremeNsrQam32;

    /// <summary>
    /// HSR limits for BTS Normal across QPSK, 16QAM and 32QAM, defaulting to 7, 4 and 4 percent.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsBtsNormalHsrQpsk;
    private IDoubleParameter m_limitEvmRmsBtsNormalHsrQam16;
    private IDoubleParameter m_limitEvmRmsBtsNormalHsrQam32;

    /// <summary>
    /// BTS Extreme HSR limits, one point above Normal: 8, 5 and 5 percent.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsBtsExtremeHsrQpsk;
    private IDoubleParameter m_limitEvmRmsBtsExtremeHsrQam16;
    private IDoubleParameter m_limitEvmRmsBtsExtremeHsrQam32;

    /// <summary>
    /// MS Normal HSR limits: QPSK defaults to 9 percent, while 16QAM and 32QAM start at 100, the
    /// top of their range.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsMsNormalHsrQpsk;
    private IDoubleParameter m_limitEvmRmsMsNormalHsrQam16;
    private IDoubleParameter m_limitEvmRmsMsNormalHsrQam32;

    /// <summary>
    /// MS Extreme HSR limits: QPSK 10 percent, 16QAM and 32QAM 100.
    /// </summary>
    private IDoubleParameter m_limitEvmRmsMsExtremeHsrQpsk;
    private IDoubleParameter m_limitEvmRmsMsExtremeHsrQam16;
    private IDoubleParameter m_limitEvmRmsMsExtremeHsrQam32;

    /// <summary>
    /// Peak EVM limits: 22 percent for both BTS conditions and 30 for both MS conditions.
    /// </summary>
    private IDoubleParameter m_limitEvmPeakBtsNormal;
    private IDoubleParameter m_limitEvmPeakBtsExtreme;
    private IDoubleParameter m_limitEvmPeakMsNormal;
    private IDoubleParameter m_limitEvmPeakMsExtreme;

    /// <summary>
    /// 95th-percentile EVM limits: 11 percent for BTS and 15 for MS, the same in Normal and
    /// Extreme.
    /// </summary>
    private IDoubleParameter m_limitEvm95percentBtsNormal;
    private IDoubleParameter m_limitEvm95percentBtsExtreme;
    private IDoubleParameter m_limitEvm95percentMsNormal;
    private IDoubleParameter m_limitEvm95percentMsExtreme;

    /// <summary>
    /// I/Q origin offset limits in dB on a range of -100 to 0; BTS defaults to -35 and MS to -30.
    /// </summary>
    private IDoubleParameter m_limitIqOffsetBtsNormal;
    private IDoubleParameter m_limitIqOffsetBtsExtreme;
    private IDoubleParameter m_limitIqOffsetMsNormal;
    private IDoubleParameter m_limitIqOffsetMsExtreme;

    /// <summary>
    /// Frequency error limits in ppm. BTS has three variants per condition (plain, Micro, Pico) and
    /// MS has one; the Pico and MS variants default to 0.1 and the rest to 0.05.
    /// </summary>
    private IDoubleParameter m_limitFreqErrBtsNormal;
    private IDoubleParameter m_limitFreqErrBtsMicroNormal;
    private IDoubleParameter m_limitFreqErrBtsPicoNormal;
    private IDoubleParameter m_limitFreqErrBtsExtreme;
    private IDoubleParameter m_limitFreqErrBtsMicroExtreme;
    private IDoubleParameter m_limitFreqErrBtsPicoExtreme;
    private IDoubleParameter m_limitFreqErrMsNormal;
    private IDoubleParameter m_limitFreqErrMsExtreme;

    /// <summary>
    /// Peak phase error limits carrying a Gmsk suffix, 0 to 180 degrees, all four defaulting to 20.
    /// </summary>
    private IDoubleParameter m_limitPhaseErrPeakBtsNormalGmsk;
    private IDoubleParameter m_limitPhaseErrPeakBtsExtremeGmsk;
    private IDoubleParameter m_limitPhaseErrPeakMsNormalGmsk;
    private IDoubleParameter m_limitPhaseErrPeakMsExtremeGmsk;

    /// <summary>
    /// RMS phase error limits on the same 0 to 180 degree range, all four defaulting to 5.
    /// </summary>
    private IDoubleParameter m_limitPhaseErrRmsBtsNormalGmsk;
    private IDoubleParameter m_limitPhaseErrRmsBtsExtremeGmsk;
    private IDoubleParameter m_limitPhaseErrRmsMsNormalGmsk;
    private IDoubleParameter m_limitPhaseErrRmsMsExtremeGmsk;

    /// <summary>
    /// LO mode selector whose default is computed from the parent dictionary at construction; it is
    /// hidden from the customer and bound to a diagnostic command.
    /// </summary>
    private IEnumParameter m_loMode;

    /// <summary>
    /// Internal preamp on/off and band; they get SCPI commands only when IoUtils reports the
    /// internal preamp as available.
    /// </summary>
    private IBooleanParameter m_internalPreampOnOff;
    private IEnumParameter m_internalPreampBand;

    /// <summary>
    /// IF bandwidth, a frequency parameter that accepts NaN and defaults to 2.5e6.
    /// </summary>
    private IFrequencyParameter m_ifBw;

    /// <summary>
    /// IF gain auto switch and IF gain state, both off by default; they get SCPI commands only when
    /// IoUtils reports IF gain as available.
    /// </summary>
    private IBooleanParameter m_ifGainAutoMan;
    private IBooleanParameter m_ifGainState;

    // stepproviders for Symbol Rate with DownLink and UpLink table to be choosed
    private ExplicitSequenceProvider m_stepProviderSymbolRateDownlink;
    /// <summary>
    /// Built in CreateStepProvider from symbolRateTableUplink; its downlink sibling is built from
    /// symbolRateTableDownlink.
    /// </summary>
    private ExplicitSequenceProvider m_stepProviderSymbolRateUplink;
    #endregion

    #region - Methods Creating DataObjects -
    // Creating the various DataObjects for this state
    private void CreateDataObjects()
    {
      
      // Both burst sync parameters use GsmBurstSyncType, so a value can move between the live
      // setting and the temporary copy with no conversion. Every enum parameter in this method is
      // built with the same (true, null) arguments.
      m_burstSync = new EnumParameter<GsmBurstSyncType>(true, null);
      m_BurstSyncTemp = new EnumParameter<GsmBurstSyncType>(true, null);
      m_BurstSyncTempFlag = new BooleanParameter();

      // The plain boolean and double parameters take no constructor arguments; everything that
      // sets them apart comes later from InitializeDataObjects.
      m_droopComp = new BooleanParameter();
      m_freqErrorTolRange = new EnumParameter<FreqErrorTolRange>(true, null);
      m_polarModAlign = new BooleanParameter();
      m_testCondition = new EnumParameter<TestConditionType>(true, null);

      // Apart from the master switch, every limit in this block is a DoubleParameter; their
      // ranges, units and defaults are set by InitializeDataObjects.
      m_limitTest = new BooleanParameter();
      m_limitEvmRmsBtsNormal = new DoubleParameter();
      m_limitEvmRmsBtsExtreme = new DoubleParameter();
      m_limitEvmRmsMsNormal = new DoubleParameter();
      m_limitEvmRmsMsExtreme = new DoubleParameter();

      m_limitEvmRmsBtsNormalNsrQam16 = new DoubleParameter();
      m_limitEvmRmsBtsNormalNsrQam32 = new DoubleParameter();
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow = new DoubleParameter();
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh= new DoubleParameter();
      m_limitEvmRmsBtsExtremeNsrQam16 = new DoubleParameter();
      m_limitEvmRmsBtsExtremeNsrQam32 = new DoubleParameter();
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow = new DoubleParameter();
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh = new DoubleParameter();
      
      m_limitEvmRmsMsNormalNsrQam16 = new DoubleParameter();
      m_limitEvmRmsMsNormalNsrQam32 = new DoubleParameter();

      m_limitEvmRmsMsExtremeNsrQam16 = new DoubleParameter();
      m_limitEvmRmsMsExtremeNsrQam32 = new DoubleParameter();
      
      m_limitEvmRmsBtsNormalHsrQpsk = new DoubleParameter();
      m_limitEvmRmsBtsNormalHsrQam16 = new DoubleParameter();
      m_limitEvmRmsBtsNormalHsrQam32 = new DoubleParameter();

      m_limitEvmRmsBtsExtremeHsrQpsk = new DoubleParameter();
      m_limitEvmRmsBtsExtremeHsrQam16 = new DoubleParameter();
      m_limitEvmRmsBtsExtremeHsrQam32 = new DoubleParameter();

      m_limitEvmRmsMsNormalHsrQpsk = new DoubleParameter();
      m_limitEvmRmsMsNormalHsrQam16 = new DoubleParameter();
      m_limitEvmRmsMsNormalHsrQam32 = new DoubleParameter();

      m_limitEvmRmsMsExtremeHsrQpsk = new DoubleParameter();
      m_limitEvmRmsMsExtremeHsrQam16 = new DoubleParameter();
      m_limitEvmRmsMsExtremeHsrQam32 = new DoubleParameter();

      m_limitEvmPeakBtsNormal = new DoubleParameter();
      m_limitEvmPeakBtsExtreme = new DoubleParameter();
      m_limitEvmPeakMsNormal = new DoubleParameter();
      m_limitEvmPeakMsExtreme = new DoubleParameter();

      m_limitEvm95percentBtsNormal = new DoubleParameter();
      m_limitEvm95percentBtsExtreme = new DoubleParameter();
      m_limitEvm95percentMsNormal = new DoubleParameter();
      m_limitEvm95percentMsExtreme = new DoubleParameter();

      m_limitIqOffsetBtsNormal = new DoubleParameter();
      m_limitIqOffsetBtsExtreme = new DoubleParameter();
      m_limitIqOffsetMsNormal = new DoubleParameter();
      m_limitIqOffsetMsExtreme = new DoubleParameter();

      m_limitFreqErrBtsNormal = new DoubleParameter();
      m_limitFreqErrBtsMicroNormal = new DoubleParameter();
      m_limitFreqErrBtsPicoNormal = new DoubleParameter();
      m_limitFreqErrBtsExtreme = new DoubleParameter();
      m_limitFreqErrBtsMicroExtreme = new DoubleParameter();
      m_limitFreqErrBtsPicoExtreme = new DoubleParameter();
      m_limitFreqErrMsNormal = new DoubleParameter();
      m_limitFreqErrMsExtreme = new DoubleParameter();

      m_limitPhaseErrRmsBtsNormalGmsk = new DoubleParameter();
      m_limitPhaseErrRmsBtsExtremeGmsk = new DoubleParameter();
      m_limitPhaseErrRmsMsNormalGmsk = new DoubleParameter();
      m_limitPhaseErrRmsMsExtremeGmsk = new DoubleParameter();

      m_limitPhaseErrPeakBtsNormalGmsk = new DoubleParameter();
      m_limitPhaseErrPeakBtsExtremeGmsk = new DoubleParameter();
      m_limitPhaseErrPeakMsNormalGmsk = new DoubleParameter();
      m_limitPhaseErrPeakMsExtremeGmsk = new DoubleParameter();
      
      // The enum type given here (LOMode, and PreampBand below) fixes which values
      // InitializeDataObjects can assign as defaults.
      m_loMode = new EnumParameter<LOMode>(true, null);

      m_internalPreampOnOff = new BooleanParameter();
      m_internalPreampBand = new EnumParameter<PreampBand>(true, null);

      // The IF bandwidth is a FrequencyParameter rather than a DoubleParameter, which is why it is
      // declared through IFrequencyParameter.
      m_ifBw = new FrequencyParameter();

      // Both IF gain parameters are booleans: one chooses auto or manual, the other holds the gain
      // state.
      m_ifGainAutoMan = new BooleanParameter();
      m_ifGainState = new BooleanParameter();
    }
    #endregion

    #region - Method to Initialize data objects -
    // Initialize the data objects.
    private void InitializeDataObjects(IDataDictionary parent)
    {

      // The key contains a space. Value repeats the NormalBurst literal instead of copying
      // DefaultValue, so keep the two in step if the default changes.
      m_burstSync.Key = "Burst Sync";
      m_burstSync.DefaultValue = GsmBurstSyncType.NormalBurst;
      m_burstSync.Value = GsmBurstSyncType.NormalBurst;

      // Starts at the same NormalBurst default as the live setting but, unlike it, is explicitly
      // given InstrumentState save/recall.
      m_BurstSyncTemp.Key = "BurstSyncTemp";
      m_BurstSyncTemp.DefaultValue = GsmBurstSyncType.NormalBurst;
      m_BurstSyncTemp.SaveRecallType = SaveRecallType.InstrumentState;
      m_BurstSyncTemp.Value = m_BurstSyncTemp.DefaultValue;

      // Defaults to false and shares the InstrumentState save category with the temporary burst
      // sync copy.
      m_BurstSyncTempFlag.Key = "BurstSyncTempFlag";
      m_BurstSyncTempFlag.DefaultValue = false;
      m_BurstSyncTempFlag.SaveRecallType = SaveRecallType.InstrumentState;
      m_BurstSyncTempFlag.Value = m_BurstSyncTempFlag.DefaultValue;

      // Default true, so droop compensation is on right after construction.
      m_droopComp.Key = "DroopComp";
      m_droopComp.DefaultValue = true;
      m_droopComp.Value = true;

      // Pattern used by many parameters here: DefaultValue is set first and Value is then copied
      // from it, so the starting value cannot drift from the default.
      m_freqErrorTolRange.Key = "FreqErrorTolRange";
      m_freqErrorTolRange.DefaultValue = FreqErrorTolRange.Normal;
      m_freqErrorTolRange.SaveRecallType = SaveRecallType.InstrumentState;
      m_freqErrorTolRange.Value = m_freqErrorTolRange.DefaultValue;

      // Polar modulation alignment starts off; Value repeats the false literal rather than reading
      // DefaultValue.
      m_polarModAlign.Key = "PolarModAlign";
      m_polarModAlign.DefaultValue = false;
      m_polarModAlign.Value = false;

      // Starts at Normal, so the Normal-condition limits are the ones the test condition selects
      // at construction.
      m_testCondition.Key = "TestCondition";
      m_testCondition.DefaultValue = TestConditionType.Normal;
      m_testCondition.Value = TestConditionType.Normal;

      // The key string is spelled LimistTest, so any lookup by key must use that exact text.
      m_limitTest.Key = "LimistTest";
      m_limitTest.DefaultValue = true;
      m_limitTest.Value = true;

      // Template shared by every EVM limit below: range 0 to 100, FormatString {0:F2} with
      // Fixed(2) accuracy, step 1.0, RpgProvider 0.1 and a % suffix. For the default 7.0, {0:F2}
      // yields 7.00, shown with the % suffix. MaxValue and MinValue are set before DefaultValue
      // and Value, so the bounds already exist when the values are assigned.
      m_limitEvmRmsBtsNormal.Key = "LimitEvmRmsBtsNormal";
      m_limitEvmRmsBtsNormal.MaxValue = 100.0;
      m_limitEvmRmsBtsNormal.MinValue = 0.0;
      m_limitEvmRmsBtsNormal.DefaultValue = 7.0;
      m_limitEvmRmsBtsNormal.DisplayName = "NB 8PSK RMS EVM Limit";
      m_limitEvmRmsBtsNormal.Value = 7.0;
      m_limitEvmRmsBtsNormal.FormatString = "{0:F2}";
      m_limitEvmRmsBtsNormal.Accuracy = AccuracyFactory.Fixed(2);
      // StepProvider moves the limit by a whole point, e.g. 7.00 to 8.00, while RpgProvider moves
      // it by a tenth, 7.00 to 7.10.
      m_limitEvmRmsBtsNormal.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsNormal.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsNormal.FormattedValueSuffix = "%";

      // The four 8PSK RMS limits set Value from a literal equal to DefaultValue (8.0 here), so
      // change both lines together.
      m_limitEvmRmsBtsExtreme.Key = "LimitEvmRmsBtsExtreme";
      m_limitEvmRmsBtsExtreme.MaxValue = 100.0;
      m_limitEvmRmsBtsExtreme.MinValue = 0.0;
      m_limitEvmRmsBtsExtreme.DefaultValue = 8.0;
      // The display name matches the Normal entry, so the four 8PSK RMS limits differ only by Key;
      // use the Key to tell them apart.
      m_limitEvmRmsBtsExtreme.DisplayName = "NB 8PSK RMS EVM Limit";
      m_limitEvmRmsBtsExtreme.Value = 8.0;
      m_limitEvmRmsBtsExtreme.FormatString = "{0:F2}";
      m_limitEvmRmsBtsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsExtreme.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsExtreme.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsExtreme.FormattedValueSuffix = "%";

      // MS Normal starts at 9 percent, two points above BTS Normal.
      m_limitEvmRmsMsNormal.Key = "LimitEvmRmsMsNormal";
      m_limitEvmRmsMsNormal.MaxValue = 100.0;
      m_limitEvmRmsMsNormal.MinValue = 0.0;
      m_limitEvmRmsMsNormal.DefaultValue = 9.0;
      m_limitEvmRmsMsNormal.DisplayName = "NB 8PSK RMS EVM Limit";
      m_limitEvmRmsMsNormal.Value = 9.0;
      m_limitEvmRmsMsNormal.FormatString = "{0:F2}";
      m_limitEvmRmsMsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsNormal.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsNormal.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsNormal.FormattedValueSuffix = "%";

      m_limitEvmRmsMsExtreme.Key = "LimitEvmRmsMsExtreme";
      m_limitEvmRmsMsExtreme.MaxValue = 100.0;
      m_limitEvmRmsMsExtreme.MinValue = 0.0;
      m_limitEvmRmsMsExtreme.DefaultValue = 10.0;
      m_limitEvmRmsMsExtreme.DisplayName = "NB 8PSK RMS EVM Limit";
      m_limitEvmRmsMsExtreme.Value = 10.0;
      m_limitEvmRmsMsExtreme.FormatString = "{0:F2}";
      m_limitEvmRmsMsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsExtreme.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsExtreme.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsExtreme.FormattedValueSuffix = "%";

      // NSR and HSR limits take Value from DefaultValue instead of repeating the literal, so
      // editing DefaultValue alone also moves the starting value.
      m_limitEvmRmsBtsNormalNsrQam16.Key = "LimitEvmRmsBtsNormalNsrQam16";
      m_limitEvmRmsBtsNormalNsrQam16.MaxValue = 100.0;
      m_limitEvmRmsBtsNormalNsrQam16.MinValue = 0.0;
      m_limitEvmRmsBtsNormalNsrQam16.DefaultValue = 5.0;
      m_limitEvmRmsBtsNormalNsrQam16.DisplayName = "NB 16QAM RMS EVM Limit";
      m_limitEvmRmsBtsNormalNsrQam16.Value = m_limitEvmRmsBtsNormalNsrQam16.DefaultValue;
      m_limitEvmRmsBtsNormalNsrQam16.FormatString = "{0:F2}";
      m_limitEvmRmsBtsNormalNsrQam16.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsNormalNsrQam16.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsNormalNsrQam16.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsNormalNsrQam16.FormattedValueSuffix = "%";

      // Same 5 percent default as 16QAM for BTS Normal, and the same NB display prefix.
      m_limitEvmRmsBtsNormalNsrQam32.Key = "LimitEvmRmsBtsNormalNsrQam32";
      m_limitEvmRmsBtsNormalNsrQam32.MaxValue = 100.0;
      m_limitEvmRmsBtsNormalNsrQam32.MinValue = 0.0;
      m_limitEvmRmsBtsNormalNsrQam32.DefaultValue = 5.0;
      m_limitEvmRmsBtsNormalNsrQam32.DisplayName = "NB 32QAM RMS EVM Limit";
      m_limitEvmRmsBtsNormalNsrQam32.Value = m_limitEvmRmsBtsNormalNsrQam32.DefaultValue;
      m_limitEvmRmsBtsNormalNsrQam32.FormatString = "{0:F2}";
      m_limitEvmRmsBtsNormalNsrQam32.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsNormalNsrQam32.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsNormalNsrQam32.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsNormalNsrQam32.FormattedValueSuffix = "%";

      // The key is LimitEvmRmsBtsNormalNsrAqpsk, without the ScpirLow part of the field name, so
      // search by that string when tracing the parameter through save/recall or lookups.
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.Key = "LimitEvmRmsBtsNormalNsrAqpsk";
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.MaxValue = 100.0;
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.MinValue = 0.0;
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.DefaultValue = 7.0;
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.DisplayName = "NB AQPSK Low SCPIR";
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.Value= m_limitEvmRmsBtsNormalNsrAqpskScpirLow.DefaultValue;
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.FormatString = "{0:F2}";
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsNormalNsrAqpskScpirLow.FormattedValueSuffix = "%";

      // The High SCPIR key matches its field name in full; its default of 5 sits below the Low
      // variant's 7 for BTS Normal.
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.Key = "LimitEvmRmsBtsNormalNsrAqpskScpirHigh";
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.MaxValue = 100.0;
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.MinValue = 0.0;
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.DefaultValue = 5.0;
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.DisplayName = "NB AQPSK High SCPIR";
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.Value = m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.DefaultValue;
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.FormatString = "{0:F2}";
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsNormalNsrAqpskScpirHigh.FormattedValueSuffix = "%";


      // Extreme NSR defaults are one point above Normal: 16QAM 5 to 6, 32QAM 5 to 6, AQPSK Low 7
      // to 8, High 5 to 6.
      m_limitEvmRmsBtsExtremeNsrQam16.Key = "LimitEvmRmsBtsExtremeNsrQam16";
      m_limitEvmRmsBtsExtremeNsrQam16.MaxValue = 100.0;
      m_limitEvmRmsBtsExtremeNsrQam16.MinValue = 0.0;
      m_limitEvmRmsBtsExtremeNsrQam16.DefaultValue = 6.0;
      m_limitEvmRmsBtsExtremeNsrQam16.DisplayName = "NB 16QAM RMS EVM Limit";
      m_limitEvmRmsBtsExtremeNsrQam16.Value = m_limitEvmRmsBtsExtremeNsrQam16.DefaultValue;
      m_limitEvmRmsBtsExtremeNsrQam16.FormatString = "{0:F2}";
      m_limitEvmRmsBtsExtremeNsrQam16.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsExtremeNsrQam16.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsExtremeNsrQam16.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsExtremeNsrQam16.FormattedValueSuffix = "%";

      m_limitEvmRmsBtsExtremeNsrQam32.Key = "LimitEvmRmsBtsExtremeNsrQam32";
      m_limitEvmRmsBtsExtremeNsrQam32.MaxValue = 100.0;
      m_limitEvmRmsBtsExtremeNsrQam32.MinValue = 0.0;
      m_limitEvmRmsBtsExtremeNsrQam32.DefaultValue = 6.0;
      m_limitEvmRmsBtsExtremeNsrQam32.DisplayName = "NB 32QAM RMS EVM Limit";
      m_limitEvmRmsBtsExtremeNsrQam32.Value = m_limitEvmRmsBtsExtremeNsrQam32.DefaultValue;
      m_limitEvmRmsBtsExtremeNsrQam32.FormatString = "{0:F2}";
      m_limitEvmRmsBtsExtremeNsrQam32.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsExtremeNsrQam32.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsExtremeNsrQam32.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsExtremeNsrQam32.FormattedValueSuffix = "%";

      // As with the Normal entry, the key ends in NsrAqpsk and leaves out ScpirLow.
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.Key = "LimitEvmRmsBtsExtremeNsrAqpsk";
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.MaxValue = 100.0;
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.MinValue = 0.0;
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.DefaultValue = 8.0;
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.DisplayName = "NB AQPSK Low SCPIR";
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.Value = m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.DefaultValue;
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.FormatString = "{0:F2}";
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsExtremeNsrAqpskScpirLow.FormattedValueSuffix = "%";

      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.Key = "LimitEvmRmsBtsExtremeNsrAqpskScpirHigh";
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.MaxValue = 100.0;
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.MinValue = 0.0;
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.DefaultValue = 6.0;
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.DisplayName = "NB AQPSK High SCPIR";
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.Value = m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.DefaultValue;
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.FormatString = "{0:F2}";
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsExtremeNsrAqpskScpirHigh.FormattedValueSuffix = "%";


      // MS Normal 16QAM starts at 7 percent, two points above the BTS Normal 16QAM default.
      m_limitEvmRmsMsNormalNsrQam16.Key = "LimitEvmRmsMsNormalNsrQam16";
      m_limitEvmRmsMsNormalNsrQam16.MaxValue = 100.0;
      m_limitEvmRmsMsNormalNsrQam16.MinValue = 0.0;
      m_limitEvmRmsMsNormalNsrQam16.DefaultValue = 7.0;
      m_limitEvmRmsMsNormalNsrQam16.DisplayName = "NB 16QAM RMS EVM Limit";
      m_limitEvmRmsMsNormalNsrQam16.Value = m_limitEvmRmsMsNormalNsrQam16.DefaultValue;
      m_limitEvmRmsMsNormalNsrQam16.FormatString = "{0:F2}";
      m_limitEvmRmsMsNormalNsrQam16.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsNormalNsrQam16.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsNormalNsrQam16.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsNormalNsrQam16.FormattedValueSuffix = "%";

      m_limitEvmRmsMsNormalNsrQam32.Key = "LimitEvmRmsMsNormalNsrQam32";
      m_limitEvmRmsMsNormalNsrQam32.MaxValue = 100.0;
      m_limitEvmRmsMsNormalNsrQam32.MinValue = 0.0;
      // Default equals MaxValue, 100, so this limit starts at the upper end of its allowed range
      // and only lower values can be entered.
      m_limitEvmRmsMsNormalNsrQam32.DefaultValue = 100.0;
      m_limitEvmRmsMsNormalNsrQam32.DisplayName = "NB 32QAM RMS EVM Limit";
      m_limitEvmRmsMsNormalNsrQam32.Value = m_limitEvmRmsMsNormalNsrQam32.DefaultValue;
      m_limitEvmRmsMsNormalNsrQam32.FormatString = "{0:F2}";
      m_limitEvmRmsMsNormalNsrQam32.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsNormalNsrQam32.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsNormalNsrQam32.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsNormalNsrQam32.FormattedValueSuffix = "%";

      // MS Extreme 16QAM is one point above MS Normal: 8 against 7.
      m_limitEvmRmsMsExtremeNsrQam16.Key = "LimitEvmRmsMsExtremeNsrQam16";
      m_limitEvmRmsMsExtremeNsrQam16.MaxValue = 100.0;
      m_limitEvmRmsMsExtremeNsrQam16.MinValue = 0.0;
      m_limitEvmRmsMsExtremeNsrQam16.DefaultValue = 8.0;
      m_limitEvmRmsMsExtremeNsrQam16.DisplayName = "NB 16QAM RMS EVM Limit";
      m_limitEvmRmsMsExtremeNsrQam16.Value = m_limitEvmRmsMsExtremeNsrQam16.DefaultValue;
      m_limitEvmRmsMsExtremeNsrQam16.FormatString = "{0:F2}";
      m_limitEvmRmsMsExtremeNsrQam16.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsExtremeNsrQam16.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsExtremeNsrQam16.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsExtremeNsrQam16.FormattedValueSuffix = "%";

      m_limitEvmRmsMsExtremeNsrQam32.Key = "LimitEvmRmsMsExtremeNsrQam32";
      m_limitEvmRmsMsExtremeNsrQam32.MaxValue = 100.0;
      m_limitEvmRmsMsExtremeNsrQam32.MinValue = 0.0;
      // Like its Normal counterpart, MS Extreme 32QAM starts at the 100 maximum.
      m_limitEvmRmsMsExtremeNsrQam32.DefaultValue = 100.0;
      m_limitEvmRmsMsExtremeNsrQam32.DisplayName = "NB 32QAM RMS EVM Limit";
      m_limitEvmRmsMsExtremeNsrQam32.Value = m_limitEvmRmsMsExtremeNsrQam32.DefaultValue;
      m_limitEvmRmsMsExtremeNsrQam32.FormatString = "{0:F2}";
      m_limitEvmRmsMsExtremeNsrQam32.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsExtremeNsrQam32.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsExtremeNsrQam32.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsExtremeNsrQam32.FormattedValueSuffix = "%";

      // HSR display names begin with HB where NSR ones begin with NB, and the keys carry Hsr or
      // Nsr to match.
      m_limitEvmRmsBtsNormalHsrQpsk.Key = "LimitEvmRmsBtsNormalHsrQpsk";
      m_limitEvmRmsBtsNormalHsrQpsk.MaxValue = 100.0;
      m_limitEvmRmsBtsNormalHsrQpsk.MinValue = 0.0;
      m_limitEvmRmsBtsNormalHsrQpsk.DefaultValue = 7.0;
      m_limitEvmRmsBtsNormalHsrQpsk.DisplayName = "HB QPSK RMS EVM Limit";
      m_limitEvmRmsBtsNormalHsrQpsk.Value = m_limitEvmRmsBtsNormalHsrQpsk.DefaultValue;
      m_limitEvmRmsBtsNormalHsrQpsk.FormatString = "{0:F2}";
      m_limitEvmRmsBtsNormalHsrQpsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsNormalHsrQpsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsNormalHsrQpsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsNormalHsrQpsk.FormattedValueSuffix = "%";

      // BTS Normal HSR 16QAM defaults to 4 percent, one below the NSR 16QAM default of 5.
      m_limitEvmRmsBtsNormalHsrQam16.Key = "LimitEvmRmsBtsNormalHsrQam16";
      m_limitEvmRmsBtsNormalHsrQam16.MaxValue = 100.0;
      m_limitEvmRmsBtsNormalHsrQam16.MinValue = 0.0;
      m_limitEvmRmsBtsNormalHsrQam16.DefaultValue = 4.0;
      m_limitEvmRmsBtsNormalHsrQam16.DisplayName = "HB 16QAM RMS EVM Limit";
      m_limitEvmRmsBtsNormalHsrQam16.Value = m_limitEvmRmsBtsNormalHsrQam16.DefaultValue;
      m_limitEvmRmsBtsNormalHsrQam16.FormatString = "{0:F2}";
      m_limitEvmRmsBtsNormalHsrQam16.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsNormalHsrQam16.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsNormalHsrQam16.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsNormalHsrQam16.FormattedValueSuffix = "%";

      m_limitEvmRmsBtsNormalHsrQam32.Key = "LimitEvmRmsBtsNormalHsrQam32";
      m_limitEvmRmsBtsNormalHsrQam32.MaxValue = 100.0;
      m_limitEvmRmsBtsNormalHsrQam32.MinValue = 0.0;
      m_limitEvmRmsBtsNormalHsrQam32.DefaultValue = 4.0;
      m_limitEvmRmsBtsNormalHsrQam32.DisplayName = "HB 32QAM RMS EVM Limit";
      m_limitEvmRmsBtsNormalHsrQam32.Value = m_limitEvmRmsBtsNormalHsrQam32.DefaultValue;
      m_limitEvmRmsBtsNormalHsrQam32.FormatString = "{0:F2}";
      m_limitEvmRmsBtsNormalHsrQam32.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsNormalHsrQam32.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsNormalHsrQam32.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsNormalHsrQam32.FormattedValueSuffix = "%";

      // Extreme HSR QPSK starts at 8, one above Normal's 7; 16QAM and 32QAM likewise go from 4 to
      // 5.
      m_limitEvmRmsBtsExtremeHsrQpsk.Key = "LimitEvmRmsBtsExtremeHsrQpsk";
      m_limitEvmRmsBtsExtremeHsrQpsk.MaxValue = 100.0;
      m_limitEvmRmsBtsExtremeHsrQpsk.MinValue = 0.0;
      m_limitEvmRmsBtsExtremeHsrQpsk.DefaultValue = 8.0;
      m_limitEvmRmsBtsExtremeHsrQpsk.DisplayName = "HB QPSK RMS EVM Limit";
      m_limitEvmRmsBtsExtremeHsrQpsk.Value = m_limitEvmRmsBtsExtremeHsrQpsk.DefaultValue;
      m_limitEvmRmsBtsExtremeHsrQpsk.FormatString = "{0:F2}";
      m_limitEvmRmsBtsExtremeHsrQpsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsExtremeHsrQpsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsExtremeHsrQpsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsExtremeHsrQpsk.FormattedValueSuffix = "%";

      m_limitEvmRmsBtsExtremeHsrQam16.Key = "LimitEvmRmsBtsExtremeHsrQam16";
      m_limitEvmRmsBtsExtremeHsrQam16.MaxValue = 100.0;
      m_limitEvmRmsBtsExtremeHsrQam16.MinValue = 0.0;
      m_limitEvmRmsBtsExtremeHsrQam16.DefaultValue = 5.0;
      m_limitEvmRmsBtsExtremeHsrQam16.DisplayName = "HB 16QAM RMS EVM Limit";
      m_limitEvmRmsBtsExtremeHsrQam16.Value = m_limitEvmRmsBtsExtremeHsrQam16.DefaultValue;
      m_limitEvmRmsBtsExtremeHsrQam16.FormatString = "{0:F2}";
      m_limitEvmRmsBtsExtremeHsrQam16.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsExtremeHsrQam16.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsExtremeHsrQam16.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsExtremeHsrQam16.FormattedValueSuffix = "%";

      m_limitEvmRmsBtsExtremeHsrQam32.Key = "LimitEvmRmsBtsExtremeHsrQam32";
      m_limitEvmRmsBtsExtremeHsrQam32.MaxValue = 100.0;
      m_limitEvmRmsBtsExtremeHsrQam32.MinValue = 0.0;
      m_limitEvmRmsBtsExtremeHsrQam32.DefaultValue = 5.0;
      m_limitEvmRmsBtsExtremeHsrQam32.DisplayName = "HB 32QAM RMS EVM Limit";
      m_limitEvmRmsBtsExtremeHsrQam32.Value = m_limitEvmRmsBtsExtremeHsrQam32.DefaultValue;
      m_limitEvmRmsBtsExtremeHsrQam32.FormatString = "{0:F2}";
      m_limitEvmRmsBtsExtremeHsrQam32.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsBtsExtremeHsrQam32.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsBtsExtremeHsrQam32.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsBtsExtremeHsrQam32.FormattedValueSuffix = "%";

      // MS HSR QPSK starts at 9 percent Normal and 10 Extreme, the same as the MS 8PSK RMS
      // defaults.
      m_limitEvmRmsMsNormalHsrQpsk.Key = "LimitEvmRmsMsNormalHsrQpsk";
      m_limitEvmRmsMsNormalHsrQpsk.MaxValue = 100.0;
      m_limitEvmRmsMsNormalHsrQpsk.MinValue = 0.0;
      m_limitEvmRmsMsNormalHsrQpsk.DefaultValue = 9.0;
      m_limitEvmRmsMsNormalHsrQpsk.DisplayName = "HB QPSK RMS EVM Limit";
      m_limitEvmRmsMsNormalHsrQpsk.Value = m_limitEvmRmsMsNormalHsrQpsk.DefaultValue;
      m_limitEvmRmsMsNormalHsrQpsk.FormatString = "{0:F2}";
      m_limitEvmRmsMsNormalHsrQpsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsNormalHsrQpsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsNormalHsrQpsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsNormalHsrQpsk.FormattedValueSuffix = "%";

      m_limitEvmRmsMsNormalHsrQam16.Key = "LimitEvmRmsMsNormalHsrQam16";
      m_limitEvmRmsMsNormalHsrQam16.MaxValue = 100.0;
      m_limitEvmRmsMsNormalHsrQam16.MinValue = 0.0;
      // All four MS HSR 16QAM and 32QAM limits, Normal and Extreme, start at 100, the range
      // maximum.
      m_limitEvmRmsMsNormalHsrQam16.DefaultValue = 100.0;
      m_limitEvmRmsMsNormalHsrQam16.DisplayName = "HB 16QAM RMS EVM Limit";
      m_limitEvmRmsMsNormalHsrQam16.Value = m_limitEvmRmsMsNormalHsrQam16.DefaultValue;
      m_limitEvmRmsMsNormalHsrQam16.FormatString = "{0:F2}";
      m_limitEvmRmsMsNormalHsrQam16.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsNormalHsrQam16.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsNormalHsrQam16.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsNormalHsrQam16.FormattedValueSuffix = "%";

      m_limitEvmRmsMsNormalHsrQam32.Key = "LimitEvmRmsMsNormalHsrQam32";
      m_limitEvmRmsMsNormalHsrQam32.MaxValue = 100.0;
      m_limitEvmRmsMsNormalHsrQam32.MinValue = 0.0;
      m_limitEvmRmsMsNormalHsrQam32.DefaultValue = 100.0;
      m_limitEvmRmsMsNormalHsrQam32.DisplayName = "HB 32QAM RMS EVM Limit";
      m_limitEvmRmsMsNormalHsrQam32.Value = m_limitEvmRmsMsNormalHsrQam32.DefaultValue;
      m_limitEvmRmsMsNormalHsrQam32.FormatString = "{0:F2}";
      m_limitEvmRmsMsNormalHsrQam32.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsNormalHsrQam32.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsNormalHsrQam32.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsNormalHsrQam32.FormattedValueSuffix = "%";

      // MS Extreme HSR QPSK is the only MS HSR entry in Extreme below 100, at 10 percent.
      m_limitEvmRmsMsExtremeHsrQpsk.Key = "LimitEvmRmsMsExtremeHsrQpsk";
      m_limitEvmRmsMsExtremeHsrQpsk.MaxValue = 100.0;
      m_limitEvmRmsMsExtremeHsrQpsk.MinValue = 0.0;
      m_limitEvmRmsMsExtremeHsrQpsk.DefaultValue = 10.0;
      m_limitEvmRmsMsExtremeHsrQpsk.DisplayName = "HB QPSK RMS EVM Limit";
      m_limitEvmRmsMsExtremeHsrQpsk.Value = m_limitEvmRmsMsExtremeHsrQpsk.DefaultValue;
      m_limitEvmRmsMsExtremeHsrQpsk.FormatString = "{0:F2}";
      m_limitEvmRmsMsExtremeHsrQpsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsExtremeHsrQpsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsExtremeHsrQpsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsExtremeHsrQpsk.FormattedValueSuffix = "%";

      m_limitEvmRmsMsExtremeHsrQam16.Key = "LimitEvmRmsMsExtremeHsrQam16";
      m_limitEvmRmsMsExtremeHsrQam16.MaxValue = 100.0;
      m_limitEvmRmsMsExtremeHsrQam16.MinValue = 0.0;
      m_limitEvmRmsMsExtremeHsrQam16.DefaultValue = 100.0;
      m_limitEvmRmsMsExtremeHsrQam16.DisplayName = "HB 16QAM RMS EVM Limit";
      m_limitEvmRmsMsExtremeHsrQam16.Value = m_limitEvmRmsMsExtremeHsrQam16.DefaultValue;
      m_limitEvmRmsMsExtremeHsrQam16.FormatString = "{0:F2}";
      m_limitEvmRmsMsExtremeHsrQam16.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsExtremeHsrQam16.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsExtremeHsrQam16.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsExtremeHsrQam16.FormattedValueSuffix = "%";

      m_limitEvmRmsMsExtremeHsrQam32.Key = "LimitEvmRmsMsExtremeHsrQam32";
      m_limitEvmRmsMsExtremeHsrQam32.MaxValue = 100.0;
      m_limitEvmRmsMsExtremeHsrQam32.MinValue = 0.0;
      m_limitEvmRmsMsExtremeHsrQam32.DefaultValue = 100.0;
      m_limitEvmRmsMsExtremeHsrQam32.DisplayName = "HB 32QAM RMS EVM Limit";
      m_limitEvmRmsMsExtremeHsrQam32.Value = m_limitEvmRmsMsExtremeHsrQam32.DefaultValue;
      m_limitEvmRmsMsExtremeHsrQam32.FormatString = "{0:F2}";
      m_limitEvmRmsMsExtremeHsrQam32.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmRmsMsExtremeHsrQam32.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmRmsMsExtremeHsrQam32.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmRmsMsExtremeHsrQam32.FormattedValueSuffix = "%";

      // Peak EVM entries set Value from a literal equal to DefaultValue (22 here), so keep the
      // pair matched when editing.
      m_limitEvmPeakBtsNormal.Key = "LimitEvmPeakBtsNormal";
      m_limitEvmPeakBtsNormal.MaxValue = 100.0;
      m_limitEvmPeakBtsNormal.MinValue = 0.0;
      m_limitEvmPeakBtsNormal.DefaultValue = 22.0;
      m_limitEvmPeakBtsNormal.DisplayName = "Peak EVM Limit";
      m_limitEvmPeakBtsNormal.Value = 22.0;
      m_limitEvmPeakBtsNormal.FormatString = "{0:F2}";
      m_limitEvmPeakBtsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmPeakBtsNormal.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmPeakBtsNormal.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmPeakBtsNormal.FormattedValueSuffix = "%";

      m_limitEvmPeakBtsExtreme.Key = "LimitEvmPeakBtsExtreme";
      m_limitEvmPeakBtsExtreme.MaxValue = 100.0;
      m_limitEvmPeakBtsExtreme.MinValue = 0.0;
      m_limitEvmPeakBtsExtreme.DefaultValue = 22.0;
      m_limitEvmPeakBtsExtreme.DisplayName = "Peak EVM Limit";
      m_limitEvmPeakBtsExtreme.Value = 22.0;
      m_limitEvmPeakBtsExtreme.FormatString = "{0:F2}";
      m_limitEvmPeakBtsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmPeakBtsExtreme.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmPeakBtsExtreme.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmPeakBtsExtreme.FormattedValueSuffix = "%";

      // MS peak defaults of 30 sit above the BTS value of 22, and the same holds for Extreme.
      m_limitEvmPeakMsNormal.Key = "LimitEvmPeakMsNormal";
      m_limitEvmPeakMsNormal.MaxValue = 100.0;
      m_limitEvmPeakMsNormal.MinValue = 0.0;
      m_limitEvmPeakMsNormal.DefaultValue = 30.0;
      m_limitEvmPeakMsNormal.DisplayName = "Peak EVM Limit";
      m_limitEvmPeakMsNormal.Value = 30.0;
      m_limitEvmPeakMsNormal.FormatString = "{0:F2}";
      m_limitEvmPeakMsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmPeakMsNormal.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmPeakMsNormal.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmPeakMsNormal.FormattedValueSuffix = "%";

      m_limitEvmPeakMsExtreme.Key = "LimitEvmPeakMsExtreme";
      m_limitEvmPeakMsExtreme.MaxValue = 100.0;
      m_limitEvmPeakMsExtreme.MinValue = 0.0;
      m_limitEvmPeakMsExtreme.DefaultValue = 30.0;
      m_limitEvmPeakMsExtreme.DisplayName = "Peak EVM Limit";
      m_limitEvmPeakMsExtreme.Value = 30.0;
      m_limitEvmPeakMsExtreme.FormatString = "{0:F2}";
      m_limitEvmPeakMsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvmPeakMsExtreme.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvmPeakMsExtreme.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvmPeakMsExtreme.FormattedValueSuffix = "%";

      // The display name says 95%ile while the key spells the quantity as 95percent.
      m_limitEvm95percentBtsNormal.Key = "LimitEvm95percentBtsNormal";
      m_limitEvm95percentBtsNormal.MaxValue = 100.0;
      m_limitEvm95percentBtsNormal.MinValue = 0.0;
      m_limitEvm95percentBtsNormal.DefaultValue = 11.0;
      m_limitEvm95percentBtsNormal.DisplayName = "95%ile EVM Limit";
      m_limitEvm95percentBtsNormal.Value = 11.0;
      m_limitEvm95percentBtsNormal.FormatString = "{0:F2}";
      m_limitEvm95percentBtsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvm95percentBtsNormal.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvm95percentBtsNormal.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvm95percentBtsNormal.FormattedValueSuffix = "%";

      m_limitEvm95percentBtsExtreme.Key = "LimitEvm95percentBtsExtreme";
      m_limitEvm95percentBtsExtreme.MaxValue = 100.0;
      m_limitEvm95percentBtsExtreme.MinValue = 0.0;
      m_limitEvm95percentBtsExtreme.DefaultValue = 11.0;
      m_limitEvm95percentBtsExtreme.DisplayName = "95%ile EVM Limit";
      m_limitEvm95percentBtsExtreme.Value = 11.0;
      m_limitEvm95percentBtsExtreme.FormatString = "{0:F2}";
      m_limitEvm95percentBtsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvm95percentBtsExtreme.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvm95percentBtsExtreme.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvm95percentBtsExtreme.FormattedValueSuffix = "%";

      // MS 95th-percentile limits default to 15, four points above BTS.
      m_limitEvm95percentMsNormal.Key = "LimitEvm95percentMsNormal";
      m_limitEvm95percentMsNormal.MaxValue = 100.0;
      m_limitEvm95percentMsNormal.MinValue = 0.0;
      m_limitEvm95percentMsNormal.DefaultValue = 15.0;
      m_limitEvm95percentMsNormal.DisplayName = "95%ile EVM Limit";
      m_limitEvm95percentMsNormal.Value = 15.0;
      m_limitEvm95percentMsNormal.FormatString = "{0:F2}";
      m_limitEvm95percentMsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvm95percentMsNormal.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvm95percentMsNormal.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvm95percentMsNormal.FormattedValueSuffix = "%";

      m_limitEvm95percentMsExtreme.Key = "LimitEvm95percentMsExtreme";
      m_limitEvm95percentMsExtreme.MaxValue = 100.0;
      m_limitEvm95percentMsExtreme.MinValue = 0.0;
      m_limitEvm95percentMsExtreme.DefaultValue = 15.0;
      m_limitEvm95percentMsExtreme.DisplayName = "95%ile EVM Limit";
      m_limitEvm95percentMsExtreme.Value = 15.0;
      m_limitEvm95percentMsExtreme.FormatString = "{0:F2}";
      m_limitEvm95percentMsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitEvm95percentMsExtreme.StepProvider = new ConstantStepProvider(1.0);
      m_limitEvm95percentMsExtreme.RpgProvider = new ConstantStepProvider(0.1);
      m_limitEvm95percentMsExtreme.FormattedValueSuffix = "%";

      // I/Q origin offset uses a negative range, MaxValue 0 and MinValue -100, given as int
      // literals that convert to double. A 1.0 step takes the default -35.00 to -34.00 going up;
      // the suffix is dB.
      m_limitIqOffsetBtsNormal.Key = "LimitIqOffsetBtsNormal";
      m_limitIqOffsetBtsNormal.MaxValue = 0;
      m_limitIqOffsetBtsNormal.MinValue = -100;
      m_limitIqOffsetBtsNormal.DefaultValue = -35.0;
      m_limitIqOffsetBtsNormal.DisplayName = "I/Q Origin Offset Limit";
      m_limitIqOffsetBtsNormal.Value = -35.0;
      m_limitIqOffsetBtsNormal.FormatString = "{0:F2}";
      m_limitIqOffsetBtsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitIqOffsetBtsNormal.StepProvider = new ConstantStepProvider(1.0);
      m_limitIqOffsetBtsNormal.RpgProvider = new ConstantStepProvider(0.1);
      m_limitIqOffsetBtsNormal.FormattedValueSuffix = "dB";

      m_limitIqOffsetBtsExtreme.Key = "LimitIqOffsetBtsExtreme";
      m_limitIqOffsetBtsExtreme.MaxValue = 0;
      m_limitIqOffsetBtsExtreme.MinValue = -100;
      m_limitIqOffsetBtsExtreme.DefaultValue = -35.0;
      m_limitIqOffsetBtsExtreme.DisplayName = "I/Q Origin Offset Limit";
      m_limitIqOffsetBtsExtreme.Value = -35.0;
      m_limitIqOffsetBtsExtreme.FormatString = "{0:F2}";
      m_limitIqOffsetBtsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitIqOffsetBtsExtreme.StepProvider = new ConstantStepProvider(1.0);
      m_limitIqOffsetBtsExtreme.RpgProvider = new ConstantStepProvider(0.1);
      m_limitIqOffsetBtsExtreme.FormattedValueSuffix = "dB";

      // MS starts at -30 dB, 5 dB above the BTS -35.
      m_limitIqOffsetMsNormal.Key = "LimitIqOffsetMsNormal";
      m_limitIqOffsetMsNormal.MaxValue = 0;
      m_limitIqOffsetMsNormal.MinValue = -100;
      m_limitIqOffsetMsNormal.DefaultValue = -30.0;
      m_limitIqOffsetMsNormal.DisplayName = "I/Q Origin Offset Limit";
      m_limitIqOffsetMsNormal.Value = -30.0;
      m_limitIqOffsetMsNormal.FormatString = "{0:F2}";
      m_limitIqOffsetMsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitIqOffsetMsNormal.StepProvider = new ConstantStepProvider(1.0);
      m_limitIqOffsetMsNormal.RpgProvider = new ConstantStepProvider(0.1);
      m_limitIqOffsetMsNormal.FormattedValueSuffix = "dB";

      m_limitIqOffsetMsExtreme.Key = "LimitIqOffsetMsExtreme";
      m_limitIqOffsetMsExtreme.MaxValue = 0;
      m_limitIqOffsetMsExtreme.MinValue = -100;
      m_limitIqOffsetMsExtreme.DefaultValue = -30.0;
      m_limitIqOffsetMsExtreme.DisplayName = "I/Q Origin Offset Limit";
      m_limitIqOffsetMsExtreme.Value = -30.0;
      m_limitIqOffsetMsExtreme.FormatString = "{0:F2}";
      m_limitIqOffsetMsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitIqOffsetMsExtreme.StepProvider = new ConstantStepProvider(1.0);
      m_limitIqOffsetMsExtreme.RpgProvider = new ConstantStepProvider(0.1);
      m_limitIqOffsetMsExtreme.FormattedValueSuffix = "dB";

      // Frequency error limits use ppm on a range of 0 to 50, with both StepProvider and
      // RpgProvider at 0.01. From the 0.05 default one step gives 0.06, and {0:F2} renders 0.05
      // unchanged, so the two-decimal format matches the step size.
      m_limitFreqErrBtsNormal.Key = "LimitFreqErrBtsNormal";
      m_limitFreqErrBtsNormal.MaxValue = 50.0;
      m_limitFreqErrBtsNormal.MinValue = 0.0;
      m_limitFreqErrBtsNormal.DefaultValue = 0.05;
      m_limitFreqErrBtsNormal.DisplayName = "Freq Error Limit";
      m_limitFreqErrBtsNormal.Value = 0.05;
      m_limitFreqErrBtsNormal.FormatString = "{0:F2}";
      m_limitFreqErrBtsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitFreqErrBtsNormal.StepProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsNormal.RpgProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsNormal.FormattedValueSuffix = "ppm";

      // The Micro variant is bound to the MBTS command node in SetScpi and shares the 0.05
      // default.
      m_limitFreqErrBtsMicroNormal.Key = "LimitFreqErrBtsMicroNormal";
      m_limitFreqErrBtsMicroNormal.MaxValue = 50.0;
      m_limitFreqErrBtsMicroNormal.MinValue = 0.0;
      m_limitFreqErrBtsMicroNormal.DefaultValue = 0.05;
      m_limitFreqErrBtsMicroNormal.DisplayName = "Freq Error Limit";
      m_limitFreqErrBtsMicroNormal.Value = 0.05;
      m_limitFreqErrBtsMicroNormal.FormatString = "{0:F2}";
      m_limitFreqErrBtsMicroNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitFreqErrBtsMicroNormal.StepProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsMicroNormal.RpgProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsMicroNormal.FormattedValueSuffix = "ppm";

      // The Pico variant defaults to 0.1, double the plain and Micro BTS value; its command node
      // is PBTS.
      m_limitFreqErrBtsPicoNormal.Key = "LimitFreqErrBtsPicoNormal";
      m_limitFreqErrBtsPicoNormal.MaxValue = 50.0;
      m_limitFreqErrBtsPicoNormal.MinValue = 0.0;
      m_limitFreqErrBtsPicoNormal.DefaultValue = 0.1;
      m_limitFreqErrBtsPicoNormal.DisplayName = "Freq Error Limit";
      m_limitFreqErrBtsPicoNormal.Value = 0.1;
      m_limitFreqErrBtsPicoNormal.FormatString = "{0:F2}";
      m_limitFreqErrBtsPicoNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitFreqErrBtsPicoNormal.StepProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsPicoNormal.RpgProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsPicoNormal.FormattedValueSuffix = "ppm";

      // Extreme BTS frequency error defaults equal Normal: 0.05 for plain and Micro, 0.1 for Pico.
      m_limitFreqErrBtsExtreme.Key = "LimitFreqErrBtsExtreme";
      m_limitFreqErrBtsExtreme.MaxValue = 50.0;
      m_limitFreqErrBtsExtreme.MinValue = 0.0;
      m_limitFreqErrBtsExtreme.DefaultValue = 0.05;
      m_limitFreqErrBtsExtreme.DisplayName = "Freq Error Limit";
      m_limitFreqErrBtsExtreme.Value = 0.05;
      m_limitFreqErrBtsExtreme.FormatString = "{0:F2}";
      m_limitFreqErrBtsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitFreqErrBtsExtreme.StepProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsExtreme.RpgProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsExtreme.FormattedValueSuffix = "ppm";

      m_limitFreqErrBtsMicroExtreme.Key = "LimitFreqErrBtsMicroExtreme";
      m_limitFreqErrBtsMicroExtreme.MaxValue = 50.0;
      m_limitFreqErrBtsMicroExtreme.MinValue = 0.0;
      m_limitFreqErrBtsMicroExtreme.DefaultValue = 0.05;
      m_limitFreqErrBtsMicroExtreme.DisplayName = "Freq Error Limit";
      m_limitFreqErrBtsMicroExtreme.Value = 0.05;
      m_limitFreqErrBtsMicroExtreme.FormatString = "{0:F2}";
      m_limitFreqErrBtsMicroExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitFreqErrBtsMicroExtreme.StepProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsMicroExtreme.RpgProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsMicroExtreme.FormattedValueSuffix = "ppm";

      m_limitFreqErrBtsPicoExtreme.Key = "LimitFreqErrBtsPicoExtreme";
      m_limitFreqErrBtsPicoExtreme.MaxValue = 50.0;
      m_limitFreqErrBtsPicoExtreme.MinValue = 0.0;
      m_limitFreqErrBtsPicoExtreme.DefaultValue = 0.1;
      m_limitFreqErrBtsPicoExtreme.DisplayName = "Freq Error Limit";
      m_limitFreqErrBtsPicoExtreme.Value = 0.1;
      m_limitFreqErrBtsPicoExtreme.FormatString = "{0:F2}";
      m_limitFreqErrBtsPicoExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitFreqErrBtsPicoExtreme.StepProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsPicoExtreme.RpgProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrBtsPicoExtreme.FormattedValueSuffix = "ppm";

      // MS frequency error defaults to 0.1 in both conditions.
      m_limitFreqErrMsNormal.Key = "LimitFreqErrMsNormal";
      m_limitFreqErrMsNormal.MaxValue = 50.0;
      m_limitFreqErrMsNormal.MinValue = 0.0;
      m_limitFreqErrMsNormal.DefaultValue = 0.1;
      m_limitFreqErrMsNormal.DisplayName = "Freq Error Limit";
      m_limitFreqErrMsNormal.Value = 0.1;
      m_limitFreqErrMsNormal.FormatString = "{0:F2}";
      m_limitFreqErrMsNormal.Accuracy = AccuracyFactory.Fixed(2);
      m_limitFreqErrMsNormal.StepProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrMsNormal.RpgProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrMsNormal.FormattedValueSuffix = "ppm";

      m_limitFreqErrMsExtreme.Key = "LimitFreqErrMsExtreme";
      m_limitFreqErrMsExtreme.MaxValue = 50.0;
      m_limitFreqErrMsExtreme.MinValue = 0.0;
      m_limitFreqErrMsExtreme.DefaultValue = 0.1;
      m_limitFreqErrMsExtreme.DisplayName = "Freq Error Limit";
      m_limitFreqErrMsExtreme.Value = 0.1;
      m_limitFreqErrMsExtreme.FormatString = "{0:F2}";
      m_limitFreqErrMsExtreme.Accuracy = AccuracyFactory.Fixed(2);
      m_limitFreqErrMsExtreme.StepProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrMsExtreme.RpgProvider = new ConstantStepProvider(0.01);
      m_limitFreqErrMsExtreme.FormattedValueSuffix = "ppm";

      // Phase error limits run 0 to 180 with a degree suffix, the int bounds converting to double;
      // peak defaults are 20 in all four BTS/MS and condition combinations.
      m_limitPhaseErrPeakBtsNormalGmsk.Key = "LimitPhaseErrPeakBtsNormalGmsk";
      m_limitPhaseErrPeakBtsNormalGmsk.MaxValue = 180;
      m_limitPhaseErrPeakBtsNormalGmsk.MinValue = 0;
      m_limitPhaseErrPeakBtsNormalGmsk.DefaultValue = 20.0;
      m_limitPhaseErrPeakBtsNormalGmsk.DisplayName = "Peak Phase Err Limit";
      m_limitPhaseErrPeakBtsNormalGmsk.Value = m_limitPhaseErrPeakBtsNormalGmsk.DefaultValue;
      m_limitPhaseErrPeakBtsNormalGmsk.FormatString = "{0:F2}";
      m_limitPhaseErrPeakBtsNormalGmsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitPhaseErrPeakBtsNormalGmsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitPhaseErrPeakBtsNormalGmsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitPhaseErrPeakBtsNormalGmsk.FormattedValueSuffix = "°";

      m_limitPhaseErrPeakBtsExtremeGmsk.Key = "LimitPhaseErrPeakBtsExtremeGmsk";
      m_limitPhaseErrPeakBtsExtremeGmsk.MaxValue = 180;
      m_limitPhaseErrPeakBtsExtremeGmsk.MinValue = 0;
      m_limitPhaseErrPeakBtsExtremeGmsk.DefaultValue = 20.0;
      m_limitPhaseErrPeakBtsExtremeGmsk.DisplayName = "Peak Phase Err Limit";
      m_limitPhaseErrPeakBtsExtremeGmsk.Value = m_limitPhaseErrPeakBtsExtremeGmsk.DefaultValue;
      m_limitPhaseErrPeakBtsExtremeGmsk.FormatString = "{0:F2}";
      m_limitPhaseErrPeakBtsExtremeGmsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitPhaseErrPeakBtsExtremeGmsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitPhaseErrPeakBtsExtremeGmsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitPhaseErrPeakBtsExtremeGmsk.FormattedValueSuffix = "°";

      m_limitPhaseErrPeakMsNormalGmsk.Key = "LimitPhaseErrPeakMsNormalGmsk";
      m_limitPhaseErrPeakMsNormalGmsk.MaxValue = 180;
      m_limitPhaseErrPeakMsNormalGmsk.MinValue = 0;
      m_limitPhaseErrPeakMsNormalGmsk.DefaultValue = 20.0;
      m_limitPhaseErrPeakMsNormalGmsk.DisplayName = "Peak Phase Err Limit";
      m_limitPhaseErrPeakMsNormalGmsk.Value = m_limitPhaseErrPeakMsNormalGmsk.DefaultValue;
      m_limitPhaseErrPeakMsNormalGmsk.FormatString = "{0:F2}";
      m_limitPhaseErrPeakMsNormalGmsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitPhaseErrPeakMsNormalGmsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitPhaseErrPeakMsNormalGmsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitPhaseErrPeakMsNormalGmsk.FormattedValueSuffix = "°";

      m_limitPhaseErrPeakMsExtremeGmsk.Key = "LimitPhaseErrPeakMsExtremeGmsk";
      m_limitPhaseErrPeakMsExtremeGmsk.MaxValue = 180;
      m_limitPhaseErrPeakMsExtremeGmsk.MinValue = 0;
      m_limitPhaseErrPeakMsExtremeGmsk.DefaultValue = 20.0;
      m_limitPhaseErrPeakMsExtremeGmsk.DisplayName = "Peak Phase Err Limit";
      m_limitPhaseErrPeakMsExtremeGmsk.Value = m_limitPhaseErrPeakMsExtremeGmsk.DefaultValue;
      m_limitPhaseErrPeakMsExtremeGmsk.FormatString = "{0:F2}";
      m_limitPhaseErrPeakMsExtremeGmsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitPhaseErrPeakMsExtremeGmsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitPhaseErrPeakMsExtremeGmsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitPhaseErrPeakMsExtremeGmsk.FormattedValueSuffix = "°";

      // RMS phase error defaults to 5 in all four combinations, a quarter of the peak default.
      m_limitPhaseErrRmsBtsNormalGmsk.Key = "LimitPhaseErrRmsBtsNormalGmsk";
      m_limitPhaseErrRmsBtsNormalGmsk.MaxValue = 180;
      m_limitPhaseErrRmsBtsNormalGmsk.MinValue = 0;
      m_limitPhaseErrRmsBtsNormalGmsk.DefaultValue = 5.0;
      m_limitPhaseErrRmsBtsNormalGmsk.DisplayName = "RMS Phase Err Limit";
      m_limitPhaseErrRmsBtsNormalGmsk.Value = m_limitPhaseErrRmsBtsNormalGmsk.DefaultValue;
      m_limitPhaseErrRmsBtsNormalGmsk.FormatString = "{0:F2}";
      m_limitPhaseErrRmsBtsNormalGmsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitPhaseErrRmsBtsNormalGmsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitPhaseErrRmsBtsNormalGmsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitPhaseErrRmsBtsNormalGmsk.FormattedValueSuffix = "°";

      m_limitPhaseErrRmsBtsExtremeGmsk.Key = "LimitPhaseErrRmsBtsExtremeGmsk";
      m_limitPhaseErrRmsBtsExtremeGmsk.MaxValue = 180;
      m_limitPhaseErrRmsBtsExtremeGmsk.MinValue = 0;
      m_limitPhaseErrRmsBtsExtremeGmsk.DefaultValue = 5.0;
      m_limitPhaseErrRmsBtsExtremeGmsk.DisplayName = "RMS Phase Err Limit";
      m_limitPhaseErrRmsBtsExtremeGmsk.Value = m_limitPhaseErrRmsBtsExtremeGmsk.DefaultValue;
      m_limitPhaseErrRmsBtsExtremeGmsk.FormatString = "{0:F2}";
      m_limitPhaseErrRmsBtsExtremeGmsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitPhaseErrRmsBtsExtremeGmsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitPhaseErrRmsBtsExtremeGmsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitPhaseErrRmsBtsExtremeGmsk.FormattedValueSuffix = "°";

      m_limitPhaseErrRmsMsNormalGmsk.Key = "LimitPhaseErrRmsMsNormalGmsk";
      m_limitPhaseErrRmsMsNormalGmsk.MaxValue = 180;
      m_limitPhaseErrRmsMsNormalGmsk.MinValue = 0;
      m_limitPhaseErrRmsMsNormalGmsk.DefaultValue = 5.0;
      m_limitPhaseErrRmsMsNormalGmsk.DisplayName = "RMS Phase Err Limit";
      m_limitPhaseErrRmsMsNormalGmsk.Value = m_limitPhaseErrRmsMsNormalGmsk.DefaultValue;
      m_limitPhaseErrRmsMsNormalGmsk.FormatString = "{0:F2}";
      m_limitPhaseErrRmsMsNormalGmsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitPhaseErrRmsMsNormalGmsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitPhaseErrRmsMsNormalGmsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitPhaseErrRmsMsNormalGmsk.FormattedValueSuffix = "°";

      m_limitPhaseErrRmsMsExtremeGmsk.Key = "LimitPhaseErrRmsMsExtremeGmsk";
      m_limitPhaseErrRmsMsExtremeGmsk.MaxValue = 180;
      m_limitPhaseErrRmsMsExtremeGmsk.MinValue = 0;
      m_limitPhaseErrRmsMsExtremeGmsk.DefaultValue = 5.0;
      m_limitPhaseErrRmsMsExtremeGmsk.DisplayName = "RMS Phase Err Limit";
      m_limitPhaseErrRmsMsExtremeGmsk.Value = m_limitPhaseErrRmsMsExtremeGmsk.DefaultValue;
      m_limitPhaseErrRmsMsExtremeGmsk.FormatString = "{0:F2}";
      m_limitPhaseErrRmsMsExtremeGmsk.Accuracy = AccuracyFactory.Fixed(2);
      m_limitPhaseErrRmsMsExtremeGmsk.StepProvider = new ConstantStepProvider(1.0);
      m_limitPhaseErrRmsMsExtremeGmsk.RpgProvider = new ConstantStepProvider(0.1);
      m_limitPhaseErrRmsMsExtremeGmsk.FormattedValueSuffix = "°";

      // Set to internal/self for internal r&d demodulation testing
      m_loMode.Key = "LoMode";
      // LOModeUtilities.LOModeForDemodMeas picks a mode from the parent dictionary for the EEVM
      // phase noise option, and MacEnumConverter.ToPhysicsEnum converts it into the type this
      // parameter holds. It is computed once here; nothing in this class recomputes it if the
      // parent changes later.
      m_loMode.DefaultValue = MacEnumConverter.ToPhysicsEnum(LOModeUtilities.LOModeForDemodMeas( parent, PhaseNoiseOpt.EEVM ));
      // Hidden from the customer and saved as application state, the same category as the IF
      // bandwidth, rather than as instrument state.
      m_loMode.CustomerVisible = false;
      m_loMode.SaveRecallType = SaveRecallType.AppState;
      m_loMode.Value = m_loMode.DefaultValue;
      
      // Internal Preamp control stuff
      m_internalPreampOnOff.Key = "Internal Preamp";
      // The disabled message is read from the common resource catalog instead of being a literal.
      m_internalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.RFFrontFrontDisabledReasonDuringSweepOrSense);
      // FormattedValue Off agrees with the false default assigned just below.
      m_internalPreampOnOff.FormattedValue = "Off";
      m_internalPreampOnOff.SaveRecallType = SaveRecallType.InstrumentState;
      m_internalPreampOnOff.DefaultValue = false;
      m_internalPreampOnOff.Value = m_internalPreampOnOff.DefaultValue;
      // The command binding depends on hardware: without the internal preamp, the parameter still
      // exists and holds its default but has no command path.
      if (IoUtils.InternalPreampAvailable)
      {
          SetScpiCommand(m_internalPreampOnOff, ScpiStrings.SensPowRfGainStat);
      }

      // Internal Preamp Band
      m_internalPreampBand.Key = "Internal Preamp Band";
      // The band defaults to Low and is saved as Utility, a different save category from the
      // on/off switch, which uses InstrumentState.
      m_internalPreampBand.DefaultValue = PreampBand.Low;			
      m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
      m_internalPreampBand.SaveRecallType = SaveRecallType.Utility;
      // Same capability check as the on/off switch, so band and switch get their commands together
      // or not at all.
      if (IoUtils.InternalPreampAvailable)
      {
          SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
      }

      // IF Bw
      m_ifBw.Key = "IFBw";
      // NanAllowed lets the bandwidth hold NaN; the default is 2.5e6.
      m_ifBw.NanAllowed = true;
      m_ifBw.DefaultValue = 2.5e6;
      m_ifBw.Value = m_ifBw.DefaultValue;
      m_ifBw.SaveRecallType = SaveRecallType.AppState;

      // The IF gain auto switch sets more properties than the other parameters: non-reentrant
      // calls, customer visibility, empty DisabledErrorMessage and DisplayName, a null
      // FormatProvider, WrapAround, and a FormattedValue of Off that matches its false value.
      m_ifGainAutoMan.AllowReentrantCalls = false;
      m_ifGainAutoMan.CustomerVisible = true;
      m_ifGainAutoMan.DefaultValue = false;
      m_ifGainAutoMan.DisabledErrorMessage = "";
      m_ifGainAutoMan.DisplayName = "";
      // The cast only gives the null a type; no culture is chosen.
      m_ifGainAutoMan.FormatProvider = (CultureInfo)null;
      m_ifGainAutoMan.FormattedValue = "Off";
      m_ifGainAutoMan.Key = "IFGainAuto";
      m_ifGainAutoMan.SaveRecallType = SaveRecallType.InstrumentState;
      m_ifGainAutoMan.Value = false;
      m_ifGainAutoMan.WrapAround = true;

      // The IF gain state has the same defaults as the auto switch: off and saved with the
      // instrument state.
      m_ifGainState.Key = "IFGain";
      m_ifGainState.DefaultValue = false;
      m_ifGainState.Value = false;
      m_ifGainState.SaveRecallType = SaveRecallType.InstrumentState;

    }
    #endregion

    #region - Method to Set SCPI strings -
    /// <summary>
    /// Binds parameters to SCPI paths built from three prefixes. By SCPI convention, square
    /// brackets mark optional nodes and the capital letters give the short form, so
    /// [:SENSe]:EEVM:DROop is reached as :EEVM:DRO as well as :SENSe:EEVM:DROop.
    /// </summary>
    private void SetScpi()
    {
      // Measurement settings live under this prefix; the optional SENSe node can be left out when
      // the command is sent.
      string basePath = "[:SENSe]:EEVM";

      // Limit commands live under the CALCulate subtree, not SENSe; the concatenation yields
      // :CALCulate:EEVM:LIMit.
      string CalcLimPath = ":CALCulate:EEVM" + ":LIMit";
      // Built from basePath, so the IF gain commands stay under [:SENSe]:EEVM, giving
      // [:SENSe]:EEVM:IF:GAIN.
      string GainPath = basePath + ":IF:GAIN";

      // Full path [:SENSe]:EEVM:BSYNc:SOURce.
      SetScpiCommand(m_burstSync, basePath + ":BSYNc:SOURce");
      SetScpiCommand(m_droopComp, basePath + ":DROop");
      SetScpiCommand(m_freqErrorTolRange, basePath + ":FERRor:TRANge");
      // Polar modulation alignment shares the BSYNc subtree with the source selector:
      // [:SENSe]:EEVM:BSYNc:PMODulation:ALIGnment.
      SetScpiCommand(m_polarModAlign, basePath + ":BSYNc:PMODulation:ALIGnment");
      
      // The test condition and the limit-test switch sit directly under the limit path;
      // TEST[:STATe] also accepts :TEST with the STATe node left out.
      SetScpiCommand(m_testCondition, CalcLimPath + ":TYPE");
      SetScpiCommand(m_limitTest, CalcLimPath + ":TEST[:STATe]");
      // Limit paths follow LIMit, then station, then condition, then quantity. Example:
      // :CALCulate:EEVM:LIMit:BTS:NORMal:REVM for the BTS Normal RMS EVM limit; PEVM, EVMP95,
      // IQOOffset and FERRor name the other quantities.
      SetScpiCommand(m_limitEvmRmsBtsNormal, CalcLimPath + ":BTS:NORMal:REVM");
      SetScpiCommand(m_limitEvmRmsBtsExtreme, CalcLimPath + ":BTS:EXTReme:REVM");
      SetScpiCommand(m_limitEvmRmsMsNormal, CalcLimPath + ":MS:NORMal:REVM");
      SetScpiCommand(m_limitEvmRmsMsExtreme, CalcLimPath + ":MS:EXTReme:REVM");
      SetScpiCommand(m_limitEvmPeakBtsNormal, CalcLimPath + ":BTS:NORMal:PEVM");
      SetScpiCommand(m_limitEvmPeakBtsExtreme, CalcLimPath + ":BTS:EXTReme:PEVM");
      SetScpiCommand(m_limitEvmPeakMsNormal, CalcLimPath + ":MS:NORMal:PEVM");
      SetScpiCommand(m_limitEvmPeakMsExtreme, CalcLimPath + ":MS:EXTReme:PEVM");
      SetScpiCommand(m_limitEvm95percentBtsNormal, CalcLimPath + ":BTS:NORMal:EVMP95");
      SetScpiCommand(m_limitEvm95percentBtsExtreme, CalcLimPath + ":BTS:EXTReme:EVMP95");
      SetScpiCommand(m_limitEvm95percentMsNormal, CalcLimPath + ":MS:NORMal:EVMP95");
      SetScpiCommand(m_limitEvm95percentMsExtreme, CalcLimPath + ":MS:EXTReme:EVMP95");
      SetScpiCommand(m_limitIqOffsetBtsNormal, CalcLimPath + ":BTS:NORMal:IQOOffset");
      SetScpiCommand(m_limitIqOffsetBtsExtreme, CalcLimPath + ":BTS:EXTReme:IQOOffset");
      SetScpiCommand(m_limitIqOffsetMsNormal, CalcLimPath + ":MS:NORMal:IQOOffset");
      SetScpiCommand(m_limitIqOffsetMsExtreme, CalcLimPath + ":MS:EXTReme:IQOOffset");
      // Frequency error adds MBTS and PBTS station nodes, which map to the Micro and Pico fields.
      SetScpiCommand(m_limitFreqErrBtsNormal, CalcLimPath + ":BTS:NORMal:FERRor");
      SetScpiCommand(m_limitFreqErrBtsMicroNormal, CalcLimPath + ":MBTS:NORMal:FERRor");
      SetScpiCommand(m_limitFreqErrBtsPicoNormal, CalcLimPath + ":PBTS:NORMal:FERRor");
      SetScpiCommand(m_limitFreqErrBtsExtreme, CalcLimPath + ":BTS:EXTReme:FERRor");
      SetScpiCommand(m_limitFreqErrBtsMicroExtreme, CalcLimPath + ":MBTS:EXTReme:FERRor");
      SetScpiCommand(m_limitFreqErrBtsPicoExtreme, CalcLimPath + ":PBTS:EXTReme:FERRor");
      SetScpiCommand(m_limitFreqErrMsNormal, CalcLimPath + ":MS:NORMal:FERRor");
      SetScpiCommand(m_limitFreqErrMsExtreme, CalcLimPath + ":MS:EXTReme:FERRor");

      // LO mode uses its own DIAGnostic subtree, apart from SENSe and CALCulate.
      SetScpiCommand(m_loMode, ":DIAGnostic:EEVM:LO[:SELect]");

      // Capability check: without IF gain, neither IF gain parameter gets a path, though both
      // still exist with their defaults. Full paths are [:SENSe]:EEVM:IF:GAIN:AUTO[:STATe] and
      // [:SENSe]:EEVM:IF:GAIN[:STATe].
      if (IoUtils.IFGainIsAvailable)
      {
          SetScpiCommand(m_ifGainAutoMan, GainPath + ":AUTO[:STATe]");
          SetScpiCommand(m_ifGainState, GainPath + "[:STATe]");
      }
    }
    #endregion

    #region - CreateStepProvider to set contiune symbolrate value -
    /// <summary>
    /// Wraps each symbol-rate table in an ExplicitSequence and that in an ExplicitSequenceProvider,
    /// one for downlink and one for uplink. Called from the constructor before
    /// InitializeDataObjects, it reads only the two public tables.
    /// </summary>
    private void CreateStepProvider()
    {
      // stepprovider of symbolrate for Downlink
      ExplicitSequence SymbolRateDownlink = new ExplicitSequence(symbolRateTableDownlink);
	    // Downlink provider, built over the eight values 7500 through 960000.
	    m_stepProviderSymbolRateDownlink = new ExplicitSequenceProvider(SymbolRateDownlink);

      // stepprovider of symbolrate for Uplink
      ExplicitSequence SymbolRateUplink = new ExplicitSequence(symbolRateTableUplink);
      // Uplink provider over 15000 through 1920000; it is built from its own table and sequence,
      // separate from the downlink one.
      m_stepProviderSymbolRateUplink = new ExplicitSequenceProvider(SymbolRateUplink);
    }
    #endregion
  }
}
#endregion
