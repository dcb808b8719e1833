/*
 * Declares the dependency-info objects for trigger settings. Each class binds one named parameter
 * from the data dictionary to a DataObjDepInfo base and lists, in a static array, the
 * dependency-info types it ranks below. Most classes only bind. The delay classes also switch
 * their paired delay-state parameter on at the first change and then run
 * TriggerDelayDepInfo.CheckNegDelay. The Aux Mag CF and BW classes re-fit each other through
 * FreqAdjUtilities while the input port is BbIq, and the TV line class caps the line number by
 * standard and field. TriggerRestartDepInfo ranks below nearly all of them and flips its Boolean
 * on each Adjust.
 */
using System;
using System.Collections;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.Types;
using BriroDor.MacUtilities;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using System.Web;
using Agilent.Physics;

namespace BriroDor.Measurements {
    #region Bbiq Trigger

#region level

/// <summary>
/// Binds the "BBIQ I Trigger Slope" parameter with no superiors and no extra behaviour. Every class
/// here except TriggerRestartDepInfo passes null as the fourth base argument.
/// </summary>
public class BbiqIDemodTriggerSlopeDepInfo : DataObjDepInfo {
    /// <summary>
    /// An empty array means no other dependency-info type is listed as superior to this one. It
    /// must be static because the constructor initializer that hands it to the base cannot read
    /// instance fields.
    /// </summary>
    private static Type[] m_sups = new Type[] {
    };

public BbiqIDemodTriggerSlopeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ I Trigger Slope"],
    dict,
    m_sups,
    null) {

} // constructor
} // end class BbiqIDemodTriggerSlopeDepInfo

#endregion

#region delay

/// <summary>
/// Binds "BBIQ I Trigger Delay". Unlike the level, slope and state classes of this group, it reacts
/// to a first change by turning its delay-state partner on.
/// </summary>
public class BbiqIDemodTriggerDelayDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqIDemodTriggerDelayDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ I Trigger Delay"],
    dict,
    m_sups,
    null) {

    // In this file the five BBIQ delay classes and TriggerRestartDepInfo make this call in their
    // constructors; the other classes do not.
    base.ConnectDataTouchedEvent();
} // constructor

#region FirstChange
/// <summary>
/// Runs the base handling first, then forces "BBIQ I Trigger Delay State" to true, so entering a
/// delay also enables it. Finally it hands the shared data and external object to
/// TriggerDelayDepInfo.CheckNegDelay.
/// </summary>
public override void FirstChange() {
    base.FirstChange();

    // The state parameter is looked up by name on each first change rather than kept in a field.
    // The key must match the one bound by BbiqIDemodTriggerDelayStateDepInfo.
    IBooleanParameter param = _data.SafeGet<IBooleanParameter>("BBIQ I Trigger Delay State");
    param.Value = true;

    TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
} // FirstChange
#endregion
} // end class BbiqIDemodTriggerDelayDepInfo

/// <summary>
/// Binds "BBIQ I Trigger Delay State", the parameter that BbiqIDemodTriggerDelayDepInfo.FirstChange
/// writes. This class itself lists no superiors.
/// </summary>
public class BbiqIDemodTriggerDelayStateDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqIDemodTriggerDelayStateDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ I Trigger Delay State"],
    dict,
    m_sups,
    null) {

} // constructor
} // end class BbiqIDemodTriggerDelayStateDepInfo
#endregion

#region Q

public class BbiqQDemodTriggerLevelTypeDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqQDemodTriggerLevelTypeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Q Trigger Level"],
    dict,
    m_sups,
    null) {

} // constructor
} // end class BbiqQDemodTriggerLevelTypeDepInfo

public class BbiqQDemodTriggerSlopeDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqQDemodTriggerSlopeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Q Trigger Slope"],
    dict,
    m_sups,
    null) {

} // constructor
} // end class BbiqQDemodTriggerSlopeDepInfo

#region delay

public class BbiqQDemodTriggerDelayDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqQDemodTriggerDelayDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Q Trigger Delay"],
    dict,
    m_sups,
    null) {

    base.ConnectDataTouchedEvent();
} // constructor

