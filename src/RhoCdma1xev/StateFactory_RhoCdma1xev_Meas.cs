/*
 * Builds the parameter objects for a rho measurement, sets their ranges, defaults, display formats
 * and step sizes, and registers SCPI command paths for most of them. The constructor first looks
 * for four averaging parameters in the passed data dictionary by plain key names. It reuses each
 * one it finds and creates a new one with that key when it is absent, then calls doInitialization.
 * That method reconfigures those four and creates every other parameter from scratch, storing each
 * in its field. Every CALCulate path is registered twice: once as given, and once as an alias with
 * ':BTS' removed. SENSe paths are registered once, because their '[:BTS]' node is already
 * optional.
 */
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Utils;

namespace BriroDor.Measurements.RhoCdma1xev
{
  // Sets up the measurement's parameters and their SCPI commands.
  
  [DesignerCategory("")]
  public class StateFactory_RhoCdma1xev_Meas : StateFactoryBase
  {
    /// <summary>
    /// Dictionary handed to the constructor. The averaging lookups run against the constructor
    /// argument rather than this field, although both refer to the same object.
    /// </summary>
    private IDataDictionary m_data;
    
    /// <summary>
    /// Measurement handed to the constructor next to the dictionary, stored as given.
    /// </summary>
    private IMeasurement m_meas;
    
    /// <summary>
    /// Protected, unlike every other field here, so derived classes can reach it. doInitialization
    /// sets its range to 0 to 10000 with default 1 but binds no SCPI command to it.
    /// </summary>
    protected IIntParameter m_averageCounter;
    
    /// <summary>
    /// Slot count for averaging, 1 to 10000 with default 10. Its minimum is one higher than the
    /// counter's minimum of 0.
    /// </summary>
    private IIntParameter m_avgNumber;
    
    /// <summary>
    /// Averaging on/off flag, on by default.
    /// </summary>
    private IBooleanParameter m_avgState;
    
    /// <summary>
    /// Averaging mode. Its default is the Exponential member of ExpRepeatParameter.ExpRepeat.
    /// </summary>
    private IExpRepeatParameter m_avgMode;
    
    /// <summary>
    /// Choice between the Active and Idle slot types, Active by default.
    /// </summary>
    private IEnumParameter m_measSlotType;
    
    /// <summary>
    /// Capture length in slots, 1 to 16, default 1.
    /// </summary>
    private IIntParameter m_captureInterval;
    
    /// <summary>
    /// Offset in slots, 0 to 15, default 0. This is one of the five parameters here that allow
    /// reentrant calls.
    /// </summary>
    private IIntParameter m_measOffset;
    
    /// <summary>
    /// Integer 0 to 511 shown with a "*64[chips]" suffix. A value of 3 therefore reads as
    /// "3*64[chips]", which is 192 chips. The top value 511 reads as 32704 chips.
    /// </summary>
    private IIntParameter m_pnOffset;
    
    /// <summary>
    /// Slot number 0 to 15 for the sync start slot. It pairs with the on/off state in the next
    /// field.
    /// </summary>
    private IIntParameter m_syncStartSlot;
    
    /// <summary>
    /// Enables the sync start slot number, off by default.
    /// </summary>
    private IBooleanParameter m_syncStartSlotState;
    
    /// <summary>
    /// Power readout type. It has four members that mix relative or absolute with log or linear,
    /// and RelativeLog is the default.
    /// </summary>
    private IEnumParameter m_measType;
    
    /// <summary>
    /// Data modulation choice from five members, Auto by default.
    /// </summary>
    private IEnumParameter m_dataModScheme;
    
    /// <summary>
    /// Preamble length in chips, 0 to 1024. It pairs with the automatic-length flag in the next
    /// field.
    /// </summary>
    private IIntParameter m_preambleLength;
    
    /// <summary>
    /// Automatic preamble length flag, on by default. It is bound to the ':AUTO' sub-node of the
    /// preamble length command.
    /// </summary>
    private IBooleanParameter m_preambleLengthState;
    
    /// <summary>
    /// Auto or Predef selection of the active data channels, Auto by default.
    /// </summary>
    private IEnumParameter m_activeDataChan;
    
    /// <summary>
    /// MAC position with members Full, First and Second. Their command tokens are FULL, HS1 and
    /// HS2.
    /// </summary>
    private IEnumParameter m_MacPosition;
    
    /// <summary>
    /// Five-member limits preset, ActiveSevere by default.
    /// </summary>
    private IEnumParameter m_limitsPreset;
    
    /// <summary>
    /// Pilot rho limit, 0 to 1, default 0.97.
    /// </summary>
    private IDoubleParameter m_rhoPilot;
    
    /// <summary>
    /// MAC rho limit, 0 to 1, default 0.912.
    /// </summary>
    private IDoubleParameter m_rhoMAC;
    
    /// <summary>
    /// Data rho limit, 0 to 1, default 0.985.
    /// </summary>
    private IDoubleParameter m_rhoData;
    
    /// <summary>
    /// Frequency error limit in ppm, 0 to 1, default 0.05.
    /// </summary>
    private IDoubleParameter m_freqError;
    
    /// <summary>
    /// Pilot offset limit in seconds, 0 to 1e-4, default 1e-5.
    /// </summary>
    private ITimeParameter m_pilotOffset;
    
    /// <summary>
    /// Upper limit for inactive MAC power in dBc, -100 to 0, default -27.
    /// </summary>
    private IDoubleParameter m_maxMACInactivePwr;
    
    /// <summary>
    /// Upper limit on the command path DATA[:ACTive][:UPPer], in dBc, -100 to 0, default -14.56.
    /// </summary>
    private IDoubleParameter m_maxDataActivePwr;
    
    /// <summary>
    /// Lower limit on the matching DATA[:ACTive]:LOWer path, in dBc, -100 to 0, default -15.55.
    /// </summary>
    private IDoubleParameter m_minDataActivePwr;
    
    /// <summary>
    /// Overall rho limit, 0 to 1, default 0.5. Whether it applies is switched by the overall-state
    /// field further down.
    /// </summary>
    private IDoubleParameter m_rhoOverall;
    
    /// <summary>
    /// Preamble rho limit, 0 to 1, default 0.5.
    /// </summary>
    private IDoubleParameter m_rhoPreamble;
    
    /// <summary>
    /// RMS EVM limit in percent, 0 to 100, default 50.
    /// </summary>
    private IDoubleParameter m_rMSEVM;
    
    /// <summary>
    /// Peak EVM limit in percent, 0 to 500, default 200.
    /// </summary>
    private IDoubleParameter m_peakEVM;
    
    /// <summary>
    /// Timing limit in seconds, 0 to 5e-7, default 5e-8.
    /// </summary>
    private ITimeParameter m_timing;
    
    /// <summary>
    /// Phase limit in radians, 0 to 3, default 0.05.
    /// </summary>
    private IDoubleParameter m_phase;
    
    /// <summary>
    /// Normal or Invert spectrum selection, Normal by default.
    /// </summary>
    private IEnumParameter m_spectrum;
    
    /// <summary>
    /// Flag for including I/Q offset in the EVM result, on by default.
    /// </summary>
    private IBooleanParameter m_eVMResultIQOffset;
    
    /// <summary>
    /// Preamble result flag, on by default.
    /// </summary>
    private IBooleanParameter m_resultPreamble;
    
    /// <summary>
    /// Filter alpha, 0.05 to 0.2, default 0.15.
    /// </summary>
    private IDoubleParameter m_filterAlpha;
    
    /// <summary>
    /// Chip rate in Hz, 1105920 to 1351680, default 1228800.
    /// </summary>
    private IFrequencyParameter m_chipRate;
    
    /// <summary>
    /// On/off switch for the overall rho result, Off by default.
    /// </summary>
    private IOnOffParameter m_RhoOverallState;
    
    /// <summary>
    /// IF gain automatic flag, off by default. It gets a SCPI command only when IF gain is
    /// available.
    /// </summary>
    private IBooleanParameter m_iFGainAutoMan;
    
    /// <summary>
    /// IF gain state flag, off by default. It uses the same availability condition as the automatic
    /// flag.
    /// </summary>
    private IBooleanParameter m_iFGainState;
    
    /// <summary>
    /// Multi-channel estimator on/off, Off by default.
    /// </summary>
    private IOnOffParameter m_multiChannelEstimator;
    
    /// <summary>
    /// Global or Channel timing selection under the multi-channel estimator command path, Global by
    /// default.
    /// </summary>
    private IEnumParameter m_timingEstination;
    
    /// <summary>
    /// Active set threshold in dB, -100 to 0, default 0. Its automatic flag is the next field.
    /// </summary>
    private IRelativeAmplitudeParameter m_activeSetCh;
    
    /// <summary>
    /// Automatic active set threshold flag, on by default.
    /// </summary>
    private IBooleanParameter m_activeSetChState;
    
    /// <summary>
    /// Idle slot threshold in dB, -100 to 0, default -7.
    /// </summary>
    private IRelativeAmplitudeParameter m_idlSlotTh;
    
    /// <summary>
    /// The dictionary must not be null. Nothing checks it before Contains is called on it, so a
    /// null argument throws NullReferenceException at the first lookup. The measurement argument is
    /// only stored.
    /// </summary>
    public StateFactory_RhoCdma1xev_Meas(IDataDictionary data, IMeasurement theMeas) : 
            
