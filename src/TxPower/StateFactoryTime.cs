/*
 * Builds the time-domain state parameters for the transmit-power measurement and sets their keys,
 * ranges, display formats, defaults and save/recall behaviour. Burst width, burst start and stop,
 * sample interval and rate, sweep and capture times, start and stop times, delta time, IF
 * dithering and image protection are all set up in the constructor. The measurement mode decides
 * the sweep-time minimum and default, and whether a slot-count sweep parameter is created. The
 * constructor ends by calling SetupScpiCommand, which binds the burst and sweep parameters to SCPI
 * nodes under the measurement's node. That call needs every parameter it registers to exist
 * already.
 */
#region Using directives

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using ADS = Keysight.SA.Data;
using TXP = BriroDor.Measurements.TxPower;
using BriroDor.Utils;
using System.Collections;

#endregion

namespace BriroDor.Measurements.TxPower {
  [System.ComponentModel.DesignerCategory("")]
  
  public class StateFactoryTime : StateFactoryBase {

    //
    // Data members
    //

    private ADS.ITimeParameter						m_BurstWidthUI;
    /// <summary>
    /// Measured burst edges, limited to plus or minus twice the burst width maximum.
    /// </summary>
    private ADS.ITimeParameter						m_MeasuredBurstStartTime;
    private ADS.ITimeParameter						m_MeasuredBurstStopTime;
		private ADS.IBooleanParameter         m_BurstWidthAuto;
    private ADS.ITimeParameter						m_SweepTime;
    /// <summary>
    /// Created only for GMSK and EDGE modes; it stays null in every other mode.
    /// </summary>
    private ADS.IIntParameter                         m_SweepTimeInSlot;
    private ADS.ITimeParameter						m_UsedCaptureTime;
    private ADS.ITimeParameter						m_UsedHalfCaptureTime;
    private ADS.ITimeParameter						m_StartTime;
    private ADS.ITimeParameter						m_StopTime;
    private ADS.ITimeParameter						m_DeltaTime;
    private ADS.ITimeParameter						m_SampleInterval;
	private ADS.IDoubleParameter					m_SampleRate;

    private ADS.IBooleanParameter                   m_ifDitheringState;
    private ADS.IBooleanParameter                   m_imageProtectionState;

    /// <summary>
    /// Platform lookup table read from the data dictionary under "PlatformDatabase".
    /// </summary>
    private Hashtable                               m_Platform;

