/*
 * Each class here wraps one parameter taken from a data dictionary and sets or checks it when the
 * dependency resolver calls it. Most classes drive one view's on/off boolean from the "ViewType"
 * enum. On FirstChange they hand that boolean to ViewDisplayCommon to turn off inactive views. On
 * Adjust they do nothing unless an instigator exists; otherwise they set the boolean true only
 * when ViewType names their view. Other classes keep two spectrogram hue positions at least a
 * fixed distance apart, mirror the x-axis-relative-to-trigger value between a real parameter and a
 * UI copy, pick lin or log Y-axis units, and derive the antenna factor state from the
 * amplitude-correction settings.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.GPSA;
using BriroDor.Graph;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Instrument.Shared;
using BriroDor.Utils;
using BriroDor.Instrument;
using Agilent.TMFramework.DataAnalysis;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
/// <summary>
/// Drives the trace zoom view boolean from the view type. It also keeps the inherited
/// _traceZoomState flag in step and sets the zoom window active flag.
/// </summary>
public class TraceZoomViewDepInfo : TraceZoomBaseDepInfo
{
/// <summary>
/// Dependency types passed to the base constructor; every view class in this file lists only
/// ViewTypeDepInfo, so its Adjust follows view-type changes.
/// </summary>
static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
IBooleanParameter _traceZoomWindowActive;
IEnumParameter _viewType;
/// <summary>
/// The "as" casts leave a field null if the dictionary entry has another type. AddList registers
/// the view's boolean with ViewDisplayCommon next to the other view booleans.
/// </summary>
public TraceZoomViewDepInfo(IDataDictionary data) : base(data.SafeGet<IParameter>("TraceZoom"), data, _sups)
{
    this._traceZoomViewOn = this._externalObj as IBooleanParameter;
    this._viewType = data.SafeGet<IEnumParameter>("ViewType");
    this._traceZoomWindowActive = data.SafeGet<IBooleanParameter>("TraceZoomWindowActive");
    ViewDisplayCommon.AddList(this._traceZoomViewOn, data);
}
/// <summary>
/// Without the advanced display licence, both the view boolean and the zoom state are forced false
/// and the method returns before DisableInactiveViews runs. With the licence, a view that is
/// already on also gets its zoom state, initial center/span points and active window set.
/// </summary>
public override void FirstChange()
{
    base.FirstChange();
    if (!ViewDisplayCommon.IsAdvancedDisplayLicensed(this._data))
    {
        this._traceZoomViewOn.Value = false;
        this._traceZoomState.Value = false;
        return;
    }
    ViewDisplayCommon.DisableInactiveViews(this._traceZoomViewOn, this._data);
    if (this._traceZoomViewOn.Value)
    {
        this._traceZoomState.Value = true;
        this.InitialZoomCenterSpanPts();
        this._traceZoomWindowActive.Value = true;
    }
}
/// <summary>
/// A null instigator returns at once, so this only reacts to a change passed on by a dependency. In
/// a user view neither branch writes anything. For example, ViewType = TrcZoomVew inside a user
/// view leaves every flag as it was.
/// </summary>
public override void Adjust()
{
    base.Adjust();
    if (this._dependencyResolver.Instigator == null)
    {
        return;
    }
    // The enum parameter's value is cast straight to GpsaViewType, so the enum's members must
    // match that type's values.
    GpsaViewType _viewLoc = (GpsaViewType)this._viewType.Value;
    if (_viewLoc == GpsaViewType.TrcZoomVew && !ViewUtil.IsUserView())
    {
        // Turn on Trace Zoom for this view.
        this._traceZoomViewOn.Value = true;
        this._traceZoomState.Value = true;
        this.InitialZoomCenterSpanPts();
    }
    else
    {
        if (!ViewUtil.IsUserView())
        {
            // Turn off/set TraceZoom false
            this._traceZoomViewOn.Value = false;
            this._traceZoomState.Value = false;
        }
    }
}
}
/// <summary>
/// Same pattern for the limit line table editor state. Its Adjust also ends with the split-screen
/// table lockout.
/// </summary>
public class LimitLineTableViewDepInfo : DataObjDepInfo
{
static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
IBooleanParameter _limitLineTableVewOn;
IEnumParameter _viewType;
IEnumParameter _viewMenu;

public LimitLineTableViewDepInfo(IDataDictionary data) : base(data["LimitsTableEditorState"], data, _sups)
{
    this._limitLineTableVewOn = this._externalObj as IBooleanParameter;
    this._viewType = data.SafeGet<IEnumParameter>("ViewType");
    this._viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
    ViewDisplayCommon.AddList(this._limitLineTableVewOn, data);
}

public override void FirstChange()
{
    base.FirstChange();
    // ViewMenuParm is a static on ViewDisplayCommon that several classes here set. Each one reads
    // "ViewMenu" from its own dictionary, and the last FirstChange to run decides the value kept.
    ViewDisplayCommon.ViewMenuParm = _viewMenu;
    ViewDisplayCommon.DisableInactiveViews(this._limitLineTableVewOn, this._data);
}
public override void Adjust()
{
    base.Adjust();
    if (this._dependencyResolver.Instigator == null)
    {
        return;
    }
    GpsaViewType _viewLoc = (GpsaViewType)this._viewType.Value;
    if (_viewLoc == GpsaViewType.LimitLineTableVew)
    {
        // Turn on Limit Table for this view.
        this._limitLineTableVewOn.Value = true;
    }
    else
    {
        // Turn off/set Limit Table false
        this._limitLineTableVewOn.Value = false;
    }
    // Runs after every adjustment, whether the table was just turned on or off, so the lockout
    // always sees the current state.
    ViewDisplayCommon.LockoutSplitScreenTables(this._data, this._limitLineTableVewOn);
}
}

/// <summary>
/// Same pattern as the limit line table, for the FMT results view state.
/// </summary>
public class FMTViewDepInfo : DataObjDepInfo
{
static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
IBooleanParameter _FmtViewOn;
IEnumParameter _viewType;
IEnumParameter _viewMenu;

public FMTViewDepInfo(IDataDictionary data) : base(data["FmtViewState"], data, _sups)
{
    this._FmtViewOn = this._externalObj as IBooleanParameter;
    this._viewType = data.SafeGet<IEnumParameter>("ViewType");
    this._viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
    ViewDisplayCommon.AddList(this._FmtViewOn, data);
}

public override void FirstChange()
{
    base.FirstChange();
    ViewDisplayCommon.ViewMenuParm = _viewMenu;
    ViewDisplayCommon.DisableInactiveViews(this._FmtViewOn, this._data);
}
public override void Adjust()
{
    base.Adjust();
    if (this._dependencyResolver.Instigator == null)
    {
        return;
    }
    GpsaViewType _viewLoc = (GpsaViewType)this._viewType.Value;
    if (_viewLoc == GpsaViewType.FmtResultsVew)
    {
        // Turn on FMT results for this view.
        this._FmtViewOn.Value = true;
    }
    else
    {
        // Turn off/set FMT results false
        this._FmtViewOn.Value = false;
    }
    ViewDisplayCommon.LockoutSplitScreenTables(this._data, this._FmtViewOn);
}
}

/// <summary>
/// Turns the histogram on for two view types, HistogramVew and DiffSpectrumVew, rather than one.
/// </summary>
public class HistogramViewDepInfo : DataObjDepInfo
{
static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
IBooleanParameter _histogramOn;
IEnumParameter _viewType;
IBooleanParameter _densityResultsState;

public HistogramViewDepInfo(IDataDictionary data) : base(data["HistogramOn"], data, _sups)
{
    this._histogramOn = this._externalObj as IBooleanParameter;
    this._viewType = data.SafeGet<IEnumParameter>("ViewType");
    // SafeGetIfExists allows this parameter to be absent. Each use below is guarded by a null
    // check, so the class also works without a density result.
    this._densityResultsState = data.SafeGetIfExists<IBooleanParameter>("DensityResultState");
    ViewDisplayCommon.AddList(this._histogramOn, data);
}

public override void FirstChange()
{
    base.FirstChange();
    ViewDisplayCommon.DisableInactiveViews(this._histogramOn, this._data);
    if (_densityResultsState != null)
    {
        // Brings the density result state in line with the histogram view once the initial view
        // setup is done.
        ViewDisplayCommon.UpdateResultFromView(this._histogramOn, this._densityResultsState);
    }
}
public override void Adjust()
{
    base.Adjust();
    if (this._dependencyResolver.Instigator == null)
    {
        return;
    }
    GpsaViewType _viewLoc = (GpsaViewType)this._viewType.Value;
    if (_viewLoc == GpsaViewType.HistogramVew || _viewLoc == GpsaViewType.DiffSpectrumVew)
    {
        // Turn on Histogram for this view.
        this._histogramOn.Value = true;
    }
    else
    {
        // Turn off/set Histogram false
        this._histogramOn.Value = false;
    }

     // Runs after the on/off decision, so the density result follows the value just written.
     if (_densityResultsState != null)
    {
        ViewDisplayCommon.UpdateResultFromView(this._histogramOn, this._densityResultsState);
    }
}

}

/// <summary>
/// Same pattern for the amplitude correction table editor state. It turns on only for
/// TableAmpcorView.
/// </summary>
public class AmpCorTableViewDepInfo : DataObjDepInfo
{
static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
IBooleanParameter _ampcorTableVewOn;
IEnumParameter _viewType;
IEnumParameter _viewMenu;

public AmpCorTableViewDepInfo(IDataDictionary data) : base(data["AmpcorTableEditorState"], data, _sups)
{
    this._ampcorTableVewOn = this._externalObj as IBooleanParameter;
    this._viewType = data.SafeGet<IEnumParameter>("ViewType");
    this._viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
    ViewDisplayCommon.AddList(this._ampcorTableVewOn, data);
}

public override void FirstChange()
{
    base.FirstChange();
    ViewDisplayCommon.ViewMenuParm = _viewMenu;
    ViewDisplayCommon.DisableInactiveViews(this._ampcorTableVewOn, this._data);
}
public override void Adjust()
{
    base.Adjust();
    if (this._dependencyResolver.Instigator == null)
    {
        return;
    }
    GpsaViewType _viewLoc = (GpsaViewType)this._viewType.Value;
    if (_viewLoc == GpsaViewType.TableAmpcorView)
    {
        // Turn on Ampcor Table for this view.
        this._ampcorTableVewOn.Value = true;
    }
    else
    {
        // Turn off/set Ampcor Table false
        this._ampcorTableVewOn.Value = false;
    }
    ViewDisplayCommon.LockoutSplitScreenTables(this._data, this._ampcorTableVewOn);
}
}
/// <summary>
/// The multiport adapter counterpart of the amplitude correction table view. It reacts only to
/// TableMPAmpcorView.
/// </summary>
public class MPAdapterAmpCorTableViewDepInfo : DataObjDepInfo
{
static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
IBooleanParameter _mpaAmpcorTableVewOn;
IEnumParameter _viewType;
IEnumParameter _viewMenu;

public MPAdapterAmpCorTableViewDepInfo(IDataDictionary data)
    : base(data["MPAdapterAmpcorTableEditorState"], data, _sups)
{
    this._mpaAmpcorTableVewOn = this._externalObj as IBooleanParameter;
    this._viewType = data.SafeGet<IEnumParameter>("ViewType");
    this._viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
    ViewDisplayCommon.AddList(this._mpaAmpcorTableVewOn, data);
}

public override void FirstChange()
{
    base.FirstChange();
    ViewDisplayCommon.ViewMenuParm = _viewMenu;
    ViewDisplayCommon.DisableInactiveViews(this._mpaAmpcorTableVewOn, this._data);
}
public override void Adjust()
{
    base.Adjust();
    if (this._dependencyResolver.Instigator == null)
    {
        return;
    }
    GpsaViewType _viewLoc = (GpsaViewType)this._viewType.Value;
    if (_viewLoc == GpsaViewType.TableMPAmpcorView)
    {
        // Turn on Ampcor Table for this view.
        this._mpaAmpcorTableVewOn.Value = true;
    }
    else
    {
        // Turn off/set Ampcor Table false
        this._mpaAmpcorTableVewOn.Value = false;
    }
    ViewDisplayCommon.LockoutSplitScreenTables(this._data, this._mpaAmpcorTableVewOn);
}
}

/// <summary>
/// Same on/off pattern for the source calculation view. Unlike the table views, Adjust does not
/// call LockoutSplitScreenTables.
/// </summary>
public class EscOSCalcViewDepInfo : DataObjDepInfo
{
static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
IBooleanParameter _escOSVewOn;
IEnumParameter _viewType;
IEnumParameter _viewMenu;

public EscOSCalcViewDepInfo(IDataDictionary data) : base(data["SourceCalcViewState"], data, _sups)
{
    this._escOSVewOn = this._externalObj as IBooleanParameter;
    this._viewType = data.SafeGet<IEnumParameter>("ViewType");
    this._viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
    ViewDisplayCommon.AddList(this._escOSVewOn, data);
}

public override void FirstChange()
{
    base.FirstChange();
    ViewDisplayCommon.ViewMenuParm = _viewMenu;
    ViewDisplayCommon.DisableInactiveViews(this._escOSVewOn, this._data);
}
public override void Adjust()
{
    base.Adjust();
    if (this._dependencyResolver.Instigator == null)
    {
        return;
    }
    GpsaViewType _viewLoc = (GpsaViewType)this._viewType.Value;
    if (_viewLoc == GpsaViewType.SourceCalcView)
    {
            // Turn on
            this._escOSVewOn.Value = true;
    }
    else
    {
        // Turn off/set false
        this._escOSVewOn.Value = false;
    }
}
}

/// <summary>
/// Same as the source calculation view class, for the select source view state. It also skips the
/// split-screen lockout.
/// </summary>
public class EscSelectSourceViewDepInfo : DataObjDepInfo
{
static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
IBooleanParameter _escSelectSourceOn;
IEnumParameter _viewType;
IEnumParameter _viewMenu;

public EscSelectSourceViewDepInfo(IDataDictionary data) : base(data["SelectSourceViewState"], data, _sups)
{
    this._escSelectSourceOn = this._externalObj as IBooleanParameter;
    this._viewType = data.SafeGet<IEnumParameter>("ViewType");
    this._viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
    ViewDisplayCommon.AddList(this._escSelectSourceOn, data);
}

public override void FirstChange()
{
    base.FirstChange();
    ViewDisplayCommon.ViewMenuParm = _viewMenu;
    ViewDisplayCommon.DisableInactiveViews(this._escSelectSourceOn, this._data);
}
public override void Adjust()
{
    base.Adjust();
    if (this._dependencyResolver.Instigator == null)
    {
        return;
    }
    GpsaViewType _viewLoc = (GpsaViewType)this._viewType.Value;
    if (_viewLoc == GpsaViewType.SelectSourceView)
    {
            // Turn on
            this._escSelectSourceOn.Value = true;
    }
    else
    {
        // Turn off/set false
        this._escSelectSourceOn.Value = false;
    }
}
}



/// <summary>
/// Keeps the reference hue position at least SpectrogramHueUtility.MinimumDeltaForHue above the
/// bottom hue position. The bottom-hue class does the mirror-image job.
/// </summary>
public class SpectrogramRefHueDepInfo : DataObjDepInfo
{
IIntParameter _refHue;
IIntParameter _bottomHue;
/// <summary>
/// Lists the bottom-hue class and the Y scale type class, so this one is adjusted when either of
/// them changes.
/// </summary>
static Type[] _sups = new Type[]
{
    typeof( SpectrogramBottomHueDepInfo ),
    typeof ( YScaleTypeDepInfo )
};

public SpectrogramRefHueDepInfo(IDataDictionary data)
    : base( data["SpectrogramRefHuePosition"], data, _sups)
{
    this._refHue = this._externalObj as IIntParameter;
    this._bottomHue = data.SafeGet<IIntParameter>("SpectrogramBottomHuePosition");
}

/// <summary>
/// Only the spacing rule runs here; base.FirstChange is not called.
/// </summary>
public override void FirstChange()
{
    this.AdjustHuePosition();
}

/// <summary>
/// Only a Y scale type change does anything: the reference hue goes back to its default. Changes
/// coming from the bottom hue leave it alone in Adjust.
/// </summary>
public override void Adjust()
{
    if (base.Instigator is YScaleTypeDepInfo)
    {
            _refHue.Value = _refHue.DefaultValue;
        
    }
}

/// <summary>
/// Moves the reference hue up when it is too close to the bottom hue. Example: ref 50, bottom 45
/// gives delta 5, which is below 10, so ref becomes 55. A delta of exactly 10 is left unchanged,
/// and a negative delta is also raised.
/// </summary>
protected virtual void AdjustHuePosition()
{
    int delta = this._refHue.Value - this._bottomHue.Value;

    // Test for enough of a delta.
    if (delta < SpectrogramHueUtility.MinimumDeltaForHue)
    {
        _refHue.Value = _bottomHue.Value + SpectrogramHueUtility.MinimumDeltaForHue;
    }
}
}

/// <summary>
/// Mirror of the reference hue class. When the gap is too small, it moves the bottom hue down
/// rather than moving the reference up.
/// </summary>
public class SpectrogramBottomHueDepInfo : DataObjDepInfo
{
IIntParameter _refHue;
IIntParameter _bottomHue;
static Type[] _sups = new Type[]
{
    typeof( SpectrogramRefHueDepInfo ),
    typeof ( YScaleTypeDepInfo )
};

public SpectrogramBottomHueDepInfo(IDataDictionary data)
    : base( data["SpectrogramBottomHuePosition"], data, _sups)
{
    this._bottomHue = this._externalObj as IIntParameter;
    this._refHue = data.SafeGet<IIntParameter>("SpectrogramRefHuePosition");
}

public override void FirstChange()
{
    this.AdjustHuePosition();
}

public override void Adjust()
{
    if (base.Instigator is YScaleTypeDepInfo)
    {
            _bottomHue.Value = _bottomHue.DefaultValue;
    }
}

/// <summary>
/// Example: ref 50, bottom 45 gives delta 5, so bottom becomes 40. No lower limit is applied, so a
/// small ref value can push bottom below zero.
/// </summary>
protected virtual void AdjustHuePosition()
{
    int delta = this._refHue.Value - this._bottomHue.Value;

    // Test for enough of a delta.
    if (delta < SpectrogramHueUtility.MinimumDeltaForHue)
    {
        _bottomHue.Value = _refHue.Value - SpectrogramHueUtility.MinimumDeltaForHue;
    }
}
}

/// <summary>
/// Holds the minimum hue gap shared by both spectrogram hue classes. Its value is 10.
/// </summary>
public class SpectrogramHueUtility
{
private const int _minimumDeltaForHue = 10;
public static int MinimumDeltaForHue
{
    get
    {
        return _minimumDeltaForHue;
    }
}
}

/// <summary>
/// Has no dependency types and no overrides, so it only registers the CoupleTraceMarker parameter
/// with the base class.
/// </summary>
public class CoupleTraceMarkerDepInfo : DataObjDepInfo
{
static Type[] _sups = new Type[]
{};

public CoupleTraceMarkerDepInfo(IDataDictionary data) : base(data["CoupleTraceMarker"], data, _sups)
{
}
}

/// <summary>
/// Owns the real x-axis-relative-to-trigger parameter. It uses the base constructor that takes
/// dependency names as strings and no dictionary.
/// </summary>
public class XAxisRelativeToTriggerDepInfo : DataObjDepInfo
{
/// <summary>
/// The same dictionary entry as the external object, fetched again with its boolean type.
/// </summary>
private IBooleanParameter _xrel;
private IBooleanParameter _xrelUi;
static string[] s_sups = new String[]
{
};

public XAxisRelativeToTriggerDepInfo( IDataDictionary dict ) : base( dict.SafeGet<IParameter>("XAxisRelativeToTrigger"), s_sups )
{
    _xrel = dict.SafeGet<IBooleanParameter>("XAxisRelativeToTrigger");
    _xrelUi = dict.SafeGet<IBooleanParameter>("XAxisRelativeToTriggerUi");
}

/// <summary>
/// Copies the real value into the UI copy, but only while the UI copy is enabled. A disabled UI
/// copy keeps its own value.
/// </summary>
public override void FirstChange()
{
    base.FirstChange();
    //Update Ui parameter (all states use this xaxis routine and match all viewMeas channels)
    if(_xrelUi.Enabled)
        _xrelUi.Value = _xrel.Value;
}

/// <summary>
/// Left empty on purpose to override the base: no adjustment happens and base.Adjust is not called.
/// </summary>
public override void Adjust()
{
}
}

/// <summary>
/// Owns the UI copy of the x-axis-relative-to-trigger setting. It enables the UI copy only in zero
/// span and copies its value into the real parameter.
/// </summary>
public class XAxisRelativeToTriggerUiDepInfo : DataObjDepInfo
{
private IBooleanParameter _zspan;
private IBooleanParameter _xrel;
private IBooleanParameter _xrelUi;
private readonly string _disableMessage;
/// <summary>
/// Dependencies given as type names, so zero-span changes and preset events both reach Adjust.
/// </summary>
static string[] s_sups = new String[]
{
    typeof(ZeroSpanDepInfo).Name,
    typeof(PresetEventDepInfo).Name
};

public XAxisRelativeToTriggerUiDepInfo( IDataDictionary dict ) : base( dict.SafeGet<IParameter>("XAxisRelativeToTriggerUi"), s_sups )
{
    _zspan = dict.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
    _xrel = dict.SafeGet<IBooleanParameter>("XAxisRelativeToTrigger");
    _xrelUi = dict.SafeGet<IBooleanParameter>("XAxisRelativeToTriggerUi");
    // The message is looked up once here and given with each enable-state change below.
    _disableMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.xRelUInotAvailable);
}
/// <summary>
/// Copies in the opposite direction from the real parameter's FirstChange: here the UI value is
/// written into the real parameter.
/// </summary>
public override void FirstChange()
{
    base.FirstChange();
    //Update regular parameter (also xaxis routine updates and thus matches all viewMeas channels)
    _xrel.Value = _xrelUi.Value;
}
/// <summary>
/// In zero span it enables the UI copy and then loads the real value into it. Outside zero span the
/// UI value is set to false before the parameter is disabled. It is written only when it is
/// currently true, so a false value causes no extra change.
/// </summary>
public override void Adjust()
{
    var isZeroSpan = this._zspan.Value;
    if (isZeroSpan)
    {
        _xrelUi.SetEnableIfNeeded(true, _disableMessage);
        _xrelUi.Value = _xrel.Value;
    }
    else
    {
        //Disable and clear ui parm (RTOS always clears else error occurs)
        if (this._xrelUi.Value)
            this._xrelUi.Value = false;
        _xrelUi.SetEnableIfNeeded(false, _disableMessage);
    }
}
}

/// <summary>
/// Sets the displayed Y-axis unit to the lin or log unit that matches the scale type. It does this
/// only while no antenna factor is active on the path in use. When an antenna unit is active, the
/// Y-axis unit is not touched here.
/// </summary>
public class YAxisUnitsDepInfo : DataObjDepInfo
{
private IEnumParameter _scaleType;
private IAmplitudeUnitParameter _linUnit;
private IAmplitudeUnitParameter _logUnit;
private IAmplitudeUnitParameter _yaxisUnit;
private IEnumParameter _antennaFactorState;
private IEnumParameter _mpaAntennaFactorState;
private IBooleanParameter _mpAdapterUsed;

/// <summary>
/// _sups is declared at the end of the class. As a static field it is set before any instance, so
/// the base call already sees it.
/// </summary>
public YAxisUnitsDepInfo(IDataDictionary info) : base(info["Y Axis Unit"] as IParameter, info, _sups, typeof(YAxisUnitsDepInfo).Name)
{
    this._yaxisUnit = this._externalObj as IAmplitudeUnitParameter;
    this._scaleType = info["Y Scale Type"] as IEnumParameter;
    this._linUnit = info["LinYAxisUnits"] as IAmplitudeUnitParameter;
    this._logUnit = info["LogYAxisUnits"] as IAmplitudeUnitParameter;
    this._antennaFactorState = info["AmpcorAntennaFactorState"] as IEnumParameter;
    this._mpaAntennaFactorState = info["MPAdapterAmpcorAntennaFactorState"] as IEnumParameter; ;
    this._mpAdapterUsed = info["Multiport Adapter Used"] as IBooleanParameter; ;
}

public override void Adjust()
{
    base.Adjust();

    // A preset or a call with no instigator leaves the unit as it is.
    if(_dependencyResolver.Instigator is PresetEventDepInfo || _dependencyResolver.Instigator == null)
        return;
    // "Multiport Adapter Used" chooses which antenna factor state to check: the regular
    // amplitude-correction one or the multiport adapter one. The lin/log choice is the same in
    // both branches.
    if (!_mpAdapterUsed.Value)
    {
        if ((AntennaUnit)(this._antennaFactorState.Value) == AntennaUnit.none)
        {
            if ((ScaleType)(this._scaleType.Value) == ScaleType.lin)
            {
                this._yaxisUnit.Value = _linUnit.Value;
            }
            else
            {
                this._yaxisUnit.Value = _logUnit.Value;
            }
        }
    }
    else
    {
        if ((AntennaUnit)(this._mpaAntennaFactorState.Value) == AntennaUnit.none)
        {
            if ((ScaleType)(this._scaleType.Value) == ScaleType.lin)
            {
                this._yaxisUnit.Value = _linUnit.Value;
            }
            else
            {
                this._yaxisUnit.Value = _logUnit.Value;
            }
        }
    }
}

/// <summary>
/// The one dependency, given by name, so a Y scale type change starts the lin/log unit selection.
/// </summary>
static string[] _sups =
{
    "YScaleTypeDepInfo"
};
}
/// <summary>
/// Derives AmpcorAntennaFactorState from the correction settings, in order of priority. First comes
/// the antenna unit of the corrections with apply-all on, then the correction group's antenna unit.
/// The result is none when neither is active.
/// </summary>
public class AntennaUnitDepInfo : DataObjDepInfo
{
private IBooleanParameterArray _correctionStates;
private IBooleanParameter _allCorrections;
private IEnumParameter _antennaUnit;
private IEnumParameter _antennaFactorState;
private IBooleanParameter _corrGroupState;
private IEnumParameter _corrGroupAntennaUnit;

/// <summary>
/// Dependencies by name. A change to apply-all, correction state, antenna unit, group state or
/// group antenna unit all cause the factor state to be computed again.
/// </summary>
static string[] _superiors =
{
    "AmpcorApplyCorrections",
    "CorrectionStateDepInfo",
    "AmpcorAntennaUnit",
    "CorrectionGroupStateDepInfo",
    "CorrectionGroupAntennaUnitDepInfo"
};

public AntennaUnitDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("AmpcorAntennaFactorState"), dict, _superiors, typeof(AntennaUnitDepInfo).Name)
{
    this._antennaFactorState = this._externalObj as IEnumParameter;
    this._correctionStates = dict["AmpcorState"] as IBooleanParameterArray;
    this._allCorrections = dict["AmpcorApplyCorrections"] as IBooleanParameter;
    this._antennaUnit = dict["AmpcorAntennaUnit"] as IEnumParameter;
    this._corrGroupState = dict.SafeGet<IBooleanParameter>("AmpcorGroupState");
    this._corrGroupAntennaUnit = dict.SafeGet<IEnumParameter>("AmpcorGroupAntennaUnit");
}
public override void Adjust()
{
    base.Adjust();

    // Only element 0 of the correction state array is checked. Example: apply-all on, state[0] on
    // and unit not none gives that unit, even if the group also has a unit. If state[0] is off but
    // the group is on with a unit, the group's unit is used.
    if (_allCorrections.Value && _correctionStates[0].Value  && !_antennaUnit.Value.Equals(AntennaUnit.none))
    {
        this._antennaFactorState.Value = this._antennaUnit.Value;
    }
    else if (_corrGroupState.Value  && !_corrGroupAntennaUnit.Value.Equals(AntennaUnit.none))
    {
        this._antennaFactorState.Value = this._corrGroupAntennaUnit.Value;
    }
    else
    {
        // Every other case, including a unit of none in both places, resets the state to none.
        // YAxisUnitsDepInfo relies on this value to decide whether it may change the Y-axis unit.
        this._antennaFactorState.Value = AntennaUnit.none;
    }
}
}

/// <summary>
/// The multiport adapter counterpart of AntennaUnitDepInfo. It has no correction-group branch, so
/// the factor state is either the adapter's antenna unit or none.
/// </summary>
public class MPAdapterAntennaUnitDepInfo : DataObjDepInfo
{
    private IBooleanParameterArray _mpaCorrectionStates;
    private IBooleanParameter _mpaAllCorrections;
    private IEnumParameter _mpaAntennaUnit;
    private IEnumParameter _mpaAntennaFactorState;

    static string[] _superiors =
{
    "MPAdapterAmpcorApplyCorrections",
    "MPAdapterCorrectionStateDepInfo",
    "MPAdapterAmpcorAntennaUnit"
};

    public MPAdapterAntennaUnitDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("MPAdapterAmpcorAntennaFactorState"), dict, _superiors, typeof(MPAdapterAntennaUnitDepInfo).Name)
{
    this._mpaAntennaFactorState = this._externalObj as IEnumParameter;
    this._mpaCorrectionStates = dict["MPAdapterAmpcorState"] as IBooleanParameterArray;
    this._mpaAllCorrections = dict["MPAdapterAmpcorApplyCorrections"] as IBooleanParameter;
    this._mpaAntennaUnit = dict["MPAdapterAmpcorAntennaUnit"] as IEnumParameter;
}
public override void Adjust()
    {
        base.Adjust();

        // Same test as the first branch of AntennaUnitDepInfo, using the adapter parameters and
        // element 0 of the adapter correction states.
        if(_mpaAllCorrections.Value && _mpaCorrectionStates[0].Value  && !_mpaAntennaUnit.Value.Equals(AntennaUnit.none))
        {
            this._mpaAntennaFactorState.Value = this._mpaAntennaUnit.Value;
        }
        else
        {
            this._mpaAntennaFactorState.Value = AntennaUnit.none;
        }
    }
}



}