#region FirstChange
public override void FirstChange() {
    base.FirstChange();

    // The key must match the one bound by BbiqQDemodTriggerDelayStateDepInfo; otherwise a
    // different parameter would be switched on.
    IBooleanParameter param = _data.SafeGet<IBooleanParameter>("BBIQ Q Trigger Delay State");
    param.Value = true;

    TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
} // FirstChange
#endregion
} // end class BbiqQDemodTriggerDelayDepInfo

public class BbiqQDemodTriggerDelayStateDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqQDemodTriggerDelayStateDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Q Trigger Delay State"],
    dict,
    m_sups,
    null) {

} // constructor
} // end class BbiqQDemodTriggerDelayStateDepInfo
#endregion
#endregion

#region I input

public class BbiqIInputTriggerLevelTypeDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqIInputTriggerLevelTypeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ I Input Trigger Level"],
    dict,
    m_sups,
    null)
{

} // constructor
} // end class BbiqIInputTriggerLevelTypeDepInfo

public class BbiqIInputTriggerSlopeDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqIInputTriggerSlopeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ I Input Trigger Slope"],
    dict,
    m_sups,
    null)
{

} // constructor
} // end class BbiqIInputTriggerSlopeDepInfo

#region delay

public class BbiqIInputTriggerDelayDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqIInputTriggerDelayDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ I Input Trigger Delay"],
    dict,
    m_sups,
    null) {

    base.ConnectDataTouchedEvent();
} // constructor

#region FirstChange
public override void FirstChange() {
    base.FirstChange();

    // The key must match the one bound by BbiqIInputTriggerDelayStateDepInfo below.
    IBooleanParameter param = _data.SafeGet<IBooleanParameter>("BBIQ I Input Trigger Delay State");
    param.Value = true;

    TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
} // FirstChange
#endregion
} // end class BbiqIInputTriggerDelayDepInfo

public class BbiqIInputTriggerDelayStateDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqIInputTriggerDelayStateDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ I Input Trigger Delay State"],
    dict,
    m_sups,
    null) {

} // constructor
} // end class BbiqIInputTriggerDelayStateDepInfo

#endregion
#endregion

#region Q input

public class BbiqQInputTriggerLevelTypeDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqQInputTriggerLevelTypeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Q Input Trigger Level"],
    dict,
    m_sups,
    null)
{

} // constructor
} // end class BbiqQInputTriggerLevelTypeDepInfo

public class BbiqQInputTriggerSlopeDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqQInputTriggerSlopeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Q Input Trigger Slope"],
    dict,
    m_sups,
    null)
{

} // constructor
} // end class BbiqQInputTriggerSlopeDepInfo

#region delay

/// <summary>
/// Q input delay: a first change enables "BBIQ Q Input Trigger Delay State" before the
/// negative-delay check.
/// </summary>
public class BbiqQInputTriggerDelayDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqQInputTriggerDelayDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Q Input Trigger Delay"],
    dict,
    m_sups,
    null) {

    base.ConnectDataTouchedEvent();
} // constructor

#region FirstChange
public override void FirstChange() {
    base.FirstChange();

    // The key must match the one bound by BbiqQInputTriggerDelayStateDepInfo below.
    IBooleanParameter param = _data.SafeGet<IBooleanParameter>("BBIQ Q Input Trigger Delay State");
    param.Value = true;

    TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
} // FirstChange
#endregion
} // end class BbiqQInputTriggerDelayDepInfo

public class BbiqQInputTriggerDelayStateDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqQInputTriggerDelayStateDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Q Input Trigger Delay State"],
    dict,
    m_sups,
    null) {

} // constructor
} // end class BbiqQInputTriggerDelayStateDepInfo
#endregion
#endregion

#region Aux mag

public class BbiqAuxMagTriggerLevelTypeDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqAuxMagTriggerLevelTypeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Aux Mag Trigger Level"],
    dict,
    m_sups,
    null)
{

} // constructor
} // end class BbiqAuxMagTriggerLevelTypeDepInfo

public class BbiqAuxMagTriggerSlopeDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqAuxMagTriggerSlopeDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Aux Mag Trigger Slope"], 
    dict,
    m_sups,
    null)
{

} // constructor
} // end class BbiqAuxMagTriggerSlopeDepInfo

#region delay

/// <summary>
/// Aux Mag delay: a first change enables "BBIQ Aux Mag Trigger Delay State" before the
/// negative-delay check.
/// </summary>
public class BbiqAuxMagTriggerDelayDepInfo : DataObjDepInfo {
    /// <summary>
    /// Written on one line, but just as empty as the other arrays: no superiors.
    /// </summary>
    private static Type[] m_sups = new Type[] { };

public BbiqAuxMagTriggerDelayDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Aux Mag Trigger Delay"],
    dict,
    m_sups,
    null) {

    base.ConnectDataTouchedEvent();
} // constructor

#region FirstChange
public override void FirstChange() {
    base.FirstChange();

    // The key must match the one bound by BbiqAuxMagTriggerDelayStateDepInfo below.
    IBooleanParameter param = _data.SafeGet<IBooleanParameter>("BBIQ Aux Mag Trigger Delay State");
    param.Value = true;

    TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
} // FirstChange
#endregion
} // end class BbiqAuxMagTriggerDelayDepInfo

public class BbiqAuxMagTriggerDelayStateDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

public BbiqAuxMagTriggerDelayStateDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Aux Mag Trigger Delay State"],
    dict,
    m_sups,
    null) {

} // constructor
} // end class BbiqAuxMagTriggerDelayStateDepInfo

/// <summary>
/// Binds "BBIQ Aux Mag Trigger CF" and also holds the paired BW parameter and the platform
/// database, so it can re-fit center frequency and span together. Unlike the BW class, it lists no
/// superiors.
/// </summary>
public class BbiqAuxMagTriggerCFDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
    };

// trigger cf
private IFrequencyParameter m_triggerCF;
// trigger bw
private IFrequencyParameter m_triggerBW;
/// <summary>
/// Read from the dictionary under "PlatformDatabase" with an as cast, so it is null if that entry
/// is not a Hashtable. It is passed unchanged to the FreqAdjUtilities calls.
/// </summary>
private Hashtable m_platformDatabase;

public BbiqAuxMagTriggerCFDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Aux Mag Trigger CF"],
    dict,
    m_sups,
    null) {
    // The same dictionary entry the base was given, fetched again with a typed cast so it can be
    // passed to FreqAdjUtilities.
    m_triggerCF = dict["BBIQ Aux Mag Trigger CF"] as IFrequencyParameter;
    m_triggerBW = dict["BBIQ Aux Mag Trigger BW"] as IFrequencyParameter;
    m_platformDatabase = dict["PlatformDatabase"] as Hashtable;
} // constructor

/// <summary>
/// On the first change of the CF, the span is adjusted against the new center, but only while
/// IoUtils reports the BbIq input. On any other input only the base handling runs.
/// </summary>
public override void FirstChange() {
    base.FirstChange();
    if (IoUtils.InputPortValue == SignalInput.BbIq) {
        FreqAdjUtilities.AdjustSpan(
            m_triggerBW, 
            m_triggerCF, 
            m_platformDatabase, 
            SignalInput.BbIq);
    }
} // end FirstChange

/// <summary>
/// Each later Adjust re-fits the center frequency against the current BW instead, again only for
/// BbIq. base.Adjust runs first in both of this class's overrides.
/// </summary>
public override void Adjust() {
    base.Adjust();
    if (IoUtils.InputPortValue == SignalInput.BbIq) {
        FreqAdjUtilities.AdjustCenterFreq(
            m_triggerCF,
            m_triggerBW,
            m_platformDatabase,
            SignalInput.BbIq);
        
    }
} // end Adjust

} // end class BbiqAuxMagTriggerCFDepInfo

/// <summary>
/// Lists the two trigger signal-input dependency types as superiors, so this class ranks below
/// input selection; the CF class has no superiors.
/// </summary>
public class BbiqAuxMagTriggerBWDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[] {
        typeof(TriggerSignalInputDepInfo),
        typeof(TriggerBbiqSignalInputDepInfo)
    };

