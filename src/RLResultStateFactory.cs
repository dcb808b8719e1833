/*
 * Builds the result parameters for a measurement: scalar EVM, error and power values, channel
 * counts, hex strings, a PCG index and trace lists. The constructor first allocates every
 * parameter object and gives keys from RLNameStringResults to the index, trace array and list
 * parameters. It then calls Initialize, which keys the scalar results and sets their defaults.
 * That order is required because Initialize dereferences each scalar field and would fail on a
 * null one.
 */
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.LogicalLicenseInterfaces;

namespace BriroDor.Measurements
{
  namespace Cdp1xEvdo
  {
    [System.ComponentModel.DesignerCategory("")]
	public class RLResultStateFactory : StateFactoryBase
    {
      /// <summary>
      /// Fetch identifiers run consecutively from 1 to 9, one per kind of fetched result, so each
      /// value must stay distinct.
      /// </summary>
      public const int FETCH_ID_SCALAR_RESULTS     = 1;
      public const int FETCH_ID_EVM                = 2;
      public const int FETCH_ID_MAG_ERROR          = 3;
      public const int FETCH_ID_PHASE_ERROR        = 4;
      public const int FETCH_ID_IQ                 = 5;
      public const int FETCH_ID_I_POLAR            = 6;
      public const int FETCH_ID_Q_POLAR            = 7;
      public const int FETCH_ID_I_FULL_POLAR       = 8;
      public const int FETCH_ID_Q_FULL_POLAR       = 9;

      /// <summary>
      /// The base class receives the name "ResultStateFactory". Every field is allocated here
      /// before Initialize touches it.
      /// </summary>
      public RLResultStateFactory() : base("ResultStateFactory")
      {
        // Most scalar results are only allocated here and get their keys later in Initialize.
        m_sresSymbolEvmRms   = new Keysight.SA.Data.DoubleParameter();
        m_sresSymbolEvmPeak  = new DoubleParameter();
        m_sresSymbolMagError = new Keysight.SA.Data.DoubleParameter();
        m_sresSymbolPhaseError = new Keysight.SA.Data.DoubleParameter();
        
        m_sresTotalPowerByChip = new Keysight.SA.Data.DoubleParameter();
        m_sresTotalSlotPowerByChip = new Keysight.SA.Data.DoubleParameter();
      
        m_sresAvgChannelPower = new Keysight.SA.Data.DoubleParameter();
        m_sresTotalPowerByCdp = new Keysight.SA.Data.DoubleParameter();

        m_sresTotalActivePower     = new Keysight.SA.Data.DoubleParameter();
        m_sresPilotPower           = new Keysight.SA.Data.DoubleParameter();
        m_sresMaxActivePower       = new Keysight.SA.Data.DoubleParameter();
        m_sresAvgActivePower       = new Keysight.SA.Data.DoubleParameter();
        m_sresMaxInactivePower     = new Keysight.SA.Data.DoubleParameter();
        m_sresAvgInactivePower     = new Keysight.SA.Data.DoubleParameter();
        // The active-channel count is an integer parameter, so Initialize gives it a default but
        // no NaN setting.
        m_sresNumOfActiveChannel   = new Keysight.SA.Data.IntParameter();
        m_sresPSchPower            = new Keysight.SA.Data.DoubleParameter();
        m_sresSSchPower            = new Keysight.SA.Data.DoubleParameter();
        
        m_sresIChanAvgActivePower     = new Keysight.SA.Data.DoubleParameter();
        m_sresIChanMaxInactivePower   = new Keysight.SA.Data.DoubleParameter();
        m_sresQChanAvgActivePower     = new Keysight.SA.Data.DoubleParameter();
        m_sresQChanMaxInactivePower   = new Keysight.SA.Data.DoubleParameter();

        // The modulation scheme is also stored as an integer, with a default of 0 set in
        // Initialize.
        m_sresModScheme     = new Keysight.SA.Data.IntParameter();
        m_sresChannelCde    = new Keysight.SA.Data.DoubleParameter();
        m_sresIHexString    = new Keysight.SA.Data.StringParameter();
        m_sresQHexString    = new Keysight.SA.Data.StringParameter();

        // FirstPcgIndex gets only its key. No default value or save/recall type is set for it in
        // the code shown.
        m_FirstPcgIndex  = new Keysight.SA.Data.IntParameter();
        m_FirstPcgIndex.Key = RLNameStringResults.FirstPcgIndex;

        
        // The trace array is keyed and sized here rather than in Initialize.
        m_traceArray = new SAListParameterArray<double>();
        m_traceArray.Key = RLNameStringResults.TraceArray;
        // Size must be set before the loop, because the loop bound reads it back and yields 16
        // slots.
        m_traceArray.Size = 16;
        // The save/recall type is set to the enumeration's zero value, not to the
        // MeasurementAcquisition type used by the scalar results.
        m_traceArray.SaveRecallType = default(Keysight.SA.Data.SaveRecallType);
        // Each of the 16 slots starts with a zero-length list of doubles, so no slot is left
        // without a value.
        for (int i = 0; i < m_traceArray.Size; i++)
        {
          m_traceArray[i].Value = new SAListValue<double>(new double[] { });
        }

        // Both list parameters are keyed here, but no initial value is assigned to them.
        m_traceSymbolWidth = new Keysight.SA.Data.ListParameter();
        m_traceSymbolWidth.Key = RLNameStringResults.TraceSymbolWidth;

        m_traceSlotBitLength = new Keysight.SA.Data.ListParameter();
        m_traceSlotBitLength.Key = RLNameStringResults.TraceSlotBitLength;

        // Must stay after all the allocations above, since Initialize writes to every scalar
        // field.
        Initialize();
      }

