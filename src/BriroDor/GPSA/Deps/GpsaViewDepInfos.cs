/*
 * Keeps the GPSA ViewType enum and a set of per-view on/off switches in step with each other, as
 * dependency objects run by a dependency resolver. ViewTypeDepInfo works out ViewType either from
 * ViewMenu, when the menu object started the change, or from the first switch that is on. Each
 * switch object then sets its own switch in Adjust by comparing ViewType with the one view it
 * stands for. In FirstChange, most switch objects call ViewDisplayCommon to turn off views that do
 * not belong to the new one. The objects share parameters through the data dictionary and through
 * static ViewDisplayCommon members such as ViewMenuParm. ViewTypeDepInfo lists the switch types in
 * its type array, and each switch lists ViewTypeDepInfo back.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency info for the ViewType parameter. It sets the view type from the view menu
    /// or from whichever individual view switch is on.
    /// </summary>
    public class ViewTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// ViewType parameter owned by this object. It is the same object passed to the base
        /// constructor and is written only by Adjust.
        /// </summary>
        private IEnumParameter _viewType;
        /// <summary>
        /// Read only when the instigator is ViewDisplayMenuDepInfo. That is the one path where the
        /// menu, not the switches, decides ViewType.
        /// </summary>
        private IEnumParameter _viewMenu;
        /// <summary>
        /// Per-view switches fetched with SafeGet. Adjust reads them in a fixed order, so their
        /// order there sets which view wins when several are on.
        /// </summary>
        private IBooleanParameter _sweptMeasViewOn;
        private IBooleanParameter _peakTableView;
        private IBooleanParameter _markerTableOn;
        private IBooleanParameter _limitLinesTableOn;
        private IBooleanParameter _ampcorTableOn;
        private IBooleanParameter _mpaAmpcorTableOn;
        private IBooleanParameter _escOSOn;
        private IBooleanParameter _zoneSpanOn;
        private IBooleanParameter _spectrogramOn;
        private IBooleanParameter _traceZoomOn;
        private IBooleanParameter _escSelectSourceOn;
        private IBooleanParameter _fmtViewState;
        private IBooleanParameter _histogramOn;
        /// <summary>
        /// Adjust never writes this switch; it only reads it to choose between MAM and
        /// SweptMeasView.
        /// </summary>
        private IBooleanParameter _mamWindow; // Read Only
        /// <summary>
        /// Type list handed to the base constructor. It names the menu, the gate view switch and
        /// every view switch object whose state ViewType must follow.
        /// </summary>
        private static Type[] _sups = {
                                          typeof(ViewDisplayMenuDepInfo),
                                          typeof(WpfGpsaGateViewSwitchDepInfo),
                                          typeof(SweptMeasViewDepInfo),
                                          typeof(PeakTableViewDepInfo),
                                          typeof(AmpCorTableViewDepInfo),
                                          typeof(MPAdapterAmpCorTableViewDepInfo),
                                          typeof(EscOSCalcViewDepInfo),
                                          typeof(LimitLineTableViewDepInfo),
                                          typeof(MarkerTableViewDepInfo),
                                          typeof(SpectrogramViewDepInfo),
                                          typeof(ZoneSpanViewDepInfo),
                                          typeof(TraceZoomViewDepInfo),
                                          typeof(EscSelectSourceViewDepInfo),
                                          typeof(FMTViewDepInfo),
                                          typeof(HistogramViewDepInfo),
                                          typeof(MAMGuiWindowDepInfo)
                                      };

        /// <summary>
        /// Constructor for the ViewType dependency info
        /// </summary>
        /// <param name="data">Data Dictionary that parameters are stored in</param>
        public ViewTypeDepInfo(IDataDictionary data) : base(data["ViewType"], data, _sups)
        {
            // _externalObj is data["ViewType"], the parameter given to the base constructor,
            // viewed as an enum.
            _viewType = _externalObj as IEnumParameter;
            _viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
            _sweptMeasViewOn = data.SafeGet<IBooleanParameter>("SweptMeasViewOn");
            _peakTableView = data.SafeGet<IBooleanParameter>("PeakTableOn");
            _markerTableOn = data.SafeGet<IBooleanParameter>("MarkerTableState");
            _limitLinesTableOn = data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            _ampcorTableOn = data.SafeGet<IBooleanParameter>("AmpcorTableEditorState");
            _mpaAmpcorTableOn = data.SafeGet<IBooleanParameter>("MPAdapterAmpcorTableEditorState");
            _escOSOn = data.SafeGet<IBooleanParameter>("SourceCalcViewState");
            _zoneSpanOn = data.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            _spectrogramOn = data.SafeGet<IBooleanParameter>("SpectrogramViewOn");
            _traceZoomOn = data.SafeGet<IBooleanParameter>("TraceZoom");
            _escSelectSourceOn = data.SafeGet<IBooleanParameter>("SelectSourceViewState");
            // These three are fetched with the indexer and "as", not SafeGet. Adjust tests each of
            // them for null before reading it, which the other switches do not get.
            _fmtViewState = data["FmtViewState"] as IBooleanParameter;
            _histogramOn = data["HistogramOn"] as IBooleanParameter;
            _mamWindow = data["MAMGUIWindow"] as IBooleanParameter;
        }

        /// <summary>
        /// Locks out zero span while the zone span view is the current view type
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Reads the ViewType value that the resolver is about to apply.
            var newViewType = (GpsaViewType)_viewType.Value;
            // Only ZoneSpan passes true to LockoutZeroSpan. Every other view type uses the
            // one-argument overload, so leaving zone span changes the lockout back.
            if (newViewType == GpsaViewType.ZoneSpan)
            {
                ViewDisplayCommon.LockoutZeroSpan(_data, true);
            }
            else
            {
                ViewDisplayCommon.LockoutZeroSpan(_data);
            }
        }

        /// <summary>
        /// Sets the view type from the view menu, or from the first view switch that is on
        /// </summary>
        public override void Adjust()
        {
            // Three paths, tried in order: the menu path, the injector hook, and then the switch
            // scan. Each earlier path returns before the later ones run.
            base.Adjust();

            // With no instigator, ViewType keeps its current value.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // The gate view switch sets ViewType itself, so this object leaves it alone.
            // Instigators are matched by type name here, not by type.
            if (_dependencyResolver.Instigator.Name == typeof(WpfGpsaGateViewSwitchDepInfo).Name)
            {
                return;
            }

            // Menu path. Each menu entry maps to one default view, and views that need the
            // advanced display license fall back to SweptMeasView without it.
            if (_dependencyResolver.Instigator.Name == typeof(ViewDisplayMenuDepInfo).Name)
            {
                //keep track of viewmenu and viewtype wrt license. 
                //viewtype correction is needed if viewMenu = advanced or zonespan
                switch ((GpsaViewMenu)_viewMenu.Value)
                {
                    // Example: ViewMenu = Advanced with the license gives Spectrogram; without the
                    // license it gives SweptMeasView.
                    case GpsaViewMenu.Advanced:
                        {
                            if (ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
                            {
                                _viewType.Value = GpsaViewType.Spectrogram;
                            }
                            else
                            {
                                _viewType.Value = GpsaViewType.SweptMeasView;
                            }
                            break;
                        }

                    case GpsaViewMenu.AnalogModulation:
                        {
                            if (ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
                            {
                                _viewType.Value = GpsaViewType.TraceZoom;
                            }
                            else
                            {
                                _viewType.Value = GpsaViewType.SweptMeasView;
                            }
                            break;
                        }
                    // Example: ViewMenu = ZoneSpan on an unlicensed instrument gives
                    // SweptMeasView, so FirstChange does not lock out zero span.
                    case GpsaViewMenu.ZoneSpan:
                        {
                            if (ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
                            {
                                _viewType.Value = GpsaViewType.ZoneSpan;
                            }
                            else
                            {
                                _viewType.Value = GpsaViewType.SweptMeasView;
                            }
                            break;
                        }
                    // MeasSetup and any menu value not listed above both give SweptMeasView.
                    case GpsaViewMenu.MeasSetup:
                    default:
                        _viewType.Value = GpsaViewType.SweptMeasView;
                        break;
                }
                // Returning here keeps the switch scan below from overriding the view the menu
                // chose.
                return;
            }
            
            ///<remarks>
            ///Added hook for SMR 
            ///</remarks>
            GpsaDataInjector injector = _data.SafeGet<GpsaDataInjector>("GpsaDataInjector");
            // When the injector hook returns true, it has already settled ViewType, and the switch
            // scan is skipped.
            if (injector.ViewTypeDepInfo_AdjustHook(_data))
            {
                return;
            }

            // The first switch that is on wins. Example: with both PeakTableOn and
            // MarkerTableState true, ViewType becomes PeakTable. If no switch is on and
            // MAMGUIWindow is null, ViewType is left unchanged.
            if (_sweptMeasViewOn.Value) _viewType.Value = GpsaViewType.SweptMeasView;
            else if (_peakTableView.Value) _viewType.Value = GpsaViewType.PeakTable;
            else if (_markerTableOn.Value) _viewType.Value = GpsaViewType.MarkerTable;
            else if (_limitLinesTableOn.Value) _viewType.Value = GpsaViewType.LimitLineTable;
            else if (_ampcorTableOn.Value) _viewType.Value = GpsaViewType.Table;
            else if (_mpaAmpcorTableOn.Value) _viewType.Value = GpsaViewType.MPAdapterTable;
            else if (_zoneSpanOn.Value) _viewType.Value = GpsaViewType.ZoneSpan;
            else if (_spectrogramOn.Value) _viewType.Value = GpsaViewType.Spectrogram;
            else if (_traceZoomOn.Value) _viewType.Value = GpsaViewType.TraceZoom;
            else if (_escOSOn.Value) _viewType.Value = GpsaViewType.EscOS;
            else if (_escSelectSourceOn.Value) _viewType.Value = GpsaViewType.EscSelectSource;
            else if (_fmtViewState != null && _fmtViewState.Value) _viewType.Value = GpsaViewType.Fmt;
            else if (_histogramOn != null && _histogramOn.Value) _viewType.Value = GpsaViewType.Histogram;
            else if (_mamWindow != null)
            {
                // MAM is checked last. If MAM is off and the instigator is some other object,
                // ViewType keeps its old value.
                if (_mamWindow.Value) // if mam window is switched on , set viewype to mam
                {
                    _viewType.Value = GpsaViewType.MAM;
                }
                else if (_dependencyResolver.Instigator is MAMGuiWindowDepInfo) //if instigator is mam, set to sweptmeasview
                {
                    _viewType.Value = GpsaViewType.SweptMeasView;
                }
            }
        }
    }

    /// <summary>
    /// Scpi/Gui switch for turning the Swept Meas View on. When turned on, result state is also On.
    /// </summary>
    public class SweptMeasViewDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _sweptMeasViewOn;
        private IEnumParameter _viewType;
        /// <summary>
        /// Result state that tracks this view. It is turned off with the view unless a user-defined
        /// view is active.
        /// </summary>
        private IBooleanParameter _sweptMeasResult;
        /// <summary>
        /// Lists only ViewTypeDepInfo, the parameter this switch follows in Adjust.
        /// </summary>
        private static Type[] _sups = {typeof(ViewTypeDepInfo)};

        public SweptMeasViewDepInfo(IDataDictionary data) : base(data["SweptMeasViewOn"], data, _sups)
        {
            _sweptMeasViewOn = _externalObj as IBooleanParameter;
            _viewType = data.SafeGet<IEnumParameter>("ViewType");
            _sweptMeasResult = data.SafeGet<IBooleanParameter>("SweptMeasResult");
            // Hands the switch to ViewDisplayCommon.AddList, as most view switch objects in this
            // file do before using DisableInactiveViews.
            ViewDisplayCommon.AddList(_sweptMeasViewOn, data);
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Check _sweptMeasViewOn and turn all other views off that are not needed for SweptMeasView.
            ViewDisplayCommon.DisableInactiveViews(_sweptMeasViewOn, _data);
        }

        public override void Adjust()
        {
            base.Adjust();

            //Turn on SweptMeasView if the calling DepInfo is not null and
            //SweptMeasView is the current ViewType.
            if (_dependencyResolver.Instigator == null) return;

            // The switch and its result follow ViewType. Example: ViewType = PeakTable sets
            // SweptMeasViewOn to false and, outside a user view, SweptMeasResult to false.
            var viewType = (GpsaViewType)_viewType.Value;
            if (viewType == GpsaViewType.SweptMeasView)
            {
                _sweptMeasViewOn.Value = true;
                _sweptMeasResult.Value = true;
            }
            else
            {
                _sweptMeasViewOn.Value = false;

                //Don't turn off result for user-defined views
                if(!ViewUtil.IsUserView())
                    _sweptMeasResult.Value = false;
            }
        }
    }

    /// <summary>
    /// Keeps PeakTableOn equal to "ViewType is PeakTable" and keeps PeakTableState in line through
    /// UpdateResultFromView. Both methods do nothing while DisplayEnable is false.
    /// </summary>
    public class PeakTableViewDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Protected, so derived types can read the switch and the DisplayEnable flag.
        /// </summary>
        protected IBooleanParameter _peakTableViewOn;
        private IEnumParameter _viewType;
        private IEnumParameter _viewMenu;
        private IBooleanParameter _peakTableState;
        /// <summary>
        /// Besides ViewTypeDepInfo and the gate switch, this list also names
        /// WpfSimpleViewSwitchDepInfo.
        /// </summary>
        private static Type[] _sups = { typeof(ViewTypeDepInfo), typeof(WpfGpsaGateViewSwitchDepInfo), typeof(WpfSimpleViewSwitchDepInfo)};
        private IMeasurementInfo _measurementInfo;
        protected IBooleanParameter _displayEnable;

        public PeakTableViewDepInfo(IDataDictionary data, IMeasurementInfo measInfo) : base(data["PeakTableOn"], data, _sups)
        {
            _measurementInfo = measInfo;
            _peakTableViewOn = _externalObj as IBooleanParameter;
            _viewType = data.SafeGet<IEnumParameter>("ViewType");
            _viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
            // Result parameter kept in line with the view switch through UpdateResultFromView.
            _peakTableState = data.SafeGet<IBooleanParameter>("PeakTableState");

            // DisplayEnable lives in the system data service, not the measurement dictionary. When
            // no service exists, the constructor returns before AddList.
            var sysDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (sysDataService == null) return;
            _displayEnable = (sysDataService["DisplayEnable"]) as IBooleanParameter;
            ViewDisplayCommon.AddList(_peakTableViewOn, data);
        }

        public override void FirstChange()
        {
            // While the display is disabled, the whole first-change step is skipped, including
            // base.FirstChange.
            if(!_displayEnable.Value) return;
            base.FirstChange();
            // Sets the shared static ViewMenuParm before DisableInactiveViews, which runs right
            // after.
            ViewDisplayCommon.ViewMenuParm = _viewMenu;
            ViewDisplayCommon.DisableInactiveViews(_peakTableViewOn, _data);
            // Carries the new view state over to PeakTableState.
            ViewDisplayCommon.UpdateResultFromView(_peakTableViewOn, _peakTableState);
        }

        public override void Adjust()
        {
            if(!_displayEnable.Value) return;

            base.Adjust();
            var viewType = (GpsaViewType)_viewType.Value;
            // The switch is fully derived from ViewType. Example: ViewType = MarkerTable makes
            // PeakTableOn false.
            if(viewType == GpsaViewType.PeakTable) _peakTableViewOn.Value = true;
            else _peakTableViewOn.Value = false;

            // Called after the switch is set, so the lockout sees the final value.
            ViewDisplayCommon.LockoutSplitScreenTables(_data, _peakTableViewOn);

            // Update the Peak Table results if the view is changed
            ViewDisplayCommon.UpdateResultFromView(_peakTableViewOn, _peakTableState);

            // In a user-defined view the switch is left in place but disabled, so it cannot be
            // changed.
            if (ViewUtil.IsUserView())
            {
                _peakTableViewOn.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Works like PeakTableViewDepInfo for the marker table, with MarkerTableState as the switch
    /// and MarkerTableResult as its result.
    /// </summary>
    public class MarkerTableViewDepInfo : DataObjDepInfo
    {
        protected IBooleanParameter _markerTableViewOn;
        private IEnumParameter _viewType;
        private IEnumParameter _viewMenu;
        private static Type[] _sups = { typeof(ViewTypeDepInfo), typeof(WpfGpsaGateViewSwitchDepInfo), typeof(WpfSimpleViewSwitchDepInfo)};
        private IMeasurementInfo _measurementInfo;
        protected IBooleanParameter _displayEnable;
        private IBooleanParameter _markerTableResults;

        public MarkerTableViewDepInfo(IDataDictionary data, IMeasurementInfo measInfo) : base(data["MarkerTableState"], data, _sups)
        {
            _measurementInfo = measInfo;
            _markerTableViewOn = _externalObj as IBooleanParameter;
            _viewType = data.SafeGet<IEnumParameter>("ViewType");
            _viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
            // Result that follows the marker table view.
            _markerTableResults = _data.SafeGet<IBooleanParameter>("MarkerTableResult");

            var sysDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (sysDataService == null) return;
            _displayEnable = (sysDataService["DisplayEnable"]) as IBooleanParameter;
            ViewDisplayCommon.AddList(_markerTableViewOn, data);
        }

        public override void FirstChange()
        {
            // While DisplayEnable is false, this first-change step is skipped entirely.
            if(!_displayEnable.Value) return;
            base.FirstChange();
            ViewDisplayCommon.ViewMenuParm = _viewMenu;
            ViewDisplayCommon.DisableInactiveViews(_markerTableViewOn, _data);
            ViewDisplayCommon.UpdateResultFromView(_markerTableViewOn, _markerTableResults);
        }

        public override void Adjust()
        {
            if(!_displayEnable.Value) return;
            base.Adjust();

            var viewType = (GpsaViewType)_viewType.Value;

            // Unlike the peak table, the result is set on here before UpdateResultFromView runs.
            if(viewType == GpsaViewType.MarkerTable)
            {
                _markerTableViewOn.Value = true;
                _markerTableResults.Value = true;
            }
            else _markerTableViewOn.Value = false;

            // Runs after the switch value is final for this pass.
            ViewDisplayCommon.LockoutSplitScreenTables(_data, _markerTableViewOn);
            
            // Update the Marker Table results if the view is changed
            ViewDisplayCommon.UpdateResultFromView(_markerTableViewOn, _markerTableResults);

            // In a user-defined view the switch stays as computed but is disabled.
            if (ViewUtil.IsUserView())
            {
                _markerTableViewOn.Enabled = false;
            }
        }
    }
 
    /* MAM RCM DepInfo */
    class MAMGuiWindowDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// MAMGUIWindow switch. ViewTypeDepInfo reads it as the last choice in its scan.
        /// </summary>
        private IBooleanParameter _mamVewOn;
        private IEnumParameter _viewType;
        private IEnumParameter _viewMenu;
        /// <summary>
        /// Besides ViewTypeDepInfo, this list also names the gate view switch.
        /// </summary>
        private static Type[] _sups = { typeof(ViewTypeDepInfo), typeof(WpfGpsaGateViewSwitchDepInfo) };
        public MAMGuiWindowDepInfo(IDataDictionary data) : base(data["MAMGUIWindow"], data, _sups)
        {
            _mamVewOn = _externalObj as IBooleanParameter;
            _viewType = data.SafeGet<IEnumParameter>("ViewType");
            _viewMenu = data.SafeGet<IEnumParameter>("ViewMenu");
            ViewDisplayCommon.AddList(_mamVewOn, data);
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // Sets the shared static ViewMenuParm, then turns off the views that do not belong
            // with the MAM window.
            ViewDisplayCommon.ViewMenuParm = _viewMenu;
            ViewDisplayCommon.DisableInactiveViews(_mamVewOn, _data);
        }
        public override void Adjust()
        {
            base.Adjust();
            // With no instigator, the switch keeps its value.
            if (_dependencyResolver.Instigator == null) return;
            var viewType = (GpsaViewType)_viewType.Value;
            // The switch is on exactly when ViewType is MAM.
            if (viewType == GpsaViewType.MAM) _mamVewOn.Value = true;
            else _mamVewOn.Value = false;

            ViewDisplayCommon.LockoutSplitScreenTables(_data, _mamVewOn);

            if (ViewUtil.IsUserView())
            {
                _mamVewOn.Enabled = false;
            }
        }
    }


    /// <summary>
    /// Gpsa Specific Check For Display
    /// 
    /// </summary>
    public class SpectrogramResultDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passes a null type array and the name "SpectrogramResultState" to the base, with no
        /// logic of its own.
        /// </summary>
        public SpectrogramResultDepInfo(IDataDictionary data) : base(data.SafeGet<IParameter>("SpectrogramResultState"), data, (string[])null, "SpectrogramResultState") { }
    }


    /// <summary>
    /// Switches for changing the Spectrogram View on and off. Turning this on will
    /// also turn the Spectrogram result on.
    /// </summary>
    public class SpectrogramViewDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _spectrogramViewOn;
        /// <summary>
        /// Result kept in line with the view switch by UpdateResultFromView in both FirstChange and
        /// Adjust.
        /// </summary>
        private IBooleanParameter _spectrogramResultOn;
        private static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
        /// <summary>
        /// Injector whose hook decides in Adjust whether the spectrogram view is switched on.
        /// </summary>
        private GpsaDataInjector _gpsaDataInjector;

        public SpectrogramViewDepInfo(IDataDictionary data) : base(data["SpectrogramViewOn"], data, _sups)
        {
            _spectrogramViewOn = _externalObj as IBooleanParameter;
            _spectrogramResultOn = data.SafeGet<IBooleanParameter>("SpectrogramResultState");
            // Added to the ViewDisplayCommon list that DisableInactiveViews uses.
            ViewDisplayCommon.AddList(_spectrogramViewOn, data);
            _gpsaDataInjector = _data.SafeGet<GpsaDataInjector>("GpsaDataInjector");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // License available?
            if (!ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
            {
                _spectrogramViewOn.Value = false; 
                return;
            }

            // Check _spectrogramViewOn and turn all other views off that are not needed for Spectrogram.
            //  This call will turn off RBW Span Lock which must be done before 
            // setting Trace Display.
            ViewDisplayCommon.DisableInactiveViews(_spectrogramViewOn, _data);
          
            // Update Trace State
            if (_spectrogramViewOn.Value) SetupSpectrogramView();

            // Update Result setting based on View setting
            ViewDisplayCommon.UpdateResultFromView(_spectrogramViewOn, _spectrogramResultOn);
        }

        
        /// <summary>
        /// The injector hook decides the outcome. True turns the view on and sets up its trace.
        /// False turns the switch off if it was on. The result then follows the switch.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // Use injector to override default code when in SMR mode
            bool displayStateChanged = _gpsaDataInjector.SpectrogramViewDepInfo_AdjustHook(_data);
            if (displayStateChanged)
            {
                _spectrogramViewOn.Value = true;
                SetupSpectrogramView();
            }
            else if (_spectrogramViewOn.Value)
            {
                _spectrogramViewOn.Value = false;
            }

            // Update Result setting based on View setting
            ViewDisplayCommon.UpdateResultFromView(_spectrogramViewOn, _spectrogramResultOn);
        }

        /// <summary>
        /// Turns on Update and Display for the trace stored in TraceNumberDisplayTraces[0].
        /// Example: if that entry is 2, Trace Update[2] and Trace Display[2] are both set true, and
        /// each is written only if it is not already true.
        /// </summary>
        private void SetupSpectrogramView()
        {
            var tracesToUpdate = _data.SafeGet<IBooleanParameterArray>("Trace Update");
            var tracesToDisplay = _data.SafeGet<IBooleanParameterArray>("Trace Display");
            var currentDisplayTracesRef = _data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            // Entry 0 of TraceNumberDisplayTraces; PowergramViewDepInfo uses entry 1.
            var currentDisplayTrace = currentDisplayTracesRef[0].Value;
            if (!tracesToUpdate[currentDisplayTrace].Value) tracesToUpdate[currentDisplayTrace].Value = true;
            if (!tracesToDisplay[currentDisplayTrace].Value) tracesToDisplay[currentDisplayTrace].Value = true;
        }
    }

    /// <summary>
    /// Dependency switches for changing the Power Graph View
    /// </summary>
    public class PowergramViewDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _powergramViewOn;
        private static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };

        /// <summary>
        /// Works on the PvtPowergram switch. It does not call AddList or DisableInactiveViews and
        /// does not read ViewType.
        /// </summary>
        public PowergramViewDepInfo(IDataDictionary data) : base(data["PvtPowergram"], data, _sups)
        {
            _powergramViewOn = _externalObj as IBooleanParameter;
        }

        public override void FirstChange()
        {
            // Both FirstChange and Adjust only set up the trace while the switch is on. Neither
            // method ever turns the switch off.
            base.FirstChange();
            //if state ON, SetupPowergramView();
            if (_powergramViewOn.Value) SetupPowergramView();
        }


        /// <summary>
        /// Unlike the other switch objects, there is no instigator check here, so the setup also
        /// runs when no instigator is set.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            //if state ON, SetupPowergramView();

            if (_powergramViewOn.Value) SetupPowergramView();
        }

        /// <summary>
        /// Same steps as SetupSpectrogramView, but with the trace index taken from
        /// TraceNumberDisplayTraces[1].
        /// </summary>
        private void SetupPowergramView()
        {
            var tracesToUpdate = _data.SafeGet<IBooleanParameterArray>("Trace Update");
            var tracesToDisplay = _data.SafeGet<IBooleanParameterArray>("Trace Display");
            var currentDisplayTracesRef = _data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            var currentDisplayTrace = currentDisplayTracesRef[1].Value;
            if (!tracesToUpdate[currentDisplayTrace].Value) tracesToUpdate[currentDisplayTrace].Value = true;
            if (!tracesToDisplay[currentDisplayTrace].Value) tracesToDisplay[currentDisplayTrace].Value = true;
        }
    }

    /// <summary>
    /// Switches for changing the Zone Span View Detailed on and off. 
    /// </summary>
    public class ZoneSpanViewDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _zoneSpanVewOn;
        private IEnumParameter _viewType;
        /// <summary>
        /// Set true whenever zone span is newly entered, and cleared whenever ViewType leaves
        /// ZoneSpan.
        /// </summary>
        private IBooleanParameter _initialZoneSpanViewSwitch;
        /// <summary>
        /// Names of instigator types, taken from the dictionary, that count as a fresh switch into
        /// zone span in Adjust.
        /// </summary>
        private System.Collections.Generic.List<string> _zoneSpanViewInstigators;
        private static Type[] _sups = new Type[] { typeof(ViewTypeDepInfo) };
        public ZoneSpanViewDepInfo(IDataDictionary data) : base(data["ZoneSpanViewOn"], data, _sups)
        {
            _zoneSpanVewOn = _externalObj as IBooleanParameter;
            _viewType = data.SafeGet<IEnumParameter>("ViewType");

            _initialZoneSpanViewSwitch = data.SafeGet<IBooleanParameter>("InitialZoneSpanViewSwitch");
            _zoneSpanViewInstigators = data.SafeGet<List<string>>("ZoneSpanViewInstigators");

            ViewDisplayCommon.AddList(_zoneSpanVewOn, data);
        }

        /// <summary>
        /// Builds a new list of four type names: ViewTypeDepInfo, ViewDisplayMenuDepInfo,
        /// ZoneSpanViewDepInfo and WpfGpsaGateViewSwitchDepInfo.
        /// </summary>
        public static List<string> GetZoneSpanViewInstigators()
        {
            List<string> zoneSpanViewInstigators = new List<string>();
            zoneSpanViewInstigators.Add(typeof(ViewTypeDepInfo).Name);
            zoneSpanViewInstigators.Add(typeof(ViewDisplayMenuDepInfo).Name);
            zoneSpanViewInstigators.Add(typeof(ZoneSpanViewDepInfo).Name);
            zoneSpanViewInstigators.Add(typeof(WpfGpsaGateViewSwitchDepInfo).Name);
            return zoneSpanViewInstigators;
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // Without the advanced display license, the switch is forced off before any other view
            // is disabled.
            if (!ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
            {
                _zoneSpanVewOn.Value = false;
                return;
            }

            // A zone span switch that is already on counts as an initial switch.
            if (_zoneSpanVewOn.Value)
            {
                _initialZoneSpanViewSwitch.Value = true;
            }
            // Check _zoneSpanVewOn and turn all other views off that are not needed for Zone Span.
            ViewDisplayCommon.DisableInactiveViews(_zoneSpanVewOn, _data);
        }

        
        public override void Adjust()
        {
            base.Adjust();

            //Update the Zone Span View if the calling DepInfo is not null.
            if (_dependencyResolver.Instigator == null) return;
            // Compared by name against _zoneSpanViewInstigators.
            var instigatorName = _dependencyResolver.Instigator.Name;

            var viewType = (GpsaViewType)_viewType.Value;

            if (viewType == GpsaViewType.ZoneSpan)
            {
                // Example: ViewType = ZoneSpan, the instigator is ViewDisplayMenuDepInfo and the
                // switch was off, so the initial flag is set. If the switch was already on, the
                // flag is left as it was.
                if (_zoneSpanViewInstigators.Contains(instigatorName) && !_zoneSpanVewOn.Value)
                {
                    _initialZoneSpanViewSwitch.Value = true;
                }
                _zoneSpanVewOn.Value = true;
            }
            else
            {
                // Leaving zone span clears both the switch and the initial flag.
                _zoneSpanVewOn.Value = false;
                _initialZoneSpanViewSwitch.Value = false;
            }
        }
    }
}
