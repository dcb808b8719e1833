/*
 * Supplies the WLAN OFDM demodulation measurement: a table of parameter keys, two step providers
 * that set how numeric parameters move when stepped, and the measurement class built on the VSA
 * demodulation base. The measurement looks up its settings in DataDictionary by the keys from
 * NameStringWlanOfdm. It registers dependencies between them with DependencyResolver. It presets
 * the standard-selection parameter when the dictionary is preset, and it removes that entry from
 * the stored state before a recall. It also limits the input span by the subcarrier spacing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.WlanOfdm.StateFactories;
using BriroDor.Serialize;
using Agilent.SAPhysics;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanOfdm
{
[DesignerCategory("")]
public class NameStringWlanOfdm
{
public NameStringWlanOfdm ()
{
}

    /// <summary>
    /// Keys used to look up this measurement's parameters in DataDictionary and in the measurement
    /// state.
    /// </summary>
    public static readonly string DataModAuto = "DemodOFDMDataModAuto";
    public static readonly string DataModFormat = "DemodOFDMDataModFmt";
   	public static readonly string EqTraining       = "DemodOFDMEqTraining";
   	public static readonly string GuardInterval    = "DemodOFDMGuardInt";
   	public static readonly string MeasInterval     = "DemodOFDMMeasInt";
   	public static readonly string MeasOffset       = "DemodOFDMMeasOffset";
   	public static readonly string MirrorFreq       = "DemodOFDMMirrorFreq";
   	public static readonly string Normalize        = "DemodOFDMNormalize";
   	public static readonly string ResultLen        = "DemodOFDMResLen";
   	public static readonly string ResultLenAuto    = "DemodOFDMResLenAuto";
   	public static readonly string MaxResultLen     = "DemodOFDMResLenMax";
    public static readonly string SearchLen        = "DemodOFDMSrchLen";
   	public static readonly string PresetToStandard = "DemodPresetToStandard";
   	public static readonly string Standard         = "DemodOFDMStd";
   	public static readonly string SubCarrierNum    = "DemodOFDMSubcarNum";
   	public static readonly string SubCarrierSet    = "DemodOFDMSubcarSel";
   	public static readonly string SubCarrierSpacing= "DemodOFDMSubcarSpacing";
   	public static readonly string SymbolTimeAdjust = "DemodOFDMSymTimeAdjust";
   	public static readonly string SyncType         = "DemodOFDMSyncType";
   	public static readonly string PilotTrackAmpl   = "DemodOFDMTrkAmp";
   	public static readonly string PilotTrackPhase  = "DemodOFDMTrkPhase";
   	public static readonly string PilotTrackTiming = "DemodOFDMTrkTiming";
   	public static readonly string UndoEq           = "DemodOFDMUndoEq";
   	public static readonly string PresetView       = "DemodOFDMPresetView";

}

    public class SubCarrierStepProvider : VsaStepBase
    {
        public SubCarrierStepProvider ()
        {
        }
        
        /// <summary>
        /// Adds the step count and skips zero by moving one more unit in the step direction. For
        /// example, -1 stepped by +1 gives 0, which becomes 1. A step count of 0 at 0 gives 1.
        /// </summary>
        public override double GetNextValue (double curVal, int stepCount)
        {
            curVal += stepCount;
            if (curVal == 0.0)
            {
                curVal += (stepCount < 0) ? -1 : 1;
            }
            return curVal;
        }
    }

    public class GuardIntervalStepProvider : VsaStepBase
    {
        public GuardIntervalStepProvider (bool stdOnly)
        {
            _stdOnly = stdOnly;
        }
        
        /// <summary>
        /// In standard-only mode the result is always 0.125 or 0.25. Values above 0.25 drop to 0.25
        /// and values below 0.125 rise to 0.125, whatever the direction. In-range values go to 0.25
        /// on a positive step, otherwise to 0.125.
        /// </summary>
        public override double GetNextValue (double curVal, int stepCount)
        {
            
            if (_stdOnly)
            {
                if (curVal > 0.25)
                {
                    curVal = 0.25;
                }
                else if (curVal < 0.125)
                {
                    curVal = 0.125;
                }
                else if (stepCount > 0)
                {
                    curVal = 0.25;
                }
                else
                {
                    curVal = 0.125;
                }
            }
            else
            {
                // Free mode moves in 1/128 units. For example, 0.125 stepped by 2 gives 0.140625.
                curVal += stepCount/128.0;
            }
            return curVal;
        }

        /// <summary>
        /// Fixed at construction; chooses between the two-value mode and the free 1/128 stepping.
        /// </summary>
        private bool _stdOnly;
    }

public class WlanOfdmMeasurement : VsaDemodMeasurementBase
{
private System.ComponentModel.IContainer components;

public WlanOfdmMeasurement (PhysicsRequestFactory phys, IApplication parentApp, IMessageService msgService, Xsa.Measurement.Core.VsaBaseMeasConfig measConfig)
    : base (phys, parentApp, msgService, "WLAN OFDM", MeasName, "W11A", measConfig)
{
    // Hooks the dictionary preset so the standard-selection entry is also preset each time.
    DataDictionary.Presetted += new System.EventHandler (OnMeasPresetted);

            HelpContext = 27670;
}


private void OnMeasPresetted (object sender, System.EventArgs e)
{
    // Relies on this entry being an IEnumParameter, because the as-cast gives null for any other
    // type.
    IEnumParameter std = DataDictionary[NameStringWlanOfdm.PresetToStandard] as IEnumParameter;
    std.Preset ();
}


protected override void OnApplicationStateRecalling (object sender, System.EventArgs e)
{
    // Takes the standard-selection entry out of the state before the base recall runs, so the
    // recalled state holds no value for it.
    Measurement.State.Remove( NameStringWlanOfdm.PresetToStandard );
    base.OnApplicationStateRecalling (sender, e);
}


protected override void CreateStateFactory (StateFactoryManager factoryManager)
{
    base.CreateStateFactory (factoryManager);
    // Runs after the base factories, then sets the default display layout to a 2x2 grid.
    factoryManager.Add (new WlanOfdmStateFactory (this), true);
    
    IEnumParameter layout = DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;
    layout.DefaultValue = DisplayLayoutType.Grid2x2;
}


protected override System.Collections.ArrayList TouchRestart
{
    get
    {
        // Extends the base list so that touching the standard-selection entry also causes a
        // restart.
        System.Collections.ArrayList result = base.TouchRestart;
        result.Add (NameStringWlanOfdm.PresetToStandard);
        return result;
    }
}


protected override void ConnectRelatedDataObjects ()
{
    base.ConnectRelatedDataObjects ();
    ConnectAutoMan ();
    ConnectGuardInterval ();
}

private void ConnectAutoMan ()
{
    // Each auto flag is registered as a superior, followed by the pairing that ties its value to
    // that flag.
    DependencyResolver.Add (new PureSuperiorDepInfo (DataDictionary, NameStringWlanOfdm.DataModAuto));
    DependencyResolver.Add (new AutoManDepInfo (DataDictionary, NameStringWlanOfdm.DataModFormat, NameStringWlanOfdm.DataModAuto));
    DependencyResolver.Add (new PureSuperiorDepInfo (DataDictionary, NameStringWlanOfdm.ResultLenAuto));
    DependencyResolver.Add (new AutoManDepInfo (DataDictionary, NameStringWlanOfdm.ResultLen, NameStringWlanOfdm.ResultLenAuto));
}

private void ConnectGuardInterval ()
{
    DependencyResolver.Add (new PureSuperiorDepInfo (DataDictionary, NameStringWlanOfdm.GuardInterval));
    // Makes the symbol time adjustment depend on the guard interval.
    DependencyResolver.Add (new GuardIntervalDepInfo (DataDictionary, NameStringWlanOfdm.SymbolTimeAdjust, NameStringWlanOfdm.GuardInterval));
}

protected override void DoAutoCouple (bool coupleMode)
{
    base.DoAutoCouple (coupleMode);
    // After the base coupling, both auto flags follow coupleMode, so coupling turns automatic data
    // format and result length on or off together.
    IDataDictionary dd = DataDictionary;
    (dd.SafeGet<Keysight.SA.Data.IParameter> (NameStringWlanOfdm.DataModAuto)).Value = coupleMode;
    (dd.SafeGet<Keysight.SA.Data.IParameter> (NameStringWlanOfdm.ResultLenAuto)).Value = coupleMode;
}
protected override string SummaryTraceName (int index)
{
    // Only trace index 1 is renamed; all other indexes keep the base name.
    if (index == 1)
    {
        return "Syms/Errs1";
    }
    return base.SummaryTraceName (index);
}
public override bool UWPathControlEnabled
{
    get { return true; }
}
public override PhNoiseOptHwParmType PhNoiseOptDefault { get { return PhNoiseOptHwParmType.WideOffset; } }

/// <summary>
/// Replaces the base span connection: the maximum input span depends on the IF type and the
/// subcarrier spacing.
/// </summary>
protected override void ConnectMaxSpan ()
{
    DependencyResolver.Add (new PureSuperiorDepInfo (DataDictionary, NameStringWlanOfdm.SubCarrierSpacing));
    DependencyResolver.Add (new MaxSpanDepInfo (DataDictionary, NameStringMeas.InputSpan, new string[]{NameStringIFPath.IFType, NameStringWlanOfdm.SubCarrierSpacing}));
}
protected override double? SoftMaxSpan
{
    get
    {
        // The span is 530 times the spacing; for example, 312.5 kHz gives 165.625 MHz. If the
        // entry is missing or is not a frequency parameter, the base value is used.
        IFrequencyParameter subCarrierSpacing = DataDictionary[NameStringWlanOfdm.SubCarrierSpacing] as IFrequencyParameter;
        if (subCarrierSpacing != null)
        {
            // Span for this measurement is partially based on the sub carrier spacing
            return subCarrierSpacing.Value * 530.0;
        }
        return base.SoftMaxSpan;
    }
}
protected override void Dispose (bool disposing)
{
    // Disposes the container only on an explicit dispose and only if it exists; the base dispose
    // always runs.
    if (disposing && (components != null))
    {
        components.Dispose ();
    }
    base.Dispose (disposing);
}

private void InitializeComponent ()
{
    components = new System.ComponentModel.Container ();
}

/// <summary>
/// Static, so it is already set when the constructor passes it to the base constructor.
/// </summary>
public static readonly string MeasName = "WlanOfdm";
}
}