      /// <summary>
      /// Applies the same pattern to each double result: key, NaN allowed, default 0, and the
      /// MeasurementAcquisition save/recall type. Integer results skip the NaN setting, and the hex
      /// strings set a value but no save/recall type.
      /// </summary>
      private void Initialize()
      {
        //Test results
        // Initialize the parameter objects and make assignments.
        m_sresSymbolEvmRms.Key = RLNameStringResults.SresSymbolEvmRms;
          // With NaN allowed, the parameter can hold NaN as a value in addition to the default of
          // 0.
          m_sresSymbolEvmRms.NanAllowed = true;
          m_sresSymbolEvmRms.DefaultValue = 0;
        // MeasurementAcquisition ties this result to the measurement's acquisition data for save
        // and recall.
        m_sresSymbolEvmRms.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresSymbolEvmPeak.Key           = RLNameStringResults.SresSymbolEvmPeak;
          m_sresSymbolEvmPeak.NanAllowed  = true;
          m_sresSymbolEvmPeak.DefaultValue = 0;
        m_sresSymbolEvmPeak.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresSymbolMagError.Key = RLNameStringResults.SresSymbolMagError;
          m_sresSymbolMagError.NanAllowed = true;
          m_sresSymbolMagError.DefaultValue = 0;
        m_sresSymbolMagError.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresSymbolPhaseError.Key = RLNameStringResults.SresSymbolPhaseError;
          m_sresSymbolPhaseError.NanAllowed = true;
          m_sresSymbolPhaseError.DefaultValue = 0;
        m_sresSymbolPhaseError.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresTotalPowerByChip.Key = RLNameStringResults.SresTotalPowerByChip;
          m_sresTotalPowerByChip.NanAllowed = true;
          m_sresTotalPowerByChip.DefaultValue = 0;
        m_sresTotalPowerByChip.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresTotalSlotPowerByChip.Key = RLNameStringResults.SresTotalSlotPowerByChip;
          m_sresTotalSlotPowerByChip.NanAllowed = true;
          m_sresTotalSlotPowerByChip.DefaultValue = 0;
        m_sresTotalSlotPowerByChip.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresAvgChannelPower.Key = RLNameStringResults.SresAvgChannelPower;
          m_sresAvgChannelPower.NanAllowed = true;
          m_sresAvgChannelPower.DefaultValue = 0;
        m_sresAvgChannelPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresTotalPowerByCdp.Key = RLNameStringResults.SresTotalPowerByCdp;
          m_sresTotalPowerByCdp.NanAllowed = true;
          m_sresTotalPowerByCdp.DefaultValue = 0;
        m_sresTotalPowerByCdp.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresTotalActivePower.Key = RLNameStringResults.SresTotalActivePower;
          m_sresTotalActivePower.NanAllowed = true;
          m_sresTotalActivePower.DefaultValue = 0;
        m_sresTotalActivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresPilotPower.Key = RLNameStringResults.SresPilotPower;
          m_sresPilotPower.NanAllowed = true;
          m_sresPilotPower.DefaultValue = 0;
        m_sresPilotPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresMaxActivePower.Key = RLNameStringResults.SresMaxActivePower;
          m_sresMaxActivePower.NanAllowed = true;
          m_sresMaxActivePower.DefaultValue = 0;
        m_sresMaxActivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresAvgActivePower.Key = RLNameStringResults.SresAvgActivePower;
          m_sresAvgActivePower.NanAllowed = true;
          m_sresAvgActivePower.DefaultValue = 0;
        m_sresAvgActivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresMaxInactivePower.Key = RLNameStringResults.SresMaxInactivePower;
          m_sresMaxInactivePower.NanAllowed = true;
          m_sresMaxInactivePower.DefaultValue = 0;
        m_sresMaxInactivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresAvgInactivePower.Key = RLNameStringResults.SresAvgInactivePower;
          m_sresAvgInactivePower.NanAllowed = true;
          m_sresAvgInactivePower.DefaultValue = 0;
        m_sresAvgInactivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        // There is no NanAllowed line here, because this is an integer parameter.
        m_sresNumOfActiveChannel.Key        = RLNameStringResults.SresNumOfActiveChannel;
        m_sresNumOfActiveChannel.DefaultValue = 0;
        m_sresNumOfActiveChannel.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresPSchPower.Key                 = RLNameStringResults.SresPSchPower;
          m_sresPSchPower.NanAllowed        = true;
          m_sresPSchPower.DefaultValue      = 0;
        m_sresPSchPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresSSchPower.Key                 = RLNameStringResults.SresSSchPower;
          m_sresSSchPower.NanAllowed        = true;
          m_sresSSchPower.DefaultValue      = 0;
        m_sresSSchPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;


        // The I-channel and Q-channel results follow the same double-result pattern as the totals
        // above.
        m_sresIChanAvgActivePower.Key       = RLNameStringResults.SresIChanAvgActivePower;
          m_sresIChanAvgActivePower.NanAllowed        = true;
          m_sresIChanAvgActivePower.DefaultValue      = 0;
        m_sresIChanAvgActivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresIChanMaxInactivePower.Key     = RLNameStringResults.SresIChanMaxInactivePower;
          m_sresIChanMaxInactivePower.NanAllowed        = true;
          m_sresIChanMaxInactivePower.DefaultValue      = 0;
        m_sresIChanMaxInactivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresQChanAvgActivePower.Key       = RLNameStringResults.SresQChanAvgActivePower;
          m_sresQChanAvgActivePower.NanAllowed        = true;
          m_sresQChanAvgActivePower.DefaultValue      = 0;
        m_sresQChanAvgActivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresQChanMaxInactivePower.Key     = RLNameStringResults.SresQChanMaxInactivePower;
          m_sresQChanMaxInactivePower.NanAllowed        = true;
          m_sresQChanMaxInactivePower.DefaultValue      = 0;
        m_sresQChanMaxInactivePower.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        m_sresModScheme.Key                 = RLNameStringResults.SresModScheme;
          m_sresModScheme.DefaultValue      = 0;
        m_sresModScheme.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        // The channel CDE result is a double and follows the NaN-allowed, default-0 pattern.
        m_sresChannelCde.Key                = RLNameStringResults.SresChannelCde;
          m_sresChannelCde.NanAllowed       = true;
          m_sresChannelCde.DefaultValue     = 0;
        m_sresChannelCde.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementAcquisition;

        // Value and DefaultValue both start as eleven '0' characters, so the current value equals
        // the default before any result is written.
        m_sresIHexString.Key                = RLNameStringResults.IHexString;
          m_sresIHexString.Value            = "00000000000"; 
          m_sresIHexString.DefaultValue     = "00000000000";

        m_sresQHexString.Key                = RLNameStringResults.QHexString;
          m_sresQHexString.Value            = "00000000000";
          m_sresQHexString.DefaultValue     = "00000000000";
      }

