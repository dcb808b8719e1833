/*
 * Keeps the view menu in step with the view type and with the enhanced display license. The
 * constructor passes the menu parameter to ViewDisplayCommon, whose view switching reads it. With
 * no instigator, and on first change, an enhanced menu choice is reverted when unlicensed, and the
 * span minimum is set. Otherwise the view type chooses the menu value. ViewMenuEnable then turns
 * the trace zoom or zone span state on for the new menu and off for the one being left.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    public class ViewDisplayMenuDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Types handed to the base constructor together with the view menu parameter.
        /// </summary>
        private static Type[] _sups = new Type[] {typeof(ViewTypeDepInfo),
                                                                      typeof(WpfGpsaGateViewSwitchDepInfo)};

        private IEnumParameter _viewMenu;
        private IEnumParameter _viewType;

        public ViewDisplayMenuDepInfo(IDataDictionary data):base(data["ViewMenu"], data, _sups)
        {
            _viewMenu = _externalObj as IEnumParameter;
            _viewType = data.SafeGet<IEnumParameter> ("ViewType");

            // ViewDisplayCommon.DisableInactiveViews casts this parameter's value, so that call
            // depends on this constructor having run first.
            ViewDisplayCommon.ViewMenuParm = _viewMenu;
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            HandleEnhancedDisplayViews();
        }

        public override void Adjust()
        {
            base.Adjust();
            // With no instigator, only the license and span handling runs, and the mapping from
            // view type to menu below is skipped.
            if (_dependencyResolver.Instigator == null)
            {
                HandleEnhancedDisplayViews();
                return;
            }

            // When the UI updates the ViewType, the ViewMenu is set to match it.
            // So when leaving enhanced display measurements, such as RTSA, back to another measurement, the
            // new value of the ViewType is correctly updated to support the correct ViewMenu available.
            switch ((GpsaViewType)_viewType.Value)
            {
                case GpsaViewType.FREQUENCY_TABLE:
                    // Each of the three enhanced view types maps to its own menu only when
                    // licensed; otherwise it maps to NORMAL.
                    if (ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
                    {
                        _viewMenu.Value = GpsaViewMenu.PMB_ZONE_SPAN;
                    }
                    else
                    {
                        _viewMenu.Value = GpsaViewMenu.NORMAL;
                    }
                    break;
                case GpsaViewType.TRACE_VS_TIME:
                    if (ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
                    {
                        _viewMenu.Value = GpsaViewMenu.TRACE_ZOOM;
                    }
                    else
                    {
                        _viewMenu.Value = GpsaViewMenu.NORMAL;
                    }
                    break;
                case GpsaViewType.ZONE_SPAN_TRACE_VS_TIME:
                    if (ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
                    {
                        _viewMenu.Value = GpsaViewMenu.ZONE_SPAN;
                    }
                    else
                    {
                        _viewMenu.Value = GpsaViewMenu.NORMAL;
                    }
                    break;
                case GpsaViewType.AMPLITUDE_PROB_DISTR:
                    _viewMenu.Value = GpsaViewMenu.AMPLITUDE_PROB_DISTR;
                    break;
                default:
                    // Reset the ViewMenu to normal unless coming back from the APD view.
                    if ((GpsaViewType)_viewType.PreviousValue == GpsaViewType.AMPLITUDE_PROB_DISTR)
                    {
                        _viewMenu.Value = GpsaViewMenu.AMPLITUDE_PROB_DISTR;
                    }
                    else
                    {
                        _viewMenu.Value = GpsaViewMenu.NORMAL;
                    }
                    break;
            }
            // Passes both the previous and the new menu, so state can be turned off for the view
            // being left.
            ViewMenuEnable((GpsaViewMenu)_viewMenu.PreviousValue, (GpsaViewMenu)_viewMenu.Value);
            
        }

        private void ViewMenuEnable(GpsaViewMenu prevView, GpsaViewMenu view)
        {
            #region New common
            // State is enabled for the new menu only under the license, and NORMAL enables
            // nothing.
            if (ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
            {
                switch (view)
                {

                    case GpsaViewMenu.NORMAL:
                        break;
                    case GpsaViewMenu.TRACE_ZOOM:
                        StateHelpers.TraceZoomEnable(_data, true);
                        break;
                    case GpsaViewMenu.ZONE_SPAN:
                        StateHelpers.ZoneSpanEnable(_data, true);
                        break;
                }
            }
            #endregion

            // Disabling is done whatever the license: with previous TRACE_ZOOM and new NORMAL,
            // trace zoom is turned off.
            switch (prevView)
            {
                case GpsaViewMenu.TRACE_ZOOM:
                    if (view != GpsaViewMenu.TRACE_ZOOM)
                    {
                        StateHelpers.TraceZoomEnable(_data, false);
                    }
                    break;
                case GpsaViewMenu.ZONE_SPAN:
                    if (view != GpsaViewMenu.ZONE_SPAN)
                    {
                        StateHelpers.ZoneSpanEnable(_data, false);
                    }
                    break;
            }
        }

        private void HandleEnhancedDisplayViews()
        {
            GpsaViewMenu view = (GpsaViewMenu)_viewMenu.Value;
            switch (view)
            {
                case GpsaViewMenu.ZONE_SPAN:
                case GpsaViewMenu.TRACE_ZOOM:
                case GpsaViewMenu.PMB_ZONE_SPAN:
                    // An enhanced menu choice without the license reverts the parameter to its
                    // previous value.
                    if (!ViewDisplayCommon.IsAdvancedDisplayLicensed(_data))
                    {
                        _viewMenu.Value = (GpsaViewMenu)_viewMenu.PreviousValue;
                    }
                    break;
            }

            ViewMenuEnable((GpsaViewMenu)_viewMenu.PreviousValue, view);

            // Zone span raises the span minimum to 10 Hz, and a zero span is then replaced by
            // LastSpan if that is above 10 Hz, or else by 10 Hz. During a recall with both zone
            // span flags on, it returns early. Other menus use the platform "SpanMin" entry, or 0
            // when it is absent.
            if (view == GpsaViewMenu.ZONE_SPAN) // 10 Hz
            {
                ViewDisplayCommon.LockoutZeroSpan(_data, true);
            }
            else
            {
                ViewDisplayCommon.LockoutZeroSpan(_data, false);
            }
        }
    }
}