    //
    // Constructor
    //
    public StateFactoryTime(IDataDictionary data, TxPowerMeas theMeas)
      : base("StateFactoryTimeFreq") {

      // The casts need "FreqMin" and "FreqMax" to hold boxed doubles; any other content makes the
      // unboxing throw.
      m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
      double startFreq = (double)m_Platform["FreqMin"];
      double stopFreq = (double)m_Platform["FreqMax"];
      //
      // Initialize m_BurstWidth
      //
      m_BurstWidthUI = new TimeParameter();
      m_BurstWidthUI.Accuracy = AccuracyFactory.Fixed(10);
      m_BurstWidthUI.Precision = new Precision(13, 10);
      m_BurstWidthUI.Key = "TXP_BurstWidth";
      m_BurstWidthUI.FormatString = "{0:A4}"+ "s";
      m_BurstWidthUI.DisplayName  = "@";
      m_BurstWidthUI.FormattedValue = "0.0 s";
      m_BurstWidthUI.StepProvider = new SixPPDStepProvider();
      m_BurstWidthUI.RpgProvider = new TxpTimeFreqRpgProvider(); ;
      m_BurstWidthUI.MaxValue = 50.0;                    // 1 sec-ish is very long in TxP land
      m_BurstWidthUI.MinValue = 0.1E-6;                  // let the user specify an almost infinitely small
                                                         // bursting width
      m_BurstWidthUI.DefaultValue = 0.0002556;
      // Value starts at the default, so a fresh state shows a 255.6 µs burst width.
      m_BurstWidthUI.Value = m_BurstWidthUI.DefaultValue;

      m_BurstWidthUI.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_BurstStartTime
      //
      m_MeasuredBurstStartTime = new TimeParameter();
      m_MeasuredBurstStartTime.Key = "TXP_BurstStartTime";
      m_MeasuredBurstStartTime.FormatString = "{0:A5}" + "s";
      m_MeasuredBurstStartTime.DisplayName = "@";
      m_MeasuredBurstStartTime.FormattedValue = "0.0 s";
      // Maximum is 50.0 * 2.0 = 100 s, and the minimum mirrors it to -100 s.
      m_MeasuredBurstStartTime.MaxValue = m_BurstWidthUI.MaxValue * 2.0;  // don't let the user move 
                                                                          // start time cursor too far away
      m_MeasuredBurstStartTime.MinValue = -m_MeasuredBurstStartTime.MaxValue;  // don't let the user move 
                                                                               // start time cursor too far away
      m_MeasuredBurstStartTime.DefaultValue = 0.0; 
      m_MeasuredBurstStartTime.Value = m_MeasuredBurstStartTime.DefaultValue;

      m_MeasuredBurstStartTime.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_BurstStopTime
      //
      m_MeasuredBurstStopTime = new TimeParameter();
      m_MeasuredBurstStopTime.Key = "TXP_BurstStopTime";
      m_MeasuredBurstStopTime.FormatString = "{0:A5}" + "s";
      m_MeasuredBurstStopTime.DisplayName = "@";
      m_MeasuredBurstStopTime.FormattedValue = "0.0 s";
      m_MeasuredBurstStopTime.MaxValue = m_BurstWidthUI.MaxValue * 2.0;  // don't let the user move 
                                                                          // start time cursor too far away
      m_MeasuredBurstStopTime.MinValue = -m_MeasuredBurstStartTime.MaxValue;
      // Default stop = 0.0 + 0.0002556 = 0.0002556 s, one default burst width after the default
      // start.
      m_MeasuredBurstStopTime.DefaultValue = m_MeasuredBurstStartTime.DefaultValue + m_BurstWidthUI.DefaultValue;
      m_MeasuredBurstStopTime.Value = m_MeasuredBurstStopTime.DefaultValue;

      m_MeasuredBurstStopTime.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_BurstWidthAuto
      //
      m_BurstWidthAuto = new BooleanParameter();
      m_BurstWidthAuto.Key = "TXP_BurstWidthAuto";
      m_BurstWidthAuto.FormattedValue = "On";
      m_BurstWidthAuto.DefaultValue = true;
			m_BurstWidthAuto.Value = m_BurstWidthAuto.DefaultValue;

      m_BurstWidthAuto.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_SampleInterval
      //
      m_SampleInterval = new TimeParameter();
      m_SampleInterval.Key = "TXP_SampleInterval";
      m_SampleInterval.FormatString = "{0:A5}" + "s";
      m_SampleInterval.DisplayName = "@";
      m_SampleInterval.FormattedValue = "0.0 s";
      // Sample interval and sample rate both default to 0.0, which is their lower bound.
      m_SampleInterval.MaxValue = 10.0e9;  //max
      m_SampleInterval.MinValue = 0.0;  //min
      m_SampleInterval.DefaultValue = 0.0;          
      m_SampleInterval.Value = 0.0;

      m_SampleInterval.SaveRecallType = SaveRecallType.Auto;
      //
		//m_SampleRate
		//
			m_SampleRate = new DoubleParameter();
			m_SampleRate.Key = "TXP_SampleRate";
			m_SampleRate.MaxValue = 2.5e7; 
			m_SampleRate.MinValue = 0.0; 
			m_SampleRate.DefaultValue = 0.0;
			m_SampleRate.Value = 0.0; 
			m_SampleRate.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_SweepTime
      //
      m_SweepTime = new TimeParameter();
      m_SweepTime.Key = "TXP_SweepTime";
      m_SweepTime.FormatString = "{0:A5}" + "s";
      m_SweepTime.DisplayName = "Sweep Time";
      m_SweepTime.FormattedValue = "0.0 s";
      m_SweepTime.MaxValue = 50.0;       // give this one some more range
      m_SweepTime.StepProvider = new SixPPDStepProvider();
      m_SweepTime.RpgProvider = new TxpTimeFreqRpgProvider();

      // Only the sweep-time minimum and default depend on the mode. TDSCDMA defaults to 0.000725
      // s, and every other mode defaults to 0.00064 s with a 1 µs minimum.
      switch (theMeas.m_MeasMode) {
      case MeasMode.GMSK:
      case MeasMode.GMSK_External:
      case MeasMode.EDGE:
      case MeasMode.EDGE_External:
        m_SweepTime.MinValue = 1e-6;
        m_SweepTime.DefaultValue = 0.00064;
        break;
      case MeasMode.TDSCDMA:
        m_SweepTime.MinValue = 1.0E-6;   // let the user specify an almost infinitely small sweep time
        m_SweepTime.DefaultValue = 0.000725;
        break;
      default: 
        m_SweepTime.MinValue = 1.0E-6;   // let the user specify an almost infinitely small sweep time
        m_SweepTime.DefaultValue = 0.00064;
        break;
      }
      
      // The value is set after the switch so it picks up the default for the current mode.
      m_SweepTime.Value = m_SweepTime.DefaultValue;
      m_SweepTime.SaveRecallType = SaveRecallType.Auto;
      
      // The GMSK_External and EDGE_External modes are not tested here, so they get no slot
      // parameter and fall to the default branch in SetupScpiCommand.
      if (theMeas.m_MeasMode == MeasMode.GMSK ||
         theMeas.m_MeasMode == MeasMode.EDGE) {
            m_SweepTimeInSlot= new IntParameter();
            m_SweepTimeInSlot.DefaultValue = 1;
            m_SweepTimeInSlot.DisplayName = "Sweep Time";
            m_SweepTimeInSlot.FormattedValueSuffix = "slots";
            m_SweepTimeInSlot.Key = "TXP_SweepTimeInSlot";
            m_SweepTimeInSlot.MaxValue = 50;
            m_SweepTimeInSlot.MinValue = 1;
            m_SweepTimeInSlot.RpgProvider = new LinearSequenceProvider(1);
            m_SweepTimeInSlot.StepProvider = new LinearSequenceProvider(1);
            m_SweepTimeInSlot.SaveRecallType = SaveRecallType.Auto;

            m_SweepTimeInSlot.Value = 1;
      }

      //
      // Initialize m_UsedCaptureTime
      //
      m_UsedCaptureTime = new TimeParameter();
      m_UsedCaptureTime.Key = "TXP_Used_CaptureTime";
      m_UsedCaptureTime.FormatString = "{0:A5}" + "s";
      m_UsedCaptureTime.DisplayName = "Meas Time";
      m_UsedCaptureTime.FormattedValue = "0.0 s";
      m_UsedCaptureTime.MaxValue = 1000;        // let meas  = entire sweep
      m_UsedCaptureTime.MinValue = 0;                 // let the user specify an almost infinitely small sweep time
      // Capture time starts equal to the sweep time, for example 0.00064 s outside TDSCDMA.
      m_UsedCaptureTime.DefaultValue = m_SweepTime.DefaultValue;
      m_UsedCaptureTime.Value = m_SweepTime.Value;

      m_UsedCaptureTime.SaveRecallType = SaveRecallType.Auto;

      m_UsedHalfCaptureTime = new TimeParameter();
      m_UsedHalfCaptureTime.Key = "TXP_Used_HalfCaptureTime";
      m_UsedHalfCaptureTime.FormatString = "{0:A5}" + "s";
      m_UsedHalfCaptureTime.DisplayName = "Meas Time";
      m_UsedHalfCaptureTime.FormattedValue = "0.0 s";
      m_UsedHalfCaptureTime.MaxValue = 1000;
      m_UsedHalfCaptureTime.MinValue = 0;
      // Half capture time is half the mode's sweep default, for example 0.00064 / 2.0 = 0.00032 s,
      // or 0.0003625 s for TDSCDMA.
      m_UsedHalfCaptureTime.DefaultValue = m_SweepTime.DefaultValue/2.0;
      m_UsedHalfCaptureTime.Value = m_UsedHalfCaptureTime.DefaultValue;

      m_UsedHalfCaptureTime.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_StartTime
      //
      m_StartTime = new TimeParameter();
      // The key strings stay exactly as written, because other code looks the parameter up by this
      // key.
      m_StartTime.Key = "Start Frequency";
      m_StartTime.FormatString = "{0:A5}" + "s";
      m_StartTime.DisplayName = "Start Time";
      m_StartTime.FormattedValue = "0.0 s";
      m_StartTime.MaxValue = 1000;
      m_StartTime.MinValue = -1;
      m_StartTime.DefaultValue = 0;        
      m_StartTime.Value = 0;

      m_StartTime.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_StopTime
      //
      m_StopTime = new TimeParameter();
      m_StopTime.Key = "Stop Frequency";
      m_StopTime.FormatString = "{0:A5}" + "s";
      m_StopTime.DisplayName = "Stop Time";
      m_StopTime.FormattedValue = "0.0 s";
      m_StopTime.MaxValue = 1000;
      m_StopTime.MinValue = -1;
      m_StopTime.DefaultValue = 0;        
      // The default is 0, but the starting value is the current sweep time, so stop time begins at
      // the end of the sweep.
      m_StopTime.Value =  m_SweepTime.Value;

      m_StopTime.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_DeltaTime
      //
      m_DeltaTime = new TimeParameter();
      m_DeltaTime.Key = "TXP_DeltaTime";
      m_DeltaTime.FormatString = "{0:A5}" + "s";
      m_DeltaTime.FormattedValue = "1.0000";
      m_DeltaTime.MinValue = 0.0;
      m_DeltaTime.DefaultValue = 0.0;
      m_DeltaTime.Value = 0.0;

      m_DeltaTime.SaveRecallType = SaveRecallType.Auto;

      //
      // Initialize m_ifDitheringState 
      //
      m_ifDitheringState = new BooleanParameter();
      m_ifDitheringState.Key = "IF Dithering";
      m_ifDitheringState.DefaultValue = true;
      m_ifDitheringState.Value = true;

      // The dithering SCPI command is registered only when the instrument reports the feature;
      // otherwise the parameter exists without a command.
      if (IoUtils.IsIfDitheringAvailable){
          SetScpiCommand(m_ifDitheringState, "[:SENSe]:SWEep:IF:DITHer");
      }
      //
      // Initialize m_imageProtectionState 
      //
      m_imageProtectionState = new BooleanParameter();
      m_imageProtectionState.Key = "Image Protection";
      m_imageProtectionState.DefaultValue = true;
      m_imageProtectionState.Value = true;
      // The image protection command follows the same availability check.
      if (IoUtils.IsImageProtectionAvailable){
          SetScpiCommand(m_imageProtectionState, "[:SENSe]:SWEep:IMAGeprot");
      }
      // This replaces the "@" display name set earlier, so the burst width parameter ends up shown
      // as "BurstWidth".
      m_BurstWidthUI.DisplayName = "BurstWidth";

      // Runs last, because it registers m_BurstWidthUI, m_BurstWidthAuto and the sweep parameters,
      // which must already be built.
      SetupScpiCommand(theMeas.ScpiName, theMeas);

    }