      // Test Results
      private Keysight.SA.Data.IDoubleParameter          m_sresSymbolEvmRms          = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresSymbolEvmPeak         = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresSymbolMagError        = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresSymbolPhaseError      = null;
      /// <summary>
      /// The chip-based power results are allocated in the constructor and configured in
      /// Initialize, like the EVM and error results above.
      /// </summary>
      private Keysight.SA.Data.IDoubleParameter          m_sresTotalPowerByChip      = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresTotalSlotPowerByChip  = null;

      /// <summary>
      /// Declared as interfaces and initialised to null; the constructor replaces each one with a
      /// concrete parameter before use.
      /// </summary>
      private Keysight.SA.Data.IDoubleParameter        m_sresAvgChannelPower       = null;
      private Keysight.SA.Data.IDoubleParameter        m_sresTotalPowerByCdp       = null;

      private Keysight.SA.Data.IDoubleParameter          m_sresTotalActivePower      = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresPilotPower          = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresMaxActivePower      = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresAvgActivePower      = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresMaxInactivePower    = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresAvgInactivePower    = null;
      /// <summary>
      /// This is the only integer among the power results. Initialize sets its default to 0.
      /// </summary>
      private Keysight.SA.Data.IIntParameter             m_sresNumOfActiveChannel  = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresPSchPower           = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresSSchPower           = null;
      
      private Keysight.SA.Data.IDoubleParameter          m_sresIChanAvgActivePower    = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresIChanMaxInactivePower  = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresQChanAvgActivePower    = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresQChanMaxInactivePower  = null;

      /// <summary>
      /// The modulation scheme is an integer, while the channel CDE result is a double.
      /// </summary>
      private Keysight.SA.Data.IIntParameter             m_sresModScheme           = null;
      private Keysight.SA.Data.IDoubleParameter          m_sresChannelCde          = null;
      /// <summary>
      /// The hex-string results are string parameters whose starting value is set in Initialize.
      /// </summary>
      private Keysight.SA.Data.IStringParameter          m_sresIHexString          = null;
      private Keysight.SA.Data.IStringParameter          m_sresQHexString          = null;


      /// <summary>
      /// The PCG index is allocated and keyed in the constructor, with no further setup in the code
      /// shown.
      /// </summary>
      private Keysight.SA.Data.IIntParameter             m_FirstPcgIndex = null;

      /// <summary>
      /// Holds 16 double-list slots, each filled with an empty list in the constructor.
      /// </summary>
      private SAListParameterArray<double> m_traceArray = null;
      /// <summary>
      /// No initializer is given here. The constructor assigns both list parameters and their keys.
      /// </summary>
      private IListParameter m_traceSymbolWidth;
      private IListParameter m_traceSlotBitLength;

    }
  }
}