// trigger cf
private IFrequencyParameter m_triggerCF;
// trigger bw
private IFrequencyParameter m_triggerBW;
private Hashtable m_platformDatabase;

public BbiqAuxMagTriggerBWDepInfo(IDataDictionary dict) : 
    base (dict["BBIQ Aux Mag Trigger BW"],
    dict,
    m_sups,
    null) {
    m_triggerCF = dict["BBIQ Aux Mag Trigger CF"] as IFrequencyParameter;
    m_triggerBW = dict["BBIQ Aux Mag Trigger BW"] as IFrequencyParameter;
    m_platformDatabase = dict["PlatformDatabase"] as Hashtable;
} // constructor

/// <summary>
/// A first change of the BW re-fits the center frequency around it, only while the input is BbIq;
/// base.FirstChange runs unconditionally before that.
/// </summary>
public override void FirstChange() {
    base.FirstChange();
    if (IoUtils.InputPortValue == SignalInput.BbIq) {
        FreqAdjUtilities.AdjustCenterFreq(
            m_triggerCF,
            m_triggerBW,
            m_platformDatabase,
            SignalInput.BbIq);
        
    }
} // end FirstChange

/// <summary>
/// Unlike every other override in this file, base.Adjust here sits inside the BbIq test, after the
/// max-value limit. On any other input this method does nothing.
/// </summary>
public override void Adjust() {
    if (IoUtils.InputPortValue == SignalInput.BbIq) {
        // must ensure properly limited value in the BW limit reducing code below
        InfoBwUtils.AdjustMaxValue(m_triggerBW, m_platformDatabase);
        // Runs after AdjustMaxValue, so the base sees the BW already capped by the platform limit.
        // It runs before AdjustSpan, which then fits the span to the CF.
        base.Adjust();
        FreqAdjUtilities.AdjustSpan(
            m_triggerBW, 
            m_triggerCF, 
            m_platformDatabase, 
            SignalInput.BbIq);
    }
} // end Adjust
} // end class BbiqAuxMagTriggerBWDepInfo
#endregion
#endregion
#endregion

#region TV trigger

/// <summary>
/// Caps the TV trigger line number to the line count of the chosen standard and field. Its
/// superiors are the standard and field classes, whose values Adjust reads.
/// </summary>
public class TVTriggerLineDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[]{
        typeof(TVTriggerStandardDepInfo),
        typeof(TVTriggerFieldDepInfo)
    };

/// <summary>
/// Typed handles on the same dictionary entries; m_TVLine is the entry the base is bound to.
/// </summary>
IIntParameter m_TVLine;
IEnumParameter m_TVField;
IEnumParameter m_TVStandard;

public TVTriggerLineDepInfo(IDataDictionary dict) : base(
    dict["TV Trigger Line"],
    dict, 
    m_sups,
    null) {
    m_TVLine = dict.SafeGet<IIntParameter>("TV Trigger Line");
    m_TVField = dict.SafeGet<IEnumParameter>("TV Trigger Field");
    m_TVStandard = dict.SafeGet<IEnumParameter>("TV Trigger Standard");
}