            base("StateFactory_RhoCdma1xev_Meas")
    {
    // Both references are stored first. The lookups below read the data argument directly, so the
    // stored dictionary field plays no part in them.
    m_meas = theMeas;
    m_data = data;
    {
    
      // Entries found by key come back through SafeGet typed as the interface. Whatever is
      // returned is then reconfigured by doInitialization, which overwrites its range and default
      // and resets Value to the default of 1. Any value it held in the dictionary is therefore not
      // kept.
      if (data.Contains("Average Counter"))
      {		
        this.m_averageCounter = data.SafeGet<IIntParameter>("Average Counter");
      }	
      else
      {		
        // When the key is absent, a fresh parameter is created and given the same key name that
        // the lookup used. Either way the field is non-null before doInitialization runs.
        this.m_averageCounter = new IntParameter();
        this.m_averageCounter.Key = "Average Counter";
      }
    
      if (data.Contains("Average Number"))
      {		
        // Same reuse-or-create pattern for the slot count. The value it arrives with is replaced
        // by the default of 10 in doInitialization.
        this.m_avgNumber = data.SafeGet<IIntParameter>("Average Number");
      }	
      else
      {		
        this.m_avgNumber = new IntParameter();
        this.m_avgNumber.Key = "Average Number";
      }
    
      if (data.Contains("Average State"))
      {		
        // The boolean averaging state follows the same pattern. doInitialization resets it to
        // true.
        this.m_avgState = data.SafeGet<IBooleanParameter>("Average State");
      }	
      else
      {		
        this.m_avgState = new BooleanParameter();
        this.m_avgState.Key = "Average State";
      }
    
      if (data.Contains("Average Mode"))
      {		
        // The mode lookup uses the ExpRepeat parameter type. On both paths doInitialization sets
        // its default and value to Exponential.
        this.m_avgMode = data.SafeGet<IExpRepeatParameter>("Average Mode");
      }	
      else
      {		
        this.m_avgMode = new ExpRepeatParameter();
        this.m_avgMode.Key = "Average Mode";
      }
    
    // This call must come after all four lookups. doInitialization dereferences these four fields
    // without creating them, so calling it earlier would hit null fields and throw.
    doInitialization(data);
    }
    }
    
    
    /// <summary>
    /// Each block follows one pattern: create (except the four averaging fields), set flags,
    /// default, range, formatting, step providers and key, then bind SCPI. Paths use SCPI notation,
    /// where bracketed nodes are optional and uppercase letters form the short form. So
    /// '[:SENSe]:RHO[:BTS]:AVERage:COUNt' also matches ':RHO:AVER:COUN'. Within a block, Value is
    /// assigned from DefaultValue after DefaultValue is set. Across blocks the order does not
    /// matter, because each block touches only its own field.
    /// </summary>
    private void doInitialization(IDataDictionary data)
    {
      // Set up members
      // Int32
      this.m_averageCounter.MaxValue = ((int)(10000));
      // A minimum of 0 lets the counter hold zero, unlike Average Number, whose minimum is 1.
      this.m_averageCounter.MinValue = ((int)(0));
      this.m_averageCounter.DefaultValue = ((int)(1));
      // Value reads DefaultValue, so this must follow the default assignment. Swapped, a reused
      // parameter would take its previous default instead of 1.
      this.m_averageCounter.Value = this.m_averageCounter.DefaultValue;
      // Every parameter configured in this method gets SaveRecallType.None.
      this.m_averageCounter.SaveRecallType = SaveRecallType.None;
      

      // Int32
      this.m_avgNumber.MaxValue = ((int)(10000));
      this.m_avgNumber.MinValue = ((int)(1));
      this.m_avgNumber.DefaultValue = ((int)(10));
      this.m_avgNumber.Value = this.m_avgNumber.DefaultValue;
      // The suffix follows the formatted number, so the default displays as "10" followed by
      // "slots".
      this.m_avgNumber.FormattedValueSuffix = "slots";
      this.m_avgNumber.SaveRecallType = SaveRecallType.None;
      this.m_avgNumber.DisplayName = "Average Number";      
      
      // The two optional nodes let the command be sent as ':RHO:AVER:COUN',
      // ':SENS:RHO:BTS:AVER:COUN' or any mix of the two.
      this.SetScpiCommand(this.m_avgNumber, "[:SENSe]:RHO[:BTS]:AVERage:COUNt", true, true);

      // Boolean
      this.m_avgState.DefaultValue = true;
      this.m_avgState.Value = this.m_avgState.DefaultValue;
      this.m_avgState.DisabledErrorMessage = "";
      this.m_avgState.FormatProvider = null;
      this.m_avgState.WrapAround = true;
      this.m_avgState.SaveRecallType = SaveRecallType.None;
      
      // Bracketing ':STATe' makes it optional, so ':RHO:AVER' reaches the same parameter as
      // ':RHO:AVER:STAT'.
      this.SetScpiCommand(this.m_avgState, "[:SENSe]:RHO[:BTS]:AVERage[:STATe]", true, true);

      // ExpRepeat
      this.m_avgMode.FormatProvider = null;
      this.m_avgMode.FormatString = "";
      this.m_avgMode.FormattedValue = "Repeat";
      this.m_avgMode.WrapAround = true;
      // DefaultValue and Value are both set straight to Exponential rather than Value being copied
      // from the default. The effect is the same: a reused mode parameter ends up Exponential.
      this.m_avgMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
      this.m_avgMode.Value = ExpRepeatParameter.ExpRepeat.Exponential;
      this.m_avgMode.SaveRecallType = SaveRecallType.None;
      
      // Averaging mode is bound to the TCONtrol node, which accepts the short form
      // ':RHO:AVER:TCON'.
      this.SetScpiCommand(this.m_avgMode, "[:SENSe]:RHO[:BTS]:AVERage:TCONtrol", true, true);

      // Enum RhoCdma1xev_Meas_MeasSlotType
      this.m_measSlotType = new EnumParameter<Enum_RhoCdma1xev_Meas_MeasSlotType>(false, null);
      // Created fresh each time this method runs, replacing anything previously in the field. This
      // holds for every field below this point.
      this.m_measSlotType.AllowReentrantCalls = false;
      this.m_measSlotType.CustomerVisible = true;
      this.m_measSlotType.DefaultValue = Enum_RhoCdma1xev_Meas_MeasSlotType.Active;
      this.m_measSlotType.DisabledErrorMessage = "";
      this.m_measSlotType.DisplayName = "Meas Slot Type";
      // Each EnumMemberInfo pairs an enum value with a display label, a command token in SCPI
      // mixed case and an index. 'ACTive' therefore also matches 'ACT'. The indexes run 0, 1, 2
      // and so on in the order members are added, and this holds in every enum block below.
      this.m_measSlotType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MeasSlotType.Active, "Active", "ACTive", 0, true, true));
      this.m_measSlotType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MeasSlotType.Idle, "Idle", "IDLE", 1, true, true));
      this.m_measSlotType.FormattedValue = "ACTive";
      this.m_measSlotType.Key = "RhoCdma1xev_Meas_Meas Slot Type";
      this.m_measSlotType.SaveRecallType = SaveRecallType.None;
      // Value is copied from DefaultValue only after both members are added and the default is
      // set, so it starts at Active.
      this.m_measSlotType.Value = this.m_measSlotType.DefaultValue;
      this.m_measSlotType.WrapAround = true;
      
      // Registered once only, since '[:BTS]' is already optional in the path.
      this.SetScpiCommand(this.m_measSlotType, "[:SENSe]:RHO[:BTS]:SLOT:TYPE", true, true);

      // Int32
      this.m_captureInterval = new IntParameter();
      this.m_captureInterval.AllowReentrantCalls = false;
      this.m_captureInterval.CustomerVisible = true;
      // The default of 1 sits at the bottom of the 1 to 16 range set below.
      this.m_captureInterval.DefaultValue = ((int)(1));
      this.m_captureInterval.DisabledErrorMessage = "";
      this.m_captureInterval.DisplayName = "Capture Interval";
      this.m_captureInterval.DynamicMax = null;
      this.m_captureInterval.DynamicMin = null;
      this.m_captureInterval.Enabled = true;
      this.m_captureInterval.EntryQuantizer = null;
      this.m_captureInterval.FormatString = "{0:F0}";
      this.m_captureInterval.FormattedValue = "1";
      this.m_captureInterval.FormattedValueSuffix = "slots";
      this.m_captureInterval.Key = "RhoCdma1xev_Meas_Capture Interval";
      this.m_captureInterval.MaxValue = ((int)(16));
      this.m_captureInterval.MinValue = ((int)(1));
      // RpgProvider and StepProvider both step by 1 here, which matches the integer '{0:F0}'
      // format with no decimals.
      this.m_captureInterval.RpgProvider = new ConstantStepProvider(1D);
      this.m_captureInterval.RpgTicksPerRevolution = 1;
      this.m_captureInterval.StepProvider = new ConstantStepProvider(1D);
      // StepProvider is assigned twice with the same step, and only the last assignment remains.
      // The same pair of identical assignments recurs in many blocks below.
      this.m_captureInterval.StepProvider = new ConstantStepProvider(1D);
      this.m_captureInterval.SaveRecallType = SaveRecallType.None;
      
      // The capture interval in slots is bound to the CAPTure:TIME node.
      this.SetScpiCommand(this.m_captureInterval, "[:SENSe]:RHO[:BTS]:CAPTure:TIME", true, true);

      // Int32
      this.m_measOffset = new IntParameter();
      // This is one of five parameters in this method with AllowReentrantCalls true. The others
      // are preamble length and the three MAC and data power limits.
      this.m_measOffset.AllowReentrantCalls = true;
      this.m_measOffset.CustomerVisible = true;
      this.m_measOffset.DefaultValue = ((int)(0));
      this.m_measOffset.DisabledErrorMessage = "";
      this.m_measOffset.DisplayName = "Meas Offset";
      this.m_measOffset.DynamicMax = null;
      this.m_measOffset.DynamicMin = null;
      this.m_measOffset.Enabled = true;
      this.m_measOffset.EntryQuantizer = null;
      this.m_measOffset.FormatString = "{0:F0}";
      this.m_measOffset.FormattedValue = "0";
      this.m_measOffset.FormattedValueSuffix = "slots";
      this.m_measOffset.Key = "RhoCdma1xev_Meas_Meas Offset";
      // A maximum of 15 gives sixteen settings from 0, one fewer than the 1 to 16 capture interval
      // range.
      this.m_measOffset.MaxValue = ((int)(15));
      this.m_measOffset.MinValue = ((int)(0));
      this.m_measOffset.RpgProvider = new ConstantStepProvider(1D);
      this.m_measOffset.RpgTicksPerRevolution = 1;
      this.m_measOffset.StepProvider = new ConstantStepProvider(1D);
      this.m_measOffset.StepProvider = new ConstantStepProvider(1D);
      this.m_measOffset.SaveRecallType = SaveRecallType.None;
      
      // CALCulate paths carry a literal ':BTS' node rather than an optional '[:BTS]'. The form
      // without it therefore needs its own registration.
      this.SetScpiCommand(this.m_measOffset, ":CALCulate:RHO:BTS:SWEep:OFFSet", true, true);

      // The alias is the primary path with ':BTS' dropped. Both strings reach the same parameter
      // object.
      this.SetScpiCommandAlias(this.m_measOffset, ":CALCulate:RHO:SWEep:OFFSet", true, true);

      // Int32
      this.m_pnOffset = new IntParameter();
      this.m_pnOffset.AllowReentrantCalls = false;
      this.m_pnOffset.CustomerVisible = true;
      this.m_pnOffset.DefaultValue = ((int)(0));
      this.m_pnOffset.DisabledErrorMessage = "";
      this.m_pnOffset.DisplayName = "PN Offset";
      this.m_pnOffset.DynamicMax = null;
      this.m_pnOffset.DynamicMin = null;
      this.m_pnOffset.Enabled = true;
      this.m_pnOffset.EntryQuantizer = null;
      this.m_pnOffset.FormatString = "{0:F0}";
      this.m_pnOffset.FormattedValue = "0";
      // The suffix only labels the display. The stored integer stays 0 to 511, with each unit
      // shown as 64 chips.
      this.m_pnOffset.FormattedValueSuffix = "*64[chips]";
      this.m_pnOffset.Key = "RhoCdma1xev_Meas_PN Offset";
      this.m_pnOffset.MaxValue = ((int)(511));
      this.m_pnOffset.MinValue = ((int)(0));
      this.m_pnOffset.RpgProvider = new ConstantStepProvider(1D);
      this.m_pnOffset.RpgTicksPerRevolution = 1;
      this.m_pnOffset.StepProvider = new ConstantStepProvider(1D);
      this.m_pnOffset.StepProvider = new ConstantStepProvider(1D);
      this.m_pnOffset.SaveRecallType = SaveRecallType.None;
      
      // PNOFfset has the short form ':RHO:PNOF'.
      this.SetScpiCommand(this.m_pnOffset, "[:SENSe]:RHO[:BTS]:PNOFfset", true, true);

      // Int32
      this.m_syncStartSlot = new IntParameter();
      this.m_syncStartSlot.AllowReentrantCalls = false;
      this.m_syncStartSlot.CustomerVisible = true;
      this.m_syncStartSlot.DefaultValue = ((int)(0));
      this.m_syncStartSlot.DisabledErrorMessage = "";
      this.m_syncStartSlot.DisplayName = "Sync Start Slot";
      this.m_syncStartSlot.DynamicMax = null;
      this.m_syncStartSlot.DynamicMin = null;
      this.m_syncStartSlot.Enabled = true;
      this.m_syncStartSlot.EntryQuantizer = null;
      this.m_syncStartSlot.FormatString = "{0:F0}";
      this.m_syncStartSlot.FormattedValue = "0";
      this.m_syncStartSlot.Key = "RhoCdma1xev_Meas_Sync Start Slot";
      // This range of 0 to 15 is the same as the measurement offset range above.
      this.m_syncStartSlot.MaxValue = ((int)(15));
      this.m_syncStartSlot.MinValue = ((int)(0));
      this.m_syncStartSlot.RpgProvider = new ConstantStepProvider(1D);
      this.m_syncStartSlot.RpgTicksPerRevolution = 1;
      this.m_syncStartSlot.StepProvider = new ConstantStepProvider(1D);
      this.m_syncStartSlot.StepProvider = new ConstantStepProvider(1D);
      this.m_syncStartSlot.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_syncStartSlot, "[:SENSe]:RHO[:BTS]:SSLot:NUMBer", true, true);

      // Boolean
      this.m_syncStartSlotState = new BooleanParameter();
      this.m_syncStartSlotState.AllowReentrantCalls = false;
      this.m_syncStartSlotState.CustomerVisible = true;
      // Off by default, so the slot number above is configured but not switched on initially.
      this.m_syncStartSlotState.DefaultValue = false;
      this.m_syncStartSlotState.DisabledErrorMessage = "";
      this.m_syncStartSlotState.DisplayName = "Sync Start Slot State";
      this.m_syncStartSlotState.FormattedValue = "Off";
      this.m_syncStartSlotState.Key = "RhoCdma1xev_Meas_Sync Start Slot State";
      this.m_syncStartSlotState.SaveRecallType = SaveRecallType.None;
      this.m_syncStartSlotState.Value = this.m_syncStartSlotState.DefaultValue;
      this.m_syncStartSlotState.WrapAround = true;
      
      // Here too ':STATe' is optional, so ':RHO:SSL' reaches the same flag.
      this.SetScpiCommand(this.m_syncStartSlotState, "[:SENSe]:RHO[:BTS]:SSLot[:STATe]", true, true);

      // Enum RhoCdma1xev_Meas_MeasType
      this.m_measType = new EnumParameter<Enum_RhoCdma1xev_Meas_MeasType>(false, null);
      this.m_measType.AllowReentrantCalls = false;
      this.m_measType.CustomerVisible = true;
      // The default is member 0 in the list added below.
      this.m_measType.DefaultValue = Enum_RhoCdma1xev_Meas_MeasType.RelativeLog;
      this.m_measType.DisabledErrorMessage = "";
      this.m_measType.DisplayName = "Meas Type";
      // Four members with indexes 0 to 3. 'RLINear' accepts the short form 'RLIN' and 'ALINear'
      // accepts 'ALIN'.
      this.m_measType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MeasType.RelativeLog, "RelativeLog", "RLOG", 0, true, true));
      this.m_measType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear, "RelativeLinear", "RLINear", 1, true, true));
      this.m_measType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog, "AbsoluteLog", "ALOG", 2, true, true));
      this.m_measType.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear, "AbsoluteLinear", "ALINear", 3, true, true));
      this.m_measType.Key = "RhoCdma1xev_Meas_Meas Type";
      this.m_measType.SaveRecallType = SaveRecallType.None;
      this.m_measType.Value = this.m_measType.DefaultValue;
      this.m_measType.WrapAround = true;
      
      // The power type is bound to the POWer:TYPE node, so ':RHO:POW:TYPE' is the shortest form.
      this.SetScpiCommand(this.m_measType, "[:SENSe]:RHO[:BTS]:POWer:TYPE", true, true);

      // Enum RhoCdma1xev_Meas_DataModScheme
      this.m_dataModScheme = new EnumParameter<Enum_RhoCdma1xev_Meas_DataModScheme>(false, null);
      this.m_dataModScheme.AllowReentrantCalls = false;
      this.m_dataModScheme.CustomerVisible = true;
      // Auto, index 0, is the default among the five members.
      this.m_dataModScheme.DefaultValue = Enum_RhoCdma1xev_Meas_DataModScheme.Auto;
      this.m_dataModScheme.DisabledErrorMessage = "";
      this.m_dataModScheme.DisplayName = "Data Mod Scheme";
      // The tokens here are all uppercase, so each one has only a single accepted spelling.
      this.m_dataModScheme.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_DataModScheme.Auto, "Auto", "AUTO", 0, true, true));
      this.m_dataModScheme.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_DataModScheme.QPSK, "QPSK", "QPSK", 1, true, true));
      this.m_dataModScheme.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_DataModScheme.OPSK, "OPSK", "OPSK", 2, true, true));
      this.m_dataModScheme.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_DataModScheme.QAM, "QAM", "QAM", 3, true, true));
      this.m_dataModScheme.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_DataModScheme.QAM64, "QAM64", "QAM64", 4, true, true));
      this.m_dataModScheme.Key = "RhoCdma1xev_Meas_Data Mod Scheme";
      this.m_dataModScheme.SaveRecallType = SaveRecallType.None;
      this.m_dataModScheme.Value = this.m_dataModScheme.DefaultValue;
      this.m_dataModScheme.WrapAround = true;
      
      // The data modulation command lives under CALCulate. It therefore gets a separate alias
      // without ':BTS', as every CALCulate path does here.
      this.SetScpiCommand(this.m_dataModScheme, ":CALCulate:RHO:BTS:CHANnel:TYPE:DATA", true, true);

      this.SetScpiCommandAlias(this.m_dataModScheme, ":CALCulate:RHO:CHANnel:TYPE:DATA", true, true);

      // Int32
      this.m_preambleLength = new IntParameter();
      this.m_preambleLength.AllowReentrantCalls = true;
      this.m_preambleLength.CustomerVisible = true;
      // The default of 0 is the range minimum. Automatic length, enabled below, is on by default
      // alongside it.
      this.m_preambleLength.DefaultValue = ((int)(0));
      this.m_preambleLength.DisabledErrorMessage = "";
      this.m_preambleLength.DisplayName = "Preamble Length";
      this.m_preambleLength.DynamicMax = null;
      this.m_preambleLength.DynamicMin = null;
      this.m_preambleLength.Enabled = true;
      this.m_preambleLength.EntryQuantizer = null;
      this.m_preambleLength.FormatString = "{0:F0}";
      this.m_preambleLength.FormattedValue = "0";
      this.m_preambleLength.FormattedValueSuffix = "chips";
      this.m_preambleLength.Key = "RhoCdma1xev_Meas_Preamble Length";
      this.m_preambleLength.MaxValue = ((int)(1024));
      this.m_preambleLength.MinValue = ((int)(0));
      this.m_preambleLength.RpgProvider = new ConstantStepProvider(1D);
      this.m_preambleLength.RpgTicksPerRevolution = 1;
      // The step keys move by 10 chips while RpgProvider moves by 1, so a step up from the default
      // 0 gives 10.
      this.m_preambleLength.StepProvider = new ConstantStepProvider(10D);
      this.m_preambleLength.StepProvider = new ConstantStepProvider(10D);
      this.m_preambleLength.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_preambleLength, "[:SENSe]:RHO[:BTS]:PREamble:LENGth", true, true);

      // Boolean
      this.m_preambleLengthState = new BooleanParameter();
      this.m_preambleLengthState.AllowReentrantCalls = false;
      this.m_preambleLengthState.CustomerVisible = true;
      // Defaults to true, so automatic preamble length starts enabled.
      this.m_preambleLengthState.DefaultValue = true;
      this.m_preambleLengthState.DisabledErrorMessage = "";
      this.m_preambleLengthState.DisplayName = "Preamble Length State";
      this.m_preambleLengthState.Key = "RhoCdma1xev_Meas_Preamble Length State";
      this.m_preambleLengthState.SaveRecallType = SaveRecallType.None;
      this.m_preambleLengthState.Value = this.m_preambleLengthState.DefaultValue;
      this.m_preambleLengthState.WrapAround = true;
      
      // The automatic flag is a child node of the length command, so ':RHO:PRE:LENG:AUTO' is its
      // short form.
      this.SetScpiCommand(this.m_preambleLengthState, "[:SENSe]:RHO[:BTS]:PREamble:LENGth:AUTO", true, true);

      // Enum RhoCdma1xev_Meas_ActiveDataChan
      this.m_activeDataChan = new EnumParameter<Enum_RhoCdma1xev_Meas_ActiveDataChan>(false, null);
      this.m_activeDataChan.AllowReentrantCalls = false;
      this.m_activeDataChan.CustomerVisible = true;
      this.m_activeDataChan.DefaultValue = Enum_RhoCdma1xev_Meas_ActiveDataChan.Auto;
      this.m_activeDataChan.DisabledErrorMessage = "";
      this.m_activeDataChan.DisplayName = "Active Data Chan";
      this.m_activeDataChan.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_ActiveDataChan.Auto, "Auto", "AUTO", 0, true, true));
      // The display label 'Predef' differs from the command token 'PREDefined'. The token accepts
      // 'PRED' as its short form.
      this.m_activeDataChan.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_ActiveDataChan.Predef, "Predef", "PREDefined", 1, true, true));
      this.m_activeDataChan.FormattedValue = "Auto";
      this.m_activeDataChan.Key = "RhoCdma1xev_Meas_Active Data Chan";
      this.m_activeDataChan.SaveRecallType = SaveRecallType.None;
      this.m_activeDataChan.Value = this.m_activeDataChan.DefaultValue;
      this.m_activeDataChan.WrapAround = true;
      
      // Active data channel selection is bound to the ACODe node.
      this.SetScpiCommand(this.m_activeDataChan, "[:SENSe]:RHO[:BTS]:ACODe", true, true);

      // Enum RhoCdma1xev_Meas_MacPosition
      this.m_MacPosition = new EnumParameter<Enum_RhoCdma1xev_Meas_MacPosition>(false, null);
      this.m_MacPosition.AllowReentrantCalls = false;
      this.m_MacPosition.CustomerVisible = true;
      this.m_MacPosition.DefaultValue = Enum_RhoCdma1xev_Meas_MacPosition.FULL;
      this.m_MacPosition.DisabledErrorMessage = "";
      this.m_MacPosition.DisplayName = "Mac Position";
      this.m_MacPosition.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MacPosition.FULL, "Full", "FULL", 0, true, true));
      // The labels 'First' and 'Second' differ from both the enum names FIR and SEC and the
      // command tokens HS1 and HS2. The command therefore takes 'HS1' and the display shows
      // 'First' for the same member.
      this.m_MacPosition.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MacPosition.FIR, "First", "HS1", 1, true, true));
      this.m_MacPosition.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_MacPosition.SEC, "Second", "HS2", 2, true, true));
      this.m_MacPosition.FormatProvider = null;
      this.m_MacPosition.Key = "RhoCdma1xev_Meas_MacPosition";
      this.m_MacPosition.SaveRecallType = SaveRecallType.None;
      this.m_MacPosition.Value = this.m_MacPosition.DefaultValue;
      this.m_MacPosition.WrapAround = true;
      
      // MACPosition accepts the short form ':RHO:MACP'.
      this.SetScpiCommand(this.m_MacPosition, "[:SENSe]:RHO[:BTS]:MACPosition", true, true);

      // Enum RhoCdma1xev_Meas_LimitsPreset
      this.m_limitsPreset = new EnumParameter<Enum_RhoCdma1xev_Meas_LimitsPreset>(false, null);
      this.m_limitsPreset.AllowReentrantCalls = false;
      this.m_limitsPreset.CustomerVisible = true;
      // The default, ActiveSevere, is index 0 among the five members added below.
      this.m_limitsPreset.DefaultValue = Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveSevere;
      this.m_limitsPreset.DisabledErrorMessage = "";
      this.m_limitsPreset.DisplayName = "Limits Preset";
      this.m_limitsPreset.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveSevere, "ActiveSevere", "ASEVere", 0, true, true));
      this.m_limitsPreset.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveNormal, "ActiveNormal", "ANORmal", 1, true, true));
      this.m_limitsPreset.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_LimitsPreset.IdleSevere, "IdleSevere", "ISEVere", 2, true, true));
      this.m_limitsPreset.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_LimitsPreset.IdleNormal, "IdleNormal", "INORmal", 3, true, true));
      // DefaultNormal is the fifth member, with index 4.
      this.m_limitsPreset.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_LimitsPreset.DefaultNormal, "DefaultNormal", "DNORmal", 4, true, true));
      this.m_limitsPreset.Key = "RhoCdma1xev_Meas_Limits Preset";
      this.m_limitsPreset.SaveRecallType = SaveRecallType.None;
      this.m_limitsPreset.Value = this.m_limitsPreset.DefaultValue;
      this.m_limitsPreset.WrapAround = true;

      // Double
      this.m_rhoPilot = new DoubleParameter();
      // An accuracy of 4 agrees with the '{0:F4}' format, which writes the default 0.97 as 0.9700.
      this.m_rhoPilot.Accuracy = new FixedAccuracy(4);
      this.m_rhoPilot.AllowReentrantCalls = false;
      this.m_rhoPilot.CustomerVisible = true;
      this.m_rhoPilot.DefaultValue = 0.97;
      this.m_rhoPilot.DisabledErrorMessage = "";
      this.m_rhoPilot.DisplayName = "Rho Pilot";
      this.m_rhoPilot.DynamicMax = null;
      this.m_rhoPilot.DynamicMin = null;
      this.m_rhoPilot.Enabled = true;
      this.m_rhoPilot.EntryQuantizer = null;
      this.m_rhoPilot.FormatString = "{0:F4}";
      this.m_rhoPilot.FormattedValue = "0.970";
      this.m_rhoPilot.Key = "RhoCdma1xev_Meas_Rho Pilot";
      this.m_rhoPilot.MaxValue = 1D;
      this.m_rhoPilot.MinValue = 0D;
      this.m_rhoPilot.NanAllowed = false;
      // Over the 0 to 1 range, RpgProvider moves by 0.001 and the step keys by 0.01. That is a
      // thousand or a hundred increments end to end.
      this.m_rhoPilot.RpgProvider = new ConstantStepProvider(0.001);
      this.m_rhoPilot.RpgTicksPerRevolution = 1;
      this.m_rhoPilot.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoPilot.SaveRecallType = SaveRecallType.None;
      
      // ':LIMit:RHO:PILot' sits under the BTS node. The alias repeats it without that node.
      this.SetScpiCommand(this.m_rhoPilot, ":CALCulate:RHO:BTS:LIMit:RHO:PILot", true, true);

      this.SetScpiCommandAlias(this.m_rhoPilot, ":CALCulate:RHO:LIMit:RHO:PILot", true, true);

      // Double
      this.m_rhoMAC = new DoubleParameter();
      this.m_rhoMAC.Accuracy = new FixedAccuracy(4);
      this.m_rhoMAC.AllowReentrantCalls = false;
      this.m_rhoMAC.CustomerVisible = true;
      // The MAC default of 0.912 is the lowest of the three rho defaults, below the pilot's 0.97
      // and the data's 0.985.
      this.m_rhoMAC.DefaultValue = 0.912;
      this.m_rhoMAC.DisabledErrorMessage = "";
      this.m_rhoMAC.DisplayName = "Rho MAC";
      this.m_rhoMAC.DynamicMax = null;
      this.m_rhoMAC.DynamicMin = null;
      this.m_rhoMAC.Enabled = true;
      this.m_rhoMAC.EntryQuantizer = null;
      this.m_rhoMAC.FormatString = "{0:F4}";
      this.m_rhoMAC.FormattedValue = "0.912";
      this.m_rhoMAC.Key = "RhoCdma1xev_Meas_Rho MAC";
      this.m_rhoMAC.MaxValue = 1D;
      this.m_rhoMAC.MinValue = 0D;
      this.m_rhoMAC.NanAllowed = false;
      this.m_rhoMAC.RpgProvider = new ConstantStepProvider(0.001);
      this.m_rhoMAC.RpgTicksPerRevolution = 1;
      this.m_rhoMAC.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoMAC.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoMAC.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_rhoMAC, ":CALCulate:RHO:BTS:LIMit:RHO:MAC", true, true);

      this.SetScpiCommandAlias(this.m_rhoMAC, ":CALCulate:RHO:LIMit:RHO:MAC", true, true);

      // Double
      this.m_rhoData = new DoubleParameter();
      this.m_rhoData.Accuracy = new FixedAccuracy(4);
      this.m_rhoData.AllowReentrantCalls = false;
      this.m_rhoData.CustomerVisible = true;
      // The data default, 0.985, is the highest of the three rho defaults.
      this.m_rhoData.DefaultValue = 0.985;
      this.m_rhoData.DisabledErrorMessage = "";
      this.m_rhoData.DisplayName = "Rho Data";
      this.m_rhoData.DynamicMax = null;
      this.m_rhoData.DynamicMin = null;
      this.m_rhoData.Enabled = true;
      this.m_rhoData.EntryQuantizer = null;
      this.m_rhoData.FormatString = "{0:F4}";
      this.m_rhoData.FormattedValue = "0.985";
      this.m_rhoData.Key = "RhoCdma1xev_Meas_Rho Data";
      this.m_rhoData.MaxValue = 1D;
      this.m_rhoData.MinValue = 0D;
      this.m_rhoData.NanAllowed = false;
      this.m_rhoData.RpgProvider = new ConstantStepProvider(0.001);
      this.m_rhoData.RpgTicksPerRevolution = 1;
      this.m_rhoData.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoData.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoData.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_rhoData, ":CALCulate:RHO:BTS:LIMit:RHO:DATA", true, true);

      this.SetScpiCommandAlias(this.m_rhoData, ":CALCulate:RHO:LIMit:RHO:DATA", true, true);

      // Double
      this.m_freqError = new DoubleParameter();
      // An accuracy of 2 matches the '{0:F2}' format, so 0.05 displays as "0.05" followed by the
      // "ppm" suffix.
      this.m_freqError.Accuracy = new FixedAccuracy(2);
      this.m_freqError.AllowReentrantCalls = false;
      this.m_freqError.CustomerVisible = true;
      this.m_freqError.DefaultValue = 0.05;
      this.m_freqError.DisabledErrorMessage = "";
      this.m_freqError.DisplayName = "Freq Error";
      this.m_freqError.DynamicMax = null;
      this.m_freqError.DynamicMin = null;
      this.m_freqError.Enabled = true;
      this.m_freqError.EntryQuantizer = null;
      this.m_freqError.FormatString = "{0:F2}";
      this.m_freqError.FormattedValue = "0.05";
      this.m_freqError.FormattedValueSuffix = "ppm";
      this.m_freqError.Key = "RhoCdma1xev_Meas_Freq Error";
      this.m_freqError.MaxValue = 1D;
      this.m_freqError.MinValue = 0D;
      this.m_freqError.NanAllowed = false;
      this.m_freqError.RpgProvider = new ConstantStepProvider(0.01);
      this.m_freqError.RpgTicksPerRevolution = 1;
      // The step keys move by 0.1 ppm and RpgProvider by 0.01, across the range 0 to 1 ppm.
      this.m_freqError.StepProvider = new ConstantStepProvider(0.1);
      this.m_freqError.StepProvider = new ConstantStepProvider(0.1);
      this.m_freqError.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_freqError, ":CALCulate:RHO:BTS:LIMit:FREQuency", true, true);

      this.SetScpiCommandAlias(this.m_freqError, ":CALCulate:RHO:LIMit:FREQuency", true, true);

      // Time
      this.m_pilotOffset = new TimeParameter();
      this.m_pilotOffset.Accuracy = new FixedAccuracy(8);
      this.m_pilotOffset.AllowReentrantCalls = false;
      this.m_pilotOffset.CustomerVisible = true;
      // 1e-5 s is 10 microseconds. The maximum of 1e-4 below is 100 microseconds, so the default
      // sits at one tenth of the range.
      this.m_pilotOffset.DefaultValue = 1.000000E-005;
      this.m_pilotOffset.DisabledErrorMessage = "";
      this.m_pilotOffset.DisplayName = "Pilot Offset";
      this.m_pilotOffset.DynamicMax = null;
      this.m_pilotOffset.DynamicMin = null;
      this.m_pilotOffset.Enabled = true;
      this.m_pilotOffset.EntryQuantizer = null;
      this.m_pilotOffset.FormatString = "{0:A4}s";
      this.m_pilotOffset.FormattedValue = "10.0E-6 s";
      this.m_pilotOffset.Key = "RhoCdma1xev_Meas_Pilot Offset";
      this.m_pilotOffset.MaxValue = 1.000000E-004;
      this.m_pilotOffset.MinValue = 0D;
      this.m_pilotOffset.NanAllowed = false;
      // RpgProvider steps by 1e-8 s (10 ns) and StepProvider by 1e-7 s (100 ns).
      this.m_pilotOffset.RpgProvider = new ConstantStepProvider(1.000000E-008);
      this.m_pilotOffset.RpgTicksPerRevolution = 1;
      this.m_pilotOffset.StepProvider = new ConstantStepProvider(1.000000E-007);
      this.m_pilotOffset.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_pilotOffset, ":CALCulate:RHO:BTS:LIMit:POFFset", true, true);

      this.SetScpiCommandAlias(this.m_pilotOffset, ":CALCulate:RHO:LIMit:POFFset", true, true);

      // Double
      this.m_maxMACInactivePwr = new DoubleParameter();
      this.m_maxMACInactivePwr.Accuracy = new FixedAccuracy(2);
      this.m_maxMACInactivePwr.AllowReentrantCalls = true;
      this.m_maxMACInactivePwr.CustomerVisible = true;
      // -27 dBc lies inside the -100 to 0 range set a few lines later.
      this.m_maxMACInactivePwr.DefaultValue = -27;
      this.m_maxMACInactivePwr.DisabledErrorMessage = "";
      this.m_maxMACInactivePwr.DisplayName = "Max MAC Inactive Pwr";
      this.m_maxMACInactivePwr.DynamicMax = null;
      this.m_maxMACInactivePwr.DynamicMin = null;
      this.m_maxMACInactivePwr.Enabled = true;
      this.m_maxMACInactivePwr.EntryQuantizer = null;
      this.m_maxMACInactivePwr.FormatString = "{0:F2}";
      this.m_maxMACInactivePwr.FormattedValue = "0.0";
      this.m_maxMACInactivePwr.FormattedValueSuffix = "dBc";
      this.m_maxMACInactivePwr.Key = "RhoCdma1xev_Meas_Max MAC Inactive Pwr";
      this.m_maxMACInactivePwr.MaxValue = 0D;
      this.m_maxMACInactivePwr.MinValue = -100;
      // Value is copied from DefaultValue here, after MaxValue and MinValue, so the range is
      // already in place when the value is set.
      this.m_maxMACInactivePwr.Value = this.m_maxMACInactivePwr.DefaultValue;
      this.m_maxMACInactivePwr.NanAllowed = false;
      this.m_maxMACInactivePwr.RpgProvider = new ConstantStepProvider(0.01);
      this.m_maxMACInactivePwr.RpgTicksPerRevolution = 1;
      this.m_maxMACInactivePwr.StepProvider = new ConstantStepProvider(0.1);
      this.m_maxMACInactivePwr.StepProvider = new ConstantStepProvider(0.1);
      this.m_maxMACInactivePwr.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_maxMACInactivePwr, ":CALCulate:RHO:BTS:LIMit:MAC:INACtive[:UPPer]", true, true);

      this.SetScpiCommandAlias(this.m_maxMACInactivePwr, ":CALCulate:RHO:LIMit:MAC:INACtive[:UPPer]", true, true);

      // Double
      this.m_maxDataActivePwr = new DoubleParameter();
      this.m_maxDataActivePwr.Accuracy = new FixedAccuracy(2);
      this.m_maxDataActivePwr.AllowReentrantCalls = true;
      this.m_maxDataActivePwr.CustomerVisible = true;
      // This default of -14.56 dBc and the lower limit's default of -15.55 dBc leave a window 0.99
      // dB wide.
      this.m_maxDataActivePwr.DefaultValue = -14.56;
      this.m_maxDataActivePwr.DisabledErrorMessage = "";
      this.m_maxDataActivePwr.DisplayName = "Max Data Inactive Pwr";
      this.m_maxDataActivePwr.DynamicMax = null;
      this.m_maxDataActivePwr.DynamicMin = null;
      this.m_maxDataActivePwr.Enabled = true;
      this.m_maxDataActivePwr.EntryQuantizer = null;
      this.m_maxDataActivePwr.FormatString = "{0:F2}";
      this.m_maxDataActivePwr.FormattedValue = "0.0";
      this.m_maxDataActivePwr.FormattedValueSuffix = "dBc";
      this.m_maxDataActivePwr.Key = "RhoCdma1xev_Meas_Max Data Inactive Pwr";
      this.m_maxDataActivePwr.MaxValue = 0D;
      this.m_maxDataActivePwr.MinValue = -100;
      this.m_maxDataActivePwr.Value = this.m_maxDataActivePwr.DefaultValue;
      this.m_maxDataActivePwr.NanAllowed = false;
      this.m_maxDataActivePwr.RpgProvider = new ConstantStepProvider(0.01);
      this.m_maxDataActivePwr.RpgTicksPerRevolution = 1;
      this.m_maxDataActivePwr.StepProvider = new ConstantStepProvider(0.1);
      this.m_maxDataActivePwr.StepProvider = new ConstantStepProvider(0.1);
      this.m_maxDataActivePwr.SaveRecallType = SaveRecallType.None;
      
      // Both ':ACTive' and ':UPPer' are optional, so ':CALC:RHO:BTS:LIM:DATA' reaches this upper
      // limit.
      this.SetScpiCommand(this.m_maxDataActivePwr, ":CALCulate:RHO:BTS:LIMit:DATA[:ACTive][:UPPer]", true, true);

      this.SetScpiCommandAlias(this.m_maxDataActivePwr, ":CALCulate:RHO:LIMit:DATA[:ACTive][:UPPer]", true, true);

      // Double
      this.m_minDataActivePwr = new DoubleParameter();
      this.m_minDataActivePwr.Accuracy = new FixedAccuracy(2);
      this.m_minDataActivePwr.AllowReentrantCalls = true;
      this.m_minDataActivePwr.CustomerVisible = true;
      this.m_minDataActivePwr.DefaultValue = -15.55;
      this.m_minDataActivePwr.DisabledErrorMessage = "";
      this.m_minDataActivePwr.DisplayName = "Min Data  Active Pwr";
      this.m_minDataActivePwr.DynamicMax = null;
      this.m_minDataActivePwr.DynamicMin = null;
      this.m_minDataActivePwr.Enabled = true;
      this.m_minDataActivePwr.EntryQuantizer = null;
      this.m_minDataActivePwr.FormatString = "{0:F2}";
      this.m_minDataActivePwr.FormattedValue = "0.0";
      this.m_minDataActivePwr.FormattedValueSuffix = "dBc";
      this.m_minDataActivePwr.Key = "RhoCdma1xev_Meas_Min Data  Active Pwr";
      this.m_minDataActivePwr.MaxValue = 0D;
      this.m_minDataActivePwr.MinValue = -100;
      this.m_minDataActivePwr.Value = this.m_minDataActivePwr.DefaultValue;
      this.m_minDataActivePwr.NanAllowed = false;
      this.m_minDataActivePwr.RpgProvider = new ConstantStepProvider(0.01);
      this.m_minDataActivePwr.RpgTicksPerRevolution = 1;
      this.m_minDataActivePwr.StepProvider = new ConstantStepProvider(0.1);
      this.m_minDataActivePwr.StepProvider = new ConstantStepProvider(0.1);
      this.m_minDataActivePwr.SaveRecallType = SaveRecallType.None;
      
      // Only ':ACTive' is optional here. ':LOWer' must be sent, which is what separates this path
      // from the upper limit's path.
      this.SetScpiCommand(this.m_minDataActivePwr, ":CALCulate:RHO:BTS:LIMit:DATA[:ACTive]:LOWer", true, true);

      this.SetScpiCommandAlias(this.m_minDataActivePwr, ":CALCulate:RHO:LIMit:DATA[:ACTive]:LOWer", true, true);

      // Double
      this.m_rhoOverall = new DoubleParameter();
      this.m_rhoOverall.Accuracy = new FixedAccuracy(4);
      this.m_rhoOverall.AllowReentrantCalls = false;
      this.m_rhoOverall.CustomerVisible = true;
      // The default of 0.5 is the midpoint of the 0 to 1 range.
      this.m_rhoOverall.DefaultValue = 0.5;
      this.m_rhoOverall.DisabledErrorMessage = "";
      this.m_rhoOverall.DisplayName = "Rho Overall";
      this.m_rhoOverall.DynamicMax = null;
      this.m_rhoOverall.DynamicMin = null;
      this.m_rhoOverall.Enabled = true;
      this.m_rhoOverall.EntryQuantizer = null;
      this.m_rhoOverall.FormatString = "{0:F4}";
      this.m_rhoOverall.FormattedValue = "0.5";
      this.m_rhoOverall.Key = "RhoCdma1xev_Meas_Rho Overall";
      this.m_rhoOverall.MaxValue = 1D;
      this.m_rhoOverall.MinValue = 0D;
      this.m_rhoOverall.NanAllowed = false;
      this.m_rhoOverall.RpgProvider = new ConstantStepProvider(0.001);
      this.m_rhoOverall.RpgTicksPerRevolution = 1;
      this.m_rhoOverall.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoOverall.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoOverall.SaveRecallType = SaveRecallType.None;
      
      // This path sets the overall rho limit value. Whether the overall result is on is set
      // separately through ALL[:STATe], which defaults to Off.
      this.SetScpiCommand(this.m_rhoOverall, ":CALCulate:RHO:BTS:LIMit:RHO:ALL", true, true);

      this.SetScpiCommandAlias(this.m_rhoOverall, ":CALCulate:RHO:LIMit:RHO:ALL", true, true);

      // Double
      this.m_rhoPreamble = new DoubleParameter();
      this.m_rhoPreamble.Accuracy = new FixedAccuracy(4);
      this.m_rhoPreamble.AllowReentrantCalls = false;
      this.m_rhoPreamble.CustomerVisible = true;
      this.m_rhoPreamble.DefaultValue = 0.5;
      this.m_rhoPreamble.DisabledErrorMessage = "";
      this.m_rhoPreamble.DisplayName = "Rho Preamble";
      this.m_rhoPreamble.DynamicMax = null;
      this.m_rhoPreamble.DynamicMin = null;
      this.m_rhoPreamble.Enabled = true;
      this.m_rhoPreamble.EntryQuantizer = null;
      this.m_rhoPreamble.FormatString = "{0:F4}";
      this.m_rhoPreamble.FormattedValue = "0.500";
      this.m_rhoPreamble.Key = "RhoCdma1xev_Meas_Rho Preamble";
      this.m_rhoPreamble.MaxValue = 1D;
      this.m_rhoPreamble.MinValue = 0D;
      this.m_rhoPreamble.NanAllowed = false;
      this.m_rhoPreamble.RpgProvider = new ConstantStepProvider(0.001);
      this.m_rhoPreamble.RpgTicksPerRevolution = 1;
      this.m_rhoPreamble.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoPreamble.StepProvider = new ConstantStepProvider(0.01);
      this.m_rhoPreamble.SaveRecallType = SaveRecallType.None;
      
      // The preamble rho limit gets the same primary path and alias pair as the other rho limits.
      this.SetScpiCommand(this.m_rhoPreamble, ":CALCulate:RHO:BTS:LIMit:RHO:PREamble", true, true);

      this.SetScpiCommandAlias(this.m_rhoPreamble, ":CALCulate:RHO:LIMit:RHO:PREamble", true, true);

      // Double
      this.m_rMSEVM = new DoubleParameter();
      this.m_rMSEVM.Accuracy = new FixedAccuracy(1);
      this.m_rMSEVM.AllowReentrantCalls = false;
      this.m_rMSEVM.CustomerVisible = true;
      // The default of 50 percent sits at the midpoint of the 0 to 100 range.
      this.m_rMSEVM.DefaultValue = 50;
      this.m_rMSEVM.DisabledErrorMessage = "";
      this.m_rMSEVM.DisplayName = "RMS EVM";
      this.m_rMSEVM.DynamicMax = null;
      this.m_rMSEVM.DynamicMin = null;
      this.m_rMSEVM.Enabled = true;
      this.m_rMSEVM.EntryQuantizer = null;
      this.m_rMSEVM.FormatString = "{0:F1}";
      this.m_rMSEVM.FormattedValue = "50.0";
      this.m_rMSEVM.FormattedValueSuffix = "%";
      this.m_rMSEVM.Key = "RhoCdma1xev_Meas_RMS EVM";
      this.m_rMSEVM.MaxValue = 100D;
      this.m_rMSEVM.MinValue = 0D;
      this.m_rMSEVM.NanAllowed = false;
      this.m_rMSEVM.RpgProvider = new ConstantStepProvider(0.1);
      this.m_rMSEVM.RpgTicksPerRevolution = 1;
      this.m_rMSEVM.StepProvider = new ConstantStepProvider(1);
      this.m_rMSEVM.StepProvider = new ConstantStepProvider(1);
      this.m_rMSEVM.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_rMSEVM, ":CALCulate:RHO:BTS:LIMit:RMS", true, true);

      this.SetScpiCommandAlias(this.m_rMSEVM, ":CALCulate:RHO:LIMit:RMS", true, true);

      // Double
      this.m_peakEVM = new DoubleParameter();
      this.m_peakEVM.Accuracy = new FixedAccuracy(1);
      this.m_peakEVM.AllowReentrantCalls = false;
      this.m_peakEVM.CustomerVisible = true;
      // Peak EVM allows up to 500 percent, five times the RMS maximum, and defaults to 200.
      this.m_peakEVM.DefaultValue = 200;
      this.m_peakEVM.DisabledErrorMessage = "";
      this.m_peakEVM.DisplayName = "Peak EVM";
      this.m_peakEVM.DynamicMax = null;
      this.m_peakEVM.DynamicMin = null;
      this.m_peakEVM.Enabled = true;
      this.m_peakEVM.EntryQuantizer = null;
      this.m_peakEVM.FormatString = "{0:F1}";
      this.m_peakEVM.FormattedValue = "200.0";
      this.m_peakEVM.FormattedValueSuffix = "%";
      this.m_peakEVM.Key = "RhoCdma1xev_Meas_Peak EVM";
      this.m_peakEVM.MaxValue = 500D;
      this.m_peakEVM.MinValue = 0D;
      this.m_peakEVM.NanAllowed = false;
      this.m_peakEVM.RpgProvider = new ConstantStepProvider(0.1);
      this.m_peakEVM.RpgTicksPerRevolution = 1;
      this.m_peakEVM.StepProvider = new ConstantStepProvider(1);
      this.m_peakEVM.StepProvider = new ConstantStepProvider(1);
      this.m_peakEVM.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_peakEVM, ":CALCulate:RHO:BTS:LIMit:PEAK", true, true);

      this.SetScpiCommandAlias(this.m_peakEVM, ":CALCulate:RHO:LIMit:PEAK", true, true);

      // Time
      this.m_timing = new TimeParameter();
      this.m_timing.Accuracy = new FixedAccuracy(9);
      this.m_timing.AllowReentrantCalls = false;
      this.m_timing.CustomerVisible = true;
      // 5e-8 s is 50 ns, and the maximum below is 500 ns. With 1e-10 s (0.1 ns) steps, going from
      // 0 to the maximum takes 5000 steps.
      this.m_timing.DefaultValue = 5.000000E-008;
      this.m_timing.DisabledErrorMessage = "";
      this.m_timing.DisplayName = "Timing";
      this.m_timing.DynamicMax = null;
      this.m_timing.DynamicMin = null;
      this.m_timing.Enabled = true;
      this.m_timing.EntryQuantizer = null;
      this.m_timing.FormatString = "{0:A3}s";
      this.m_timing.FormattedValue = "50.0E-9 s";
      this.m_timing.Key = "RhoCdma1xev_Meas_Timing";
      this.m_timing.MaxValue = 5.000000E-007;
      this.m_timing.MinValue = 0D;
      this.m_timing.NanAllowed = false;
      this.m_timing.RpgProvider = new ConstantStepProvider(1.000000E-010);
      this.m_timing.RpgTicksPerRevolution = 1;
      this.m_timing.StepProvider = new ConstantStepProvider(1.000000E-010);
      this.m_timing.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_timing, ":CALCulate:RHO:BTS:LIMit:TIMing", true, true);

      this.SetScpiCommandAlias(this.m_timing, ":CALCulate:RHO:LIMit:TIMing", true, true);

      // Double
      this.m_phase = new DoubleParameter();
      // An accuracy of 3 matches the '{0:F3}' format, so the default writes as 0.050 before the
      // "rad" suffix.
      this.m_phase.Accuracy = new FixedAccuracy(3);
      this.m_phase.AllowReentrantCalls = false;
      this.m_phase.CustomerVisible = true;
      this.m_phase.DefaultValue = 0.05;
      this.m_phase.DisabledErrorMessage = "";
      this.m_phase.DisplayName = "Phase";
      this.m_phase.DynamicMax = null;
      this.m_phase.DynamicMin = null;
      this.m_phase.Enabled = true;
      this.m_phase.EntryQuantizer = null;
      this.m_phase.FormatString = "{0:F3}";
      this.m_phase.FormattedValue = "0.05";
      this.m_phase.FormattedValueSuffix = "rad";
      this.m_phase.Key = "RhoCdma1xev_Meas_Phase";
      this.m_phase.MaxValue = 3D;
      this.m_phase.MinValue = 0D;
      this.m_phase.NanAllowed = false;
      this.m_phase.RpgProvider = new ConstantStepProvider(0.01);
      this.m_phase.RpgTicksPerRevolution = 1;
      this.m_phase.StepProvider = new ConstantStepProvider(0.1);
      this.m_phase.StepProvider = new ConstantStepProvider(0.1);
      this.m_phase.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_phase, ":CALCulate:RHO:BTS:LIMit:PHASe", true, true);

      this.SetScpiCommandAlias(this.m_phase, ":CALCulate:RHO:LIMit:PHASe", true, true);

      // Enum RhoCdma1xev_Meas_Spectrum
      this.m_spectrum = new EnumParameter<Enum_RhoCdma1xev_Meas_Spectrum>(false, null);
      this.m_spectrum.AllowReentrantCalls = false;
      this.m_spectrum.CustomerVisible = true;
      this.m_spectrum.DefaultValue = Enum_RhoCdma1xev_Meas_Spectrum.Normal;
      this.m_spectrum.DisabledErrorMessage = "";
      this.m_spectrum.DisplayName = "Spectrum";
      // Two members: Normal (NORM) with index 0 and Invert (INV) with index 1.
      this.m_spectrum.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_Spectrum.Normal, "Normal", "NORMal", 0, true, true));
      this.m_spectrum.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_Spectrum.Invert, "Invert", "INVert", 1, true, true));
      this.m_spectrum.FormattedValue = "Normal";
      this.m_spectrum.Key = "RhoCdma1xev_Meas_Spectrum";
      this.m_spectrum.SaveRecallType = SaveRecallType.None;
      this.m_spectrum.Value = this.m_spectrum.DefaultValue;
      this.m_spectrum.WrapAround = true;
      
      this.SetScpiCommand(this.m_spectrum, "[:SENSe]:RHO[:BTS]:SPECtrum", true, true);

      // Boolean
      this.m_eVMResultIQOffset = new BooleanParameter();
      this.m_eVMResultIQOffset.AllowReentrantCalls = false;
      this.m_eVMResultIQOffset.CustomerVisible = true;
      // I/Q offset starts included in the EVM result.
      this.m_eVMResultIQOffset.DefaultValue = true;
      this.m_eVMResultIQOffset.DisabledErrorMessage = "";
      this.m_eVMResultIQOffset.DisplayName = "EVM Result I/Q Offset";
      this.m_eVMResultIQOffset.FormattedValue = "On";
      this.m_eVMResultIQOffset.Key = "RhoCdma1xev_Meas_EVM Result I/Q Offset";
      this.m_eVMResultIQOffset.SaveRecallType = SaveRecallType.None;
      this.m_eVMResultIQOffset.Value = this.m_eVMResultIQOffset.DefaultValue;
      this.m_eVMResultIQOffset.WrapAround = true;
      
      // The I/Q offset flag is bound to the IQOFfset:INCLude node, whose short form is
      // ':CALC:RHO:BTS:IQOF:INCL'.
      this.SetScpiCommand(this.m_eVMResultIQOffset, ":CALCulate:RHO:BTS:IQOFfset:INCLude", true, true);

      this.SetScpiCommandAlias(this.m_eVMResultIQOffset, ":CALCulate:RHO:IQOFfset:INCLude", true, true);

      // Boolean
      this.m_resultPreamble = new BooleanParameter();
      this.m_resultPreamble.AllowReentrantCalls = false;
      this.m_resultPreamble.CustomerVisible = true;
      // On by default. It is bound to PREamble:STATe, separate from the PREamble:LENGth commands
      // above.
      this.m_resultPreamble.DefaultValue = true;
      this.m_resultPreamble.DisabledErrorMessage = "";
      this.m_resultPreamble.DisplayName = "Result Preamble";
      this.m_resultPreamble.FormattedValue = "ON";
      this.m_resultPreamble.Key = "RhoCdma1xev_Meas_Result Preamble";
      this.m_resultPreamble.SaveRecallType = SaveRecallType.None;
      this.m_resultPreamble.Value = this.m_resultPreamble.DefaultValue;
      this.m_resultPreamble.WrapAround = true;
      
      this.SetScpiCommand(this.m_resultPreamble, "[:SENSe]:RHO[:BTS]:PREamble:STATe", true, true);

      // Double
      this.m_filterAlpha = new DoubleParameter();
      this.m_filterAlpha.Accuracy = new FixedAccuracy(2);
      this.m_filterAlpha.AllowReentrantCalls = false;
      this.m_filterAlpha.CustomerVisible = true;
      // With the 0.05 step set below, the reachable values are 0.05, 0.10, 0.15 and 0.20, and the
      // default of 0.15 is one of them.
      this.m_filterAlpha.DefaultValue = 0.15;
      this.m_filterAlpha.DisabledErrorMessage = "";
      this.m_filterAlpha.DisplayName = "Filter Alpha";
      this.m_filterAlpha.DynamicMax = null;
      this.m_filterAlpha.DynamicMin = null;
      this.m_filterAlpha.Enabled = true;
      this.m_filterAlpha.EntryQuantizer = null;
      this.m_filterAlpha.FormatString = "{0:F2}";
      this.m_filterAlpha.FormattedValue = "0.15";
      this.m_filterAlpha.Key = "RhoCdma1xev_Meas_Filter Alpha";
      this.m_filterAlpha.MaxValue = 0.2;
      this.m_filterAlpha.MinValue = 0.05;
      this.m_filterAlpha.NanAllowed = false;
      this.m_filterAlpha.RpgProvider = new ConstantStepProvider(0.05);
      this.m_filterAlpha.RpgTicksPerRevolution = 1;
      this.m_filterAlpha.StepProvider = new ConstantStepProvider(0D);
      // The step provider is first set to 0 and then overwritten. The step that remains is 0.05,
      // which matches the RpgProvider step.
      this.m_filterAlpha.StepProvider = new ConstantStepProvider(0.05);
      this.m_filterAlpha.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_filterAlpha, "[:SENSe]:RHO[:BTS]:ALPHa", true, true);

      // Frequency
      this.m_chipRate = new FrequencyParameter();
      this.m_chipRate.Accuracy = new FixedAccuracy(1);
      this.m_chipRate.AllowReentrantCalls = false;
      this.m_chipRate.CustomerVisible = true;
      // The range runs 10 percent either side of this default. 1228800 × 0.9 = 1105920 and 1228800
      // × 1.1 = 1351680, which are the MinValue and MaxValue below.
      this.m_chipRate.DefaultValue = 1228800;
      this.m_chipRate.DisabledErrorMessage = "";
      this.m_chipRate.DisplayName = "Chip Rate";
      this.m_chipRate.DynamicMax = null;
      this.m_chipRate.DynamicMin = null;
      this.m_chipRate.Enabled = true;
      this.m_chipRate.EntryQuantizer = null;
      this.m_chipRate.FormatString = "{0:A5}Hz";
      this.m_chipRate.FormattedValue = "1.2288E6 Hz";
      this.m_chipRate.Key = "RhoCdma1xev_Meas_Chip Rate";
      this.m_chipRate.MaxValue = 1351680;
      this.m_chipRate.MinValue = 1105920;
      this.m_chipRate.NanAllowed = false;
      this.m_chipRate.RpgProvider = new ConstantStepProvider(1000);
      this.m_chipRate.RpgTicksPerRevolution = 1;
      // The step keys move by 10000 Hz and RpgProvider by 1000 Hz. A single 10000 Hz step from the
      // default gives 1238800.
      this.m_chipRate.StepProvider = new ConstantStepProvider(10000);
      this.m_chipRate.StepProvider = new ConstantStepProvider(10000);
      this.m_chipRate.SaveRecallType = SaveRecallType.None;
      
      this.SetScpiCommand(this.m_chipRate, "[:SENSe]:RHO[:BTS]:CRATe", true, true);

      // Default
      this.m_RhoOverallState = new OnOffParameter();
      this.m_RhoOverallState.AllowReentrantCalls = false;
      this.m_RhoOverallState.CustomerVisible = true;
      // OnOffParameter uses OnOffValue rather than bool, so the default is OnOffValue.Off.
      this.m_RhoOverallState.DefaultValue = OnOffValue.Off;
      this.m_RhoOverallState.DisabledErrorMessage = "";
      this.m_RhoOverallState.DisplayName = "Rho Overall State";
      this.m_RhoOverallState.FormattedValue = "Off";
      this.m_RhoOverallState.Key = "RhoCdma1xev_Meas_Rho Overall State";
      this.m_RhoOverallState.SaveRecallType = SaveRecallType.None;
      this.m_RhoOverallState.Value = this.m_RhoOverallState.DefaultValue;
      this.m_RhoOverallState.WrapAround = true;
      
      this.SetScpiCommand(this.m_RhoOverallState, "[:SENSe]:RHO[:BTS]:ALL[:STATe]", true, true);

      // Boolean
      this.m_iFGainAutoMan = new BooleanParameter();
      this.m_iFGainAutoMan.AllowReentrantCalls = false;
      this.m_iFGainAutoMan.CustomerVisible = true;
      this.m_iFGainAutoMan.DefaultValue = false;
      this.m_iFGainAutoMan.DisabledErrorMessage = "";
      this.m_iFGainAutoMan.DisplayName = "IF GainAutoMan";
      this.m_iFGainAutoMan.FormattedValue = "On";
      // This key, and 'IFGain' below, lack the 'RhoCdma1xev_Meas_' prefix that the other keys in
      // this method use. A lookup by the prefixed form would not match them.
      this.m_iFGainAutoMan.Key = "IFGainAuto";
      this.m_iFGainAutoMan.SaveRecallType = SaveRecallType.None;
      this.m_iFGainAutoMan.Value = this.m_iFGainAutoMan.DefaultValue;
      this.m_iFGainAutoMan.WrapAround = true;
      
      // Send SCPI if installed
      if (BriroDor.Utils.IoUtils.IFGainIsAvailable)
      {
        // The command is only bound when IoUtils.IFGainIsAvailable is true. Otherwise the
        // parameter is still created and configured but gets no command path.
        this.SetScpiCommand(this.m_iFGainAutoMan, "[:SENSe]:RHO[:BTS]:IF:GAIN:AUTO[:STATe]", true, true);
      }

      // Boolean
      this.m_iFGainState = new BooleanParameter();
      this.m_iFGainState.AllowReentrantCalls = false;
      this.m_iFGainState.CustomerVisible = true;
      this.m_iFGainState.DefaultValue = false;
      this.m_iFGainState.DisabledErrorMessage = "";
      this.m_iFGainState.DisplayName = "IF GainState";
      this.m_iFGainState.Key = "IFGain";
      this.m_iFGainState.SaveRecallType = SaveRecallType.None;
      this.m_iFGainState.Value = this.m_iFGainState.DefaultValue;
      this.m_iFGainState.WrapAround = true;
      
      // Send SCPI if installed
      if (BriroDor.Utils.IoUtils.IFGainIsAvailable)
      {
        // The availability flag is read again here. The state command is registered under the same
        // condition as the automatic command.
        this.SetScpiCommand(this.m_iFGainState, "[:SENSe]:RHO[:BTS]:IF:GAIN[:STATe]", true, true);
      }

      // Default
      this.m_multiChannelEstimator = new OnOffParameter();
      this.m_multiChannelEstimator.AllowReentrantCalls = false;
      this.m_multiChannelEstimator.CustomerVisible = true;
      // The estimator starts Off, using OnOffValue like the overall-state switch.
      this.m_multiChannelEstimator.DefaultValue = OnOffValue.Off;
      this.m_multiChannelEstimator.DisabledErrorMessage = "";
      this.m_multiChannelEstimator.DisplayName = "Multi Channel Estimator";
      this.m_multiChannelEstimator.FormattedValue = "Off";
      this.m_multiChannelEstimator.Key = "RhoCdma1xev_Meas_Multi Channel Estimator";
      this.m_multiChannelEstimator.SaveRecallType = SaveRecallType.None;
      this.m_multiChannelEstimator.Value = this.m_multiChannelEstimator.DefaultValue;
      this.m_multiChannelEstimator.WrapAround = true;
      
      // MCEStimator is also the parent node of the timing selection path registered below.
      this.SetScpiCommand(this.m_multiChannelEstimator, "[:SENSe]:RHO[:BTS]:MCEStimator", true, true);

      // Enum RhoCdma1xev_Meas_TimingEstination
      this.m_timingEstination = new EnumParameter<Enum_RhoCdma1xev_Meas_TimingEstination>(false, null);
      this.m_timingEstination.AllowReentrantCalls = false;
      this.m_timingEstination.CustomerVisible = true;
      // The default is Global, index 0.
      this.m_timingEstination.DefaultValue = Enum_RhoCdma1xev_Meas_TimingEstination.Global;
      this.m_timingEstination.DisabledErrorMessage = "";
      this.m_timingEstination.DisplayName = "Timing Estination";
      this.m_timingEstination.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_TimingEstination.Global, "Global", "GLOBal", 0, true, true));
      this.m_timingEstination.Members.Add(new EnumMemberInfo(Enum_RhoCdma1xev_Meas_TimingEstination.Channel, "Channel", "CHANnel", 1, true, true));
      this.m_timingEstination.FormattedValue = "Channel";
      this.m_timingEstination.Key = "RhoCdma1xev_Meas_Timing Estination";
      this.m_timingEstination.SaveRecallType = SaveRecallType.None;
      this.m_timingEstination.Value = this.m_timingEstination.DefaultValue;
      this.m_timingEstination.WrapAround = true;
      
      // Bound under the estimator's node, so the short form is ':RHO:MCES:TIM'.
      this.SetScpiCommand(this.m_timingEstination, "[:SENSe]:RHO[:BTS]:MCEStimator:TIMing", true, true);

      // RelativeAmplitude
      this.m_activeSetCh = new RelativeAmplitudeParameter();
      this.m_activeSetCh.Accuracy = new FixedAccuracy(2);
      this.m_activeSetCh.AllowReentrantCalls = false;
      this.m_activeSetCh.CustomerVisible = true;
      // The default of 0 dB is the range maximum, and thresholds can go down to -100 dB.
      this.m_activeSetCh.DefaultValue = 0;
      this.m_activeSetCh.DisabledErrorMessage = "";
      this.m_activeSetCh.DisplayName = "Active Set Ch";
      this.m_activeSetCh.DynamicMax = null;
      this.m_activeSetCh.DynamicMin = null;
      this.m_activeSetCh.Enabled = true;
      this.m_activeSetCh.EntryQuantizer = null;
      // The format appends "dB" directly, so 0 formats as "0.00dB".
      this.m_activeSetCh.FormatString = "{0:F2}dB";
      this.m_activeSetCh.FormattedValue = "0.0 dB";
      this.m_activeSetCh.Key = "RhoCdma1xev_Meas_Active Set Ch";
      this.m_activeSetCh.MaxValue = 0D;
      this.m_activeSetCh.MinValue = -100;
      this.m_activeSetCh.NanAllowed = false;
      this.m_activeSetCh.RpgProvider = new ConstantStepProvider(0.1);
      this.m_activeSetCh.RpgTicksPerRevolution = 1;
      this.m_activeSetCh.StepProvider = new ConstantStepProvider(1);
      this.m_activeSetCh.StepProvider = new ConstantStepProvider(1);
      this.m_activeSetCh.SaveRecallType = SaveRecallType.None;
      
      // The active set threshold value is bound here. Its automatic mode is the ':AUTO' child path
      // registered in the next block.
      this.SetScpiCommand(this.m_activeSetCh, ":CALCulate:RHO:BTS:ASET:THReshold", true, true);

      this.SetScpiCommandAlias(this.m_activeSetCh, ":CALCulate:RHO:ASET:THReshold", true, true);

      // Boolean
      this.m_activeSetChState = new BooleanParameter();
      this.m_activeSetChState.AllowReentrantCalls = false;
      this.m_activeSetChState.CustomerVisible = true;
      // Automatic threshold starts on.
      this.m_activeSetChState.DefaultValue = true;
      this.m_activeSetChState.DisabledErrorMessage = "";
      this.m_activeSetChState.DisplayName = "Active Set Ch State";
      this.m_activeSetChState.Key = "RhoCdma1xev_Meas_Active Set Ch State";
      this.m_activeSetChState.SaveRecallType = SaveRecallType.None;
      this.m_activeSetChState.Value = this.m_activeSetChState.DefaultValue;
      this.m_activeSetChState.WrapAround = true;
      
      this.SetScpiCommand(this.m_activeSetChState, ":CALCulate:RHO:BTS:ASET:THReshold:AUTO", true, true);

      this.SetScpiCommandAlias(this.m_activeSetChState, ":CALCulate:RHO:ASET:THReshold:AUTO", true, true);

      // RelativeAmplitude
      this.m_idlSlotTh = new RelativeAmplitudeParameter();
      this.m_idlSlotTh.Accuracy = new FixedAccuracy(2);
      this.m_idlSlotTh.AllowReentrantCalls = false;
      this.m_idlSlotTh.CustomerVisible = true;
      // -7 dB lies within the -100 to 0 range set below, like the active set threshold.
      this.m_idlSlotTh.DefaultValue = -7;
      this.m_idlSlotTh.DisabledErrorMessage = "";
      this.m_idlSlotTh.DisplayName = "Idl Slot Th";
      this.m_idlSlotTh.DynamicMax = null;
      this.m_idlSlotTh.DynamicMin = null;
      this.m_idlSlotTh.Enabled = true;
      this.m_idlSlotTh.EntryQuantizer = null;
      this.m_idlSlotTh.FormatString = "{0:F2}dB";
      this.m_idlSlotTh.FormattedValue = "0.0 dB";
      this.m_idlSlotTh.Key = "RhoCdma1xev_Meas_Idl Slot Th";
      this.m_idlSlotTh.MaxValue = 0D;
      this.m_idlSlotTh.MinValue = -100;
      this.m_idlSlotTh.NanAllowed = false;
      this.m_idlSlotTh.RpgProvider = new ConstantStepProvider(0.1);
      this.m_idlSlotTh.RpgTicksPerRevolution = 1;
      this.m_idlSlotTh.StepProvider = new ConstantStepProvider(1);
      this.m_idlSlotTh.StepProvider = new ConstantStepProvider(1);
      this.m_idlSlotTh.SaveRecallType = SaveRecallType.None;
      
      // The last parameter is bound to ISLot:THReshold under the SENSe tree, so it needs no alias.
      this.SetScpiCommand(this.m_idlSlotTh, "[:SENSe]:RHO[:BTS]:ISLot:THReshold", true, true);
    }
  }
}
