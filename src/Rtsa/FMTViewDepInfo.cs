/*
 * Keeps the FMT view flag and the other view flags consistent. On FirstChange the view-menu
 * parameter is stored in ViewDisplayCommon, then DisableInactiveViews runs. If FMT was turned on,
 * that leaves only the FMT flag on. If FMT was turned off, it turns on the one flag that matches
 * the current view menu. Both paths then tell ViewDisplayCommon whether to lock out zero span.
 * Adjust later re-derives the FMT flag from the view type, but only when the dependency resolver
 * reports an instigator.
 */
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.Rtsa
{
	public class FMTViewDepInfo : DataObjDepInfo
	{
        private IBooleanParameter m_FmtViewOn;        // External parameter
        private IEnumParameter m_viewType;
        private IEnumParameter m_viewMenu;
        private IBooleanParameter _traceZoomState;

        /// <summary>
        /// Dependency names passed to the base constructor; the single entry is ViewTypeDepInfo.
        /// </summary>
        private static string[] m_sups = new string[]
		{
			"ViewTypeDepInfo"
		};

		public FMTViewDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IParameter>("FmtViewState"), data, m_sups, "FMTViewDepInfo")
		{
            // The FmtViewState parameter handed to the base is read back as the boolean FMT flag;
            // the cast yields null if it is not a boolean parameter.
            m_FmtViewOn = _externalObj as IBooleanParameter;
            m_viewType = data.SafeGet<IEnumParameter>("ViewType");
            m_viewMenu = data.SafeGet<IEnumParameter>("RtsaViewMenu");
            _traceZoomState = data.SafeGet<IBooleanParameter>("TraceZoomState");

            ViewDisplayCommon.AddList(m_FmtViewOn, data);
        }

        /// <summary>
        /// Makes the view flags in the dictionary's "ViewList" mutually exclusive around
        /// firstChangeView, and afterwards sets the zero-span lockout from the resulting state of
        /// the list.
        /// </summary>
        private void DisableInactiveViews(IBooleanParameter firstChangeView, IDataDictionary data)
        {
            var list = data.SafeGet<List<IBooleanParameter>>("ViewList");

            if (firstChangeView.Value)
            {
                foreach (var otherView in list)
                {
                    // Flags are matched by Key, so the FMT flag itself stays on while every other
                    // entry is cleared.
                    if (otherView.Key != firstChangeView.Key)
                    {
                        otherView.Value = false;
                    }
                }
            }
            else
            {
                // Fallback key for menu values with no case below, such as HistAndSpectrum, which
                // therefore brings the histogram flag on.
                var newKey = "HistogramOn";

                // These should be 1-1 with the RtsaViewMenu enum.
                switch ((RtsaViewMenu)m_viewMenu.Value)
                {
                    case RtsaViewMenu.SpectrumViewType:
                        newKey = "TraceZoom"; // FMT needs a temporary view that is not displayed.
                        break;
                    case RtsaViewMenu.SpectrogramViewOn:
                        newKey = "SpectrogramViewOn";
                        break;
                    case RtsaViewMenu.HistSpecSpectrogramOn:
                        newKey = "HistSpecSpectrogramOn";
                        break;
                    case RtsaViewMenu.ZoneSpanViewOn:
                        newKey = "ZoneSpanViewOn";
                        break;
                    case RtsaViewMenu.PvtOn:
                        newKey = "PvtOn";
                        break;
                    case RtsaViewMenu.PvtRTSOn:
                        newKey = "PvtRTSOn";
                        break;
                    case RtsaViewMenu.PvtRTSSpecOn:
                        newKey = "PvtRTSSpecOn";
                        break;
                    case RtsaViewMenu.PowergramViewOn:
                        newKey = "PowergramViewOn";
                        break;
                    case RtsaViewMenu.PvtRTSSpecPowOn:
                        newKey = "PvtRTSSpecPowOn";
                        break;
                    case RtsaViewMenu.MultigramViewOn:
                        newKey = "MultigramViewOn";
                        break;
                    case RtsaViewMenu.SpecVsView:
                        newKey = "SweptMeasViewOn";
                        break;
                    case RtsaViewMenu.PeakTable:
                        newKey = "PeakTableOn";
                        break;
                    case RtsaViewMenu.MarkerTable:
                        newKey = "MarkerTableState";
                        break;
                }

                // Example: with the menu on PvtRTSOn, newKey is PvtRTSOn, so that flag becomes
                // true and every other flag, including the FMT one, becomes false; if no entry
                // carries newKey, all flags end up off.
                foreach (var otherView in list)
                {
                    if (otherView.Key == newKey)
                    {
                        otherView.Value = true;
                    }
                    else
                    {
                        otherView.Value = false;
                    }
                }
            }

            // The flag depends on whether the zone span view in the list is on.
            var enable = false;
            // Rules for enabling/disabling Zero Span.
            foreach (var otherView in list)
            {
                // Example: after the menu led to ZoneSpanViewOn, the loop finds that flag on and
                // passes true; any other outcome passes false.
                if (otherView.Key == "ZoneSpanViewOn" && otherView.Value)
                {
                    enable = true;
                }
            }

            ViewDisplayCommon.LockoutZeroSpan(data, enable);
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Stores the menu parameter in a static slot shared through ViewDisplayCommon before
            // any view flag is switched.
            ViewDisplayCommon.ViewMenuParm = m_viewMenu;
            DisableInactiveViews(m_FmtViewOn, _data);
        }

        // It is assumed this is only reached through the check box being Checked or UnChecked
        // This should only reset the Fmt state if the viewType is set away from FMT, and not when we intentionally jump the view to display results.
        // Otherwise we cannot preference a view when we turn Fmt 
        public override void Adjust()
        {
            base.Adjust();
            
            // The FMT flag is re-derived only when the resolver reports an instigating change;
            // otherwise it keeps its value.
            if(_dependencyResolver.Instigator == null)
                return;

            // Example: view type MeasFastTop10 sets the flag true; any other view type, such as
            // SpectrumMeas, sets it false, after which RtsaViewTypeDepInfo.Adjust no longer
            // returns early.
            var viewType = (GpsaViewType)m_viewType.Value;
            if(viewType == GpsaViewType.MeasFastTop10)
                m_FmtViewOn.Value = true;
            else
                m_FmtViewOn.Value = false;
        }
    }
}