public override void Adjust() {
    base.Adjust();

    // The enum value is cast to TVTriggerStandard. The five standards tested below use the
    // 525-line limits; every other standard falls to the 625-line branch.
    TVTriggerStandard standard = (TVTriggerStandard) m_TVStandard.Value;

    if (standard == TVTriggerStandard.NTSCM ||
        standard == TVTriggerStandard.NTSCJapan ||
        standard == TVTriggerStandard.PALM ||
        standard == TVTriggerStandard.PALN ||
        standard == TVTriggerStandard.PALNCombination) {
        switch((TVTriggerField)m_TVField.Value) {
        case TVTriggerField.One:
            // The value is lowered before MaxValue changes, so it is already within the new
            // maximum when the max is set. A smaller value is left as is, and the max can also
            // rise again, for example to 525 when the field returns to Both.
            if (m_TVLine.Value > 263) { m_TVLine.Value = 263; }
            m_TVLine.MaxValue = 263;
            break;
        case TVTriggerField.Two:
            if (m_TVLine.Value > 262) { m_TVLine.Value = 262; }
            m_TVLine.MaxValue = 262;
            break;
        case TVTriggerField.Both:
        default:
            if (m_TVLine.Value > 525) { m_TVLine.Value = 525; }
            m_TVLine.MaxValue = 525;
            break;
        }
    } else {
        switch((TVTriggerField)m_TVField.Value) {
        case TVTriggerField.One:
            if (m_TVLine.Value > 313) { m_TVLine.Value = 313; }
            m_TVLine.MaxValue = 313;
            break;
        case TVTriggerField.Two:
            if (m_TVLine.Value > 312) { m_TVLine.Value = 312; }
            m_TVLine.MaxValue = 312;
            break;
        case TVTriggerField.Both:
        default:
            if (m_TVLine.Value > 625) { m_TVLine.Value = 625; }
            m_TVLine.MaxValue = 625;
            break;
        }
    }
}
} // end class TVTriggerLineDepInfo

/// <summary>
/// Only binds "TV Trigger Field". TVTriggerLineDepInfo lists this type among its superiors.
/// </summary>
public class TVTriggerFieldDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[]{
    };

public TVTriggerFieldDepInfo(IDataDictionary dict) : base(
    dict["TV Trigger Field"],
    dict, 
    m_sups,
    null) {
}
} // end class TVTriggerFieldDepInfo

/// <summary>
/// Only binds "TV Trigger Standard". TVTriggerLineDepInfo lists this type among its superiors
/// alongside the field class.
/// </summary>
public class TVTriggerStandardDepInfo : DataObjDepInfo {
    private static Type[] m_sups = new Type[]{
    };

public TVTriggerStandardDepInfo(IDataDictionary dict) : base(
    dict["TV Trigger Standard"],
    dict, 
    m_sups,
    null) {
}
} // end class TVTriggerStandardDepInfo
#endregion

#region Internal Trigger
////////////////////////////////////////////////////////////////////////////////
// Summary:
// This class has dependency information for "Internal Trigger Level" object.
////////////////////////////////////////////////////////////////////////////////
public class InternalTriggerLevelDepInfo : DataObjDepInfo
{
    private static Type[] m_sups = new Type[]{
    };

public InternalTriggerLevelDepInfo(IDataDictionary dict) : base(
    dict["Internal Trigger Level"],
    dict, m_sups,
    null)
{
}
} // end class InternalTriggerLevelDepInfo

////////////////////////////////////////////////////////////////////////////////
// Summary:
// This class has dependency information for "Internal Trigger Slope" object.
////////////////////////////////////////////////////////////////////////////////
public class InternalTriggerSlopeDepInfo : DataObjDepInfo
{
    private static Type[] m_sups = new Type[]{
    };

public InternalTriggerSlopeDepInfo(IDataDictionary dict) : base(
    dict["Internal Trigger Slope"],
    dict, 
    m_sups,
    null)
{
}
} // end class InternalTriggerSlopeDepInfo
////////////////////////////////////////////////////////////////////////////////
// Summary:
// This class has dependency information for "Internal Trigger Delay" object.
////////////////////////////////////////////////////////////////////////////////
public class InternalTriggerDelayDepInfo : DataObjDepInfo
{
    /// <summary>
    /// Unlike the BBIQ delay classes, this class neither connects the data-touched event nor
    /// overrides FirstChange, so a delay change does not set its state here.
    /// </summary>
    private static Type[] m_sups = new Type[]{
    };

public InternalTriggerDelayDepInfo(IDataDictionary dict) : base(
    dict["Internal Trigger Delay"],
    dict, m_sups,
    null)
{
}
} // end class InternalTriggerDelayDepInfo