    /// <summary>
    /// Registers commands under "[:SENSe]:" plus measNode. For example, the node "TXPower" gives
    /// "[:SENSe]:TXPower:BURSt:WIDTh". With that same node it also adds BPOWer aliases for the two
    /// burst parameters.
    /// </summary>
    protected void SetupScpiCommand(string measNode, TxPowerMeas theMeas) 
    {
      string cmdRoot = "[:SENSe]:" + measNode;
      string aliasRoot = "[:SENSe]:BPOWer";

      SetScpiCommand(m_BurstWidthUI, cmdRoot + ":BURSt:WIDTh", true, true);
      SetScpiCommand(m_BurstWidthAuto, cmdRoot + ":BURSt:AUTO", true, true);

      // This switch must match the mode test in the constructor. GMSK and EDGE bind the slot-count
      // parameter, which exists only in those modes, while TDSCDMA uses a ":VALue" subnode with
      // different flags.
      switch (theMeas.m_MeasMode) {
      case MeasMode.GMSK:     
      case MeasMode.EDGE:
        SetScpiCommand(m_SweepTimeInSlot, cmdRoot + ":SWEep:TIME", true, true);
        break;
      case MeasMode.TDSCDMA:
        SetScpiCommand(m_SweepTime, cmdRoot + ":SWEep:TIME:VALue", false, true); //new 1204 for tdscdma sweeptime
        break;
      default:
        SetScpiCommand(m_SweepTime, cmdRoot + ":SWEep:TIME", true, true);
        break;
      }
      // Only the "TXPower" node gets the BPOWer aliases; other nodes have no alias root.
      if (measNode == "TXPower"){
        _scpiExtender.SetScpiAlias(m_BurstWidthUI, aliasRoot + ":BURSt:WIDTh", true, true);
        _scpiExtender.SetScpiAlias(m_BurstWidthAuto, aliasRoot + ":BURSt:AUTO", true, true);

      }
    }
    
    //
    // Inner classes
    //
    [System.ComponentModel.DesignerCategory("")]
    public class TxpTimeFreqRpgProvider : INumericStepProvider<double> {

      /// <summary>
      /// Each tick scales the value by 1/240 of itself, so the result is curVal * (1 + numTicks /
      /// 240). For example, curVal 0.00024 and numTicks 2 give step 1e-6, delta 2e-6 and a result
      /// of 0.000242. Negative ticks shrink the value, and a zero value never moves.
      /// </summary>
      public double GetNextValue(double curVal, int numTicks) {

        // Because the step is relative, the knob moves at a proportional rate whether the value is
        // in microseconds or in seconds.
        double step = curVal / 240.0;
      
        double delta = numTicks * step;

        return curVal + delta;
      }
    }  // class TxpTimeFreqRpgProvider
  } // class StateFactoryTime

}
