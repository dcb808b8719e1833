using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Static helpers shared by the view dependencies. The view menu parameter is held statically
    /// and set by ViewDisplayMenuDepInfo; it must be set before DisableInactiveViews takes its
    /// non-View-On path.
    /// </summary>
    public class ViewDisplayCommon
    {
        private static IEnumParameter _menuView;

        public static IEnumParameter ViewMenuParm
        {
              set
              {
                  _menuView = value;
              }
        }
      
        /// <summary>
        /// Registers a view's on/off flag once; adding the same flag again does nothing.
        /// </summary>
        public static void AddList(IBooleanParameter viewOnBoolean, IDataDictionary data)
        {
            List<IBooleanParameter> _viewList = data.SafeGet<List<IBooleanParameter>>("ViewList");

            if (!_viewList.Contains(viewOnBoolean))
            {
                _viewList.Add(viewOnBoolean);
            }
        }

        /// <summary>
        /// Turns off every registered view except the one given.
        /// </summary>
        public static void DisableInactiveViews(IBooleanParameter firstChangeView, IDataDictionary data)
        {
            List<string> tempKeyList = new List<string>();
             tempKeyList.Add(firstChangeView.Key);
             DisableInactiveViews(firstChangeView, tempKeyList, data);
        }

        public static void DisableInactiveViews(IBooleanParameter firstChangeView, List<string> keyListToIgnore, IDataDictionary data)
        {
            List<IBooleanParameter> _viewList = data.SafeGet<List<IBooleanParameter>>("ViewList");

            // When the View On button is pressed, every other view not in the ignore list is
            // switched off.
            if (firstChangeView.Value) //users chose the View On button
            {
                foreach (IBooleanParameter vw in _viewList)
                {
                    //don't turn off the current view or other views that we want to ignore
                    if (!keyListToIgnore.Contains(vw.Key))
                    {  
                        vw.Value = false;
                    }
                }
            }
            else // users chose a different ViewMenu (not the View On button)
            {
                // Menu values with no case here fall back to the swept measurement view.
                string key = "SweptMeasViewOn";
                GpsaViewMenu viewMenu = (GpsaViewMenu)_menuView.Value;
                switch (viewMenu)
                {
                    case GpsaViewMenu.NORMAL:
                        key = "SweptMeasViewOn"; //change to meas view
                        break;
                    case GpsaViewMenu.TRACE_ZOOM:
                        key = "TraceZoom"; 
                        break;
                    case GpsaViewMenu.PMB_ZONE_SPAN:
                        key = "SpectrogramViewOn"; //change to spectrogram (prev. waterfall)
                        break;
                    case GpsaViewMenu.ZONE_SPAN:
                        key = "ZoneSpanViewOn";
                        break;
                    case GpsaViewMenu.AMPLITUDE_PROB_DISTR:
                        key = "HistogramOn";
                        break;                    
                }

                //make sure that the other views are turned off and the current one is now they are only checking the radio button
                foreach (IBooleanParameter vw in _viewList)
                {
                    if (vw.Key == key)
                    {
                        vw.Value = true;
                    }
                    else
                    {
                        vw.Value = false;
                    }
                }
            }   
            
            //update resultview
            foreach (IBooleanParameter v in _viewList)
            {
                if (v.Key == "TraceZoom")
                {
                    IBooleanParameter traceZoomState = data.SafeGet<IBooleanParameter>("TraceZoomState");
                    traceZoomState.Value = v.Value;
                }
            }

            // LockUp Span and ZeroSpan. 
            // Since the zone span is ONLY activated through the keypad or recall we don't need to disable
            // Zone span zero span button here.
            bool zoneSpanView = false;

            foreach (IBooleanParameter vw in _viewList)
            {
                if (vw.Key == "ZoneSpanViewOn")
                {
                    if (vw.Value)
                    {
                        zoneSpanView = true;
                    }
                }
            }
            // Runs on both paths so the span minimum always follows whether the zone span view is
            // on.
            LockoutZeroSpan(data, zoneSpanView);
        }

        /// <summary>
        /// Split screen stays enabled for every view type except the three table and time views.
        /// Those three allow it only when the gate view is on and the UI is not the normal UI.
        /// </summary>
        public static void LockoutSplitScreenTables(IDataDictionary data, IBooleanParameter splitScreenBool)
        {
            IEnumParameter viewType = data.SafeGet<IEnumParameter>("ViewType");
            GpsaViewType currentView = (GpsaViewType)viewType.Value;
            IBooleanParameter gateView = data.SafeGet<IBooleanParameter>("GateView");

            switch (currentView)
            {
                case GpsaViewType.FREQUENCY_TABLE:
                    if (!gateView.Value)
                    {
                        splitScreenBool.Enabled = false;
                    }
                    else if (EnumUtils.CurrentUiType.Equals(UiType.Normal_UI))
                    {
                        splitScreenBool.Enabled = false;
                    }
                    else
                    {
                        splitScreenBool.Enabled = true;
                    }
                    break;
                case GpsaViewType.TRACE_VS_TIME:
                    if (!gateView.Value)
                    {
                        splitScreenBool.Enabled = false;
                    }
                    else if (EnumUtils.CurrentUiType.Equals(UiType.Normal_UI))
                    {
                        splitScreenBool.Enabled = false;
                    }
                    else
                    {
                        splitScreenBool.Enabled = true;
                    }
                    break;
                case GpsaViewType.ZONE_SPAN_TRACE_VS_TIME:
                    if (!gateView.Value)
                    {
                        splitScreenBool.Enabled = false;
                    }
                    else if (EnumUtils.CurrentUiType.Equals(UiType.Normal_UI))
                    {
                        splitScreenBool.Enabled = false;
                    }
                    else
                    {
                        splitScreenBool.Enabled = true;
                    }
                    break;
                default:
                    splitScreenBool.Enabled = true;
                    break; 
            }
        }

        
        //------------------------------------------------------
        // This method sets the minimum span when on the
        // Zone Span view (10 Hz) or the platform minimum otherwise.
        //------------------------------------------------------
        public static void LockoutZeroSpan(IDataDictionary data, bool isZoneSpan = false) // Necessary because meas views handle ZeroSpan
        {
            IFrequencyParameter span = data.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter oldSpan = data.SafeGet<IFrequencyParameter>("LastSpan");

            IBooleanParameter recall = data.SafeGet<IBooleanParameter>("Recall");

            // In zone span, zero span is not allowed. A zero span is replaced by the last span if
            // that was above 10 Hz, otherwise by 10 Hz, and the lockout flag is set.
            if (isZoneSpan) // Zone Span
            {
                if (recall.Value)
                {
                    IBooleanParameter zoneSpanViewOn = data.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
                    IBooleanParameter zoneSpanMeasOn = data.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");

                    // During a recall with both zone span flags already on, the span is left
                    // exactly as recalled, including its minimum.
                    if (zoneSpanViewOn.Value && zoneSpanMeasOn.Value)
                    {
                        return; // Do nothing, we have reset everything.
                    }
                }
                else
                {
                    if (span.Value == 0.0)
                    {
                        if (oldSpan.Value > 10.0)
                        {
                            span.Value = oldSpan.Value;
                        }
                        else
                        {
                            span.Value = 10.0;
                        }
                        IBooleanParameter zoneSpanZeroSpanLockoutOn = data.SafeGet<IBooleanParameter>("ZoneSpanZeroSpanLockout");
                        zoneSpanZeroSpanLockoutOn.Value = true;
                    }
                }
                // Applied after any span replacement, so the minimum becomes 10 Hz.
                span.MinValue = 10.0;
            }
            else // Non-zone Span
            {
                Hashtable _platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

                // Outside zone span the minimum comes from the platform database, or 0 when no
                // entry exists.
                if (_platformDatabase["SpanMin"] != null)
                {
                    span.MinValue = (double)_platformDatabase["SpanMin"];
                }
                else span.MinValue = 0;
            }
            
        }

        /// <summary>
        /// Enhanced display views are available when the feature is licensed or the injector
        /// reports them as always available. A missing injector counts as not always available.
        /// </summary>
        public static bool IsAdvancedDisplayLicensed(IDataDictionary data)
        {

            bool isAdvDisplayLicensed = false;

            // EnhancedDisplayPackage feature check - this is needed for all models.
            // The feature license check can also be overridden by the EnhancedDisplayAlwaysAvailable setting.
            bool isEnhancedDispPackageLicensed = LicenseUtil.IsFeatureLicensed("EnhancedDisplayPackage");
            bool isEnhancedDispAlwaysAvail = false;
            GpsaDataInjector gpsaDataInjector = data["GpsaDataInjector"] as GpsaDataInjector;
            if (gpsaDataInjector != null)
            {
                isEnhancedDispAlwaysAvail = gpsaDataInjector.IsEnhancedDisplayAlwaysAvailable();

            }

            if (isEnhancedDispPackageLicensed || isEnhancedDispAlwaysAvail)
            {
                isAdvDisplayLicensed = true;
            }

            return isAdvDisplayLicensed;
        }

        /// <summary>
        /// User views are skipped here and updated separately after load.
        /// </summary>
        public static void UpdateResultFromView(IBooleanParameter view, IBooleanParameter result)
        {
            // For user Views don't update since those are updated separately
            // in a postload dependencies
            // Saving and recalling data doesn't take place in a change pass
            // so postload is the only way to properly accommodate user views.
            // Not needed for MSMT since measurement keys are not found on result.
            if (!ViewUtil.IsUserView())
            {
                result.Value = view.Value;
            }
        }
    }
}