////////////////////////////////////////////////////////////////////////////////
// Summary:
// This class has dependency information for "Internal Trigger Delay State" object.
////////////////////////////////////////////////////////////////////////////////
public class InternalTriggerDelayStateDepInfo : DataObjDepInfo
{
    private static Type[] m_sups = new Type[]{
    };

public InternalTriggerDelayStateDepInfo(IDataDictionary dict) : base(
    dict["Internal Trigger Delay State"],
    dict,          
    m_sups,
    null)
{
}
} // end class InternalTriggerDelayStateDepInfo
#endregion

////////////////////////////////////////////////////////////////////////////////
// Summary:
// This class has dependency information for "Trigger Restart" object.
////////////////////////////////////////////////////////////////////////////////
public class TriggerRestartDepInfo : DataObjDepInfo {

    /// <summary>
    /// Superiors used in every configuration. When neither BBIQ nor TV triggers are enabled,
    /// getSups returns this array itself, not a copy.
    /// </summary>
    private static Type[] m_superiors = new Type[]{
        typeof(TrigOutDepInfo),
        typeof(TrigOutPolarityDepInfo),
        typeof(Trig2OutDepInfo),
        typeof(Trig2OutPolarityDepInfo),
        typeof(Trig3OutDepInfo),
        typeof(Trig3OutPolarityDepInfo),
        typeof(Trig4OutDepInfo),
        typeof(Trig4OutPolarityDepInfo),
        typeof(TriggerDelayDepInfo),
        typeof(TriggerDelayStateDepInfo),
        typeof(TriggerHoldoffDepInfo),
        typeof(TriggerHoldoffStateDepInfo),
        typeof(TriggerHoldoffTypeDepInfo),
        typeof(TriggerLevelDepInfo),
        typeof(TriggerSlopeDepInfo),
        typeof(TriggerSourceDepInfo),
        typeof(AutoTriggerTimeDepInfo),
        typeof(AutoTriggerTimeStateDepInfo),
        typeof(PeriodicTriggerSyncSourceDepInfo),
        typeof(PeriodicTriggerPeriodDepInfo),
        typeof(PeriodicTriggerOffsetDepInfo),
        typeof(RfBurstTriggerLevelTypeDepInfo),
        typeof(RfBurstTriggerLevelRelDepInfo),
        typeof(FmtSetupDepInfo),

        typeof(TQTGenericTime1DepInfo),
        typeof(TQTGenericTime2DepInfo),
        typeof(TQTGenericCriteriaDepInfo),

        typeof(PxiBackplaneTriggerLineDepInfo),
        typeof(PxiAnaTrigOutDepInfo),
        typeof(PxiAnaTrigOutPolarityDepInfo),
        typeof(PxiAnaTrigOutLineDepInfo),

        typeof(AcqPerTriggerDepInfo),
    };

    /// <summary>
    /// Merged in only when the constructor's useBbiqTriggers flag is true. It includes the Mag
    /// classes as well as every BBIQ class defined above.
    /// </summary>
    private static Type[] m_bbiqOnlySups = new Type[]{
        // BBIQ Trigger
        typeof(BbiqMagTriggerLevelTypeDepInfo),
        typeof(BbiqMagTriggerSlopeDepInfo),
        typeof(BbiqMagTriggerDelayDepInfo),
        typeof(BbiqMagTriggerDelayStateDepInfo),

        typeof(BbiqIDemodTriggerLevelTypeDepInfo),
        typeof(BbiqIDemodTriggerSlopeDepInfo),
        typeof(BbiqIDemodTriggerDelayDepInfo),
        typeof(BbiqIDemodTriggerDelayStateDepInfo),

        typeof(BbiqQDemodTriggerLevelTypeDepInfo),
        typeof(BbiqQDemodTriggerSlopeDepInfo),
        typeof(BbiqQDemodTriggerDelayDepInfo),
        typeof(BbiqQDemodTriggerDelayStateDepInfo),

        typeof(BbiqIInputTriggerLevelTypeDepInfo),
        typeof(BbiqIInputTriggerSlopeDepInfo),
        typeof(BbiqIInputTriggerDelayDepInfo),
        typeof(BbiqIInputTriggerDelayStateDepInfo),

        typeof(BbiqQInputTriggerLevelTypeDepInfo),
        typeof(BbiqQInputTriggerSlopeDepInfo),
        typeof(BbiqQInputTriggerDelayDepInfo),
        typeof(BbiqQInputTriggerDelayStateDepInfo),

        typeof(BbiqAuxMagTriggerLevelTypeDepInfo),
        typeof(BbiqAuxMagTriggerSlopeDepInfo),
        typeof(BbiqAuxMagTriggerDelayDepInfo),
        typeof(BbiqAuxMagTriggerDelayStateDepInfo),
        typeof(BbiqAuxMagTriggerCFDepInfo),
        typeof(BbiqAuxMagTriggerBWDepInfo),
    };

    /// <summary>
    /// Merged in only when useTvTrigger is true.
    /// </summary>
    private static Type[] m_tvOnlySups = new Type[]{
        typeof(TVTriggerLineDepInfo),
        typeof(TVTriggerFieldDepInfo),
        typeof(TVTriggerStandardDepInfo),
    };

/// <summary>
/// Picks the superior list from the two flags. Both true merges the base, BBIQ and TV lists in that
/// order through two GenerateMergedSuperiors calls. One true merges that list onto the base, and
/// neither returns the base array. It is static because it runs inside the constructor's base
/// initializer.
/// </summary>
private static Type[] getSups(bool useBbiqTriggers, bool useTvTrigger) {
    if (useBbiqTriggers && useTvTrigger) {
        Type[] merged = GenerateMergedSuperiors<Type>(
            m_superiors, m_bbiqOnlySups);
        return GenerateMergedSuperiors<Type>(
            merged, m_tvOnlySups);
    } else if (useBbiqTriggers) {
        return GenerateMergedSuperiors<Type>(
            m_superiors, m_bbiqOnlySups);
    } else if (useTvTrigger) { 
        return GenerateMergedSuperiors<Type>(
            m_superiors, m_tvOnlySups);
    } else {
        return m_superiors;
    }
}

/// <summary>
/// Holds the same "Trigger Restart" parameter the base is bound to; Adjust toggles it.
/// </summary>
IBooleanParameter m_RestartFlag;

public TriggerRestartDepInfo(
        IDataDictionary data,
        bool useBbiqTriggers,
        bool useTvTrigger
    ) : base(
        data.SafeGet<IBooleanParameter>("Trigger Restart"),
        data,
        getSups(useBbiqTriggers, useTvTrigger)) {
    ConnectDataTouchedEvent();

    // The stream superiors are added only when the dictionary yields an IEnumParameter for
    // "Digital Bus Mark 1". Any other entry type becomes null through the as cast and skips them.
    IEnumParameter digiBusMark1Param = data["Digital Bus Mark 1"] as IEnumParameter;
    if (digiBusMark1Param != null)
    {
        // These superiors are added by class name as strings after the base constructor has run,
        // unlike the Type arrays handed to the base.
        SuperiorList.Add("Stream1TriggerLevelDepInfo");
        SuperiorList.Add("Stream1TriggerSlopeDepInfo");
        SuperiorList.Add("Stream1TriggerDelayDepInfo");
        SuperiorList.Add("Stream1TriggerDelayStateDepInfo");
        SuperiorList.Add("Stream2TriggerLevelDepInfo");
        SuperiorList.Add("Stream2TriggerSlopeDepInfo");
        SuperiorList.Add("Stream2TriggerDelayDepInfo");
        SuperiorList.Add("Stream2TriggerDelayStateDepInfo");
    }

    // Assigned last, so the field is still null while the base constructor and
    // ConnectDataTouchedEvent run.
    m_RestartFlag = data.SafeGet<IBooleanParameter>("Trigger Restart");
} // constructor

/// <summary>
/// After the base handling, the flag is flipped: true becomes false and false becomes true. Each
/// Adjust therefore leaves the value different from before.
/// </summary>
public override void Adjust() {
    base.Adjust();
    // Restart trigger
    if (m_RestartFlag.Value) {
        m_RestartFlag.Value = false;
    } else {
        m_RestartFlag.Value = true;
    }
} // end Adjust
} // end class TriggerRestartDepInfo
}
