/*
 * Holds the shared Rtsa helpers, all of which read and write named parameters in an
 * IDataDictionary. Predicates classify the current view menu entry, active window, result-state
 * flags and trace numbers. The switch routines move the selected trace and active window between
 * the normal trace group (1–6) and the PVT group (7–12). CheckPvtView chooses CommonPvtSwitch or
 * CommonNonPvtSwitch, and both use RtsaSavedTrace to remember the trace from the other group so a
 * later switch can restore it. GetActualAcqTimeFromPhysics and SetTimeFromPreview call
 * RtsaPreviewSettings to turn a desired acquisition time into the one physics delivers, plus
 * derived values such as sweep points and minimum signal duration. Every member is static, so all
 * state lives in the dictionary passed in.
 */
using Agilent.SAPhysics.SweptBuckets;
namespace BriroDor.Measurements.Rtsa
{
    using System;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.MeasUI.Rtsa;
    using Keysight.SA.Data;
    using Agilent.SAPhysics.RealTimeSA;
    using BriroDor.Utils;
    using System.Collections;
    using BriroDor.GPSA.Rules;
    using BriroDor.MeasUI.RealTime;
    using BriroDor.DataDisplay;
    using BriroDor.Data;
    using System.Windows.Controls;
    using System.Windows.Media;
    using BriroDor.GPSA;

    /// <summary>
    /// This class acts as a central class for the Rtsa application
    /// You should not make any references to windows forms components
    /// This code must be able to execute without a user interface
    /// </summary>
    public class RtsaCommon
    {
        /// <summary>
        /// The user can enter an RBW on firmware and the FFTWidth on RT corresponds to this.
        /// This factor converts from the user entered RBW to the FFTWidth
        /// </summary>
        public const double RbwFactor = 0.8017578125;

        /// <summary>
        /// Checks if the current active window is the PVT window
        /// </summary>
        /// <param name="data">Dictionary object that contains all the required data</param>
        /// <returns>True if current window is PVT</returns>
        public static bool IsPvtWindow(IDataDictionary data)
        {
            // Upper-cases the name before matching, so any window name containing "pvt" in any
            // letter case, such as "PvtResultControl", counts as a PVT window.
            string windowName = data.SafeGet<IStringParameter>("ActiveWindowName").Value.ToUpper();
            return windowName.Contains("PVT");
        }

        public static bool IsPvtView(IDataDictionary data)
        {
            // The enum parameter's value is cast straight to RtsaViewMenu and then classified by
            // the overload below.
            RtsaViewMenu viewMenu = (RtsaViewMenu)data.SafeGet<IEnumParameter>("RtsaViewMenu").Value;
            return IsPvtView(viewMenu);
        }

        public static bool IsPvtView(RtsaViewMenu viewMenu)
        {
            // Six menu entries count as PVT views: the PVT-trace and powergram views, alone or
            // paired with a spectrogram. Plain Spectrogram, Histogram, HistoSpectrogram and the
            // spectrum views do not.
            return viewMenu == RtsaViewMenu.Pvtr ||
                viewMenu == RtsaViewMenu.Powergram ||
                viewMenu == RtsaViewMenu.PvtrSpectrogram ||
                viewMenu == RtsaViewMenu.PowergramSpectrogram ||
                viewMenu == RtsaViewMenu.SpectrogramPowergram ||
                viewMenu == RtsaViewMenu.RtSpgPowergram;
        }

        public static bool IsPvtView(GpsaViewType viewType)
        {
            // Mirrors the RtsaViewMenu overload member for member, for callers that hold a
            // GpsaViewType instead of the menu value.
            return viewType == GpsaViewType.Pvtr ||
                viewType == GpsaViewType.Powergram ||
                viewType == GpsaViewType.PvtrSpectrogram ||
                viewType == GpsaViewType.PowergramSpectrogram ||
                viewType == GpsaViewType.SpectrogramPowergram ||
                viewType == GpsaViewType.RtSpgPowergram;
        }

        public static bool IsHistogramView(IDataDictionary data)
        {
            bool isHistView = false;

            // Only the plain Histogram entry matches here; HistoSpectrogram is handled by
            // IsHistogramSpectrogramView and IsHistogramRelatedView.
            RtsaViewMenu viewMenu = (RtsaViewMenu)data.SafeGet<IEnumParameter>("RtsaViewMenu").Value;
            if (viewMenu == RtsaViewMenu.Histogram)
            {
                isHistView = true;
            }

            return isHistView;
        }

        public static bool IsDensityResultOn(IDataDictionary data)
        {
            return (data.SafeGet<IBooleanParameter>("DensityResultState")).Value;
        }

        public static bool IsPvtRelatedResultOn(IDataDictionary data)
        {
            // True when any of the PVT, powergram or real-time powergram result flags is on; the
            // latter two read as false when their parameter is absent from the dictionary.
            return IsPvtResultOn(data) || IsPowergramResultOn(data) || IsRtPowergramResultOn(data);
        }

        public static bool IsPvtResultOn(IDataDictionary data)
        {
            return data.SafeGet<IBooleanParameter>("PvtResultState").Value;
        }

        public static bool IsSpectrumResultOn(IDataDictionary data)
        {
            return (data.SafeGet<IBooleanParameter>("SweptMeasResult")).Value;
        }

        public static bool IsSpectrogramResultOn(IDataDictionary data)
        {
            return data.SafeGet<IBooleanParameter>("SpectrogramResultState").Value;
        }

        public static bool IsPvtTraceResultOn(IDataDictionary data)
        {
            return data.SafeGet<IBooleanParameter>("RtPvtTraceResultState").Value;
        }

        public static bool IsPowergramResultOn(IDataDictionary data)
        {
            // SafeGetIfExists lets a dictionary without this parameter read as "off" instead of
            // failing on the missing key.
            IBooleanParameter result = data.SafeGetIfExists<IBooleanParameter>("PvtPowergram");
            if (result == null)
            {
                return false;
            }
            return result.Value;
        }

        public static bool IsRtPowergramResultOn(IDataDictionary data)
        {
            // Same missing-means-off rule as IsPowergramResultOn.
            IBooleanParameter result = data.SafeGetIfExists<IBooleanParameter>("RtPowergramResultState");
            if (result == null)
            {
                return false;
            }
            return result.Value;
        }

        /// <summary>
        /// check if Histogram over Spectrogram is current view
        /// </summary>
        /// <param name="data">IDataDictionary object that contains the required data</param>
        /// <returns>True if the current view is Histogram over Spectrogram</returns>
        public static bool IsHistogramSpectrogramView(IDataDictionary data)
        {
            bool isHistoSpectView = false;

            RtsaViewMenu viewMenu = (RtsaViewMenu)data.SafeGet<IEnumParameter>("RtsaViewMenu").Value;
            if (viewMenu == RtsaViewMenu.HistoSpectrogram)
            {
                isHistoSpectView = true;
            }

            return isHistoSpectView;
        }

        /// <summary>
        /// check if result view is Histogram
        /// </summary>
        /// <param name="viewType">GpsaViewType object that contains the required data</param>
        /// <returns>True if the current view is Histogram</returns>
        public static bool IsHistogramView(GpsaViewType viewType)
        {
            return viewType == GpsaViewType.Histogram;
        }

        public static bool IsHistogramRelatedView(GpsaViewType viewType)
        {
            // Accepts both the histogram alone and the histogram over spectrogram view.
            return (viewType == GpsaViewType.Histogram || viewType == GpsaViewType.HistoSpectrogram);
        }

        public static bool IsHistogramRelatedView(RtsaViewMenu viewMenu)
        {
            return viewMenu == RtsaViewMenu.Histogram ||
                viewMenu == RtsaViewMenu.HistoSpectrogram;
        }

        public static bool IsPvtTraceOneBase(int selectedTrace)
        {
            bool ret = false;
            // PVT traces start at 0-based index 6, so the first 1-based PVT trace is 7. The test
            // has only a lower bound, so any selected trace of 7 or more returns true.
            int pvtStartIndex1Base = GetPvtStartIndex() + 1;
            if (selectedTrace >= pvtStartIndex1Base)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// check if trace is PVT Trace
        /// </summary>
        /// <param name="trace">RtsaTrace object that contains the enum data</param>
        /// <returns>True, if current trace is a PVT Trace</returns>
        public static bool IsPvtTrace(RtsaTrace trace)
        {
            // Matches on the enum member's name, case-insensitively, so every RtsaTrace member
            // whose name contains "pvt" counts as a PVT trace.
            return trace.ToString().ToUpper().Contains("PVT");
        }

        /// <summary>
        /// Check if the given trace index is pvt trace 
        /// </summary>
        /// <param name="traceIndex">Index of the trace</param>
        /// <returns>True if the trace is PVT or else false</returns>
        public static bool IsPvtTrace(int traceIndex)
        {
            // With start 6 and end 11, 0-based indices 6 through 11 are PVT traces; for example 5
            // is false, 6 and 11 are true, 12 is false. This overload takes a 0-based index, while
            // IsPvtTraceOneBase takes a 1-based number.
            return (traceIndex >= GetPvtStartIndex())
                && (traceIndex <= GetPvtEndIndex());
        }

        /// <summary>
        /// check if the current screen is a spectrogram related view
        /// </summary>
        /// <param name="data">IDataDictionary object that contains the required data</param>
        /// <returns>True if current view is a Spectrogram related view</returns>
        public static bool IsSpectrogramRelatedView(IDataDictionary data)
        {
            bool isSpectView = false;

            RtsaViewMenu viewMenu = (RtsaViewMenu)data.SafeGet<IEnumParameter>("RtsaViewMenu").Value;
            // Matches every view that shows a spectrogram, including HistoSpectrogram and the
            // powergram pairings. Pvtr and PvtrSpectrogram are not listed and return false.
            switch (viewMenu)
            {
                case RtsaViewMenu.Spectrogram:
                case RtsaViewMenu.PowergramSpectrogram:
                case RtsaViewMenu.HistoSpectrogram:
                case RtsaViewMenu.SpectrogramPowergram:
                case RtsaViewMenu.RtSpgPowergram:
                    {
                        isSpectView = true;
                        break;
                    }
            }

            return isSpectView;
        }

        public static bool IsSpectrumRelatedResultOn(IDataDictionary data)
        {
            // Each flag is fetched with SafeGetIfExists, so a missing parameter counts as off
            // rather than raising an error.
            IBooleanParameter SpectrogramResultState = data.SafeGetIfExists<IBooleanParameter>("SpectrogramResultState");
            IBooleanParameter RtSpectrogramResultState = data.SafeGetIfExists<IBooleanParameter>("RtSpectrogramResultState");
            IBooleanParameter DensityResultState = data.SafeGetIfExists<IBooleanParameter>("DensityResultState");
            IBooleanParameter TraceZoomState = data.SafeGetIfExists<IBooleanParameter>("TraceZoomState");
            IBooleanParameter SweptMeasResult = data.SafeGetIfExists<IBooleanParameter>("SweptMeasResult");

            // Any one of the spectrogram, real-time spectrogram, density or trace-zoom flags is
            // enough. The swept result flag is only consulted when all four are off or missing.
            if ((SpectrogramResultState != null && SpectrogramResultState.Value == true) ||
                (RtSpectrogramResultState != null && RtSpectrogramResultState.Value == true) ||
                (DensityResultState != null && DensityResultState.Value == true) ||
                (TraceZoomState != null && TraceZoomState.Value == true))
            {
                return true;
            }
            if (SweptMeasResult == null)
            {
                return false;
            }
            return SweptMeasResult.Value == true;
        }

        public static bool IsSpectrogramWindow(IDataDictionary data)
        {
            string windowName = data.SafeGet<IStringParameter>("ActiveWindowName").Value;
            // Exact, case-sensitive comparison, unlike IsPvtWindow's upper-cased substring test.
            return windowName == "SpectrogramResultControl";
        }

        public static bool IsDensityRelatedView(IDataDictionary data)
        {
            // Whether this is a density-related view is decided only by the density result flag,
            // not by the view menu.
            return IsDensityResultOn(data);
        }

        /// <summary>
        /// Checks if the current active window is the Density window
        /// </summary>
        /// <param name="data">Dictionary object that contains all the required data</param>
        /// <returns>True if current window is Density</returns>
        public static bool IsDensityWindow(IDataDictionary data)
        {
            string windowName = data.SafeGet<IStringParameter>("ActiveWindowName").Value;
            return windowName == "RtsaResultControl";
        }

        /// <summary>
        /// The 0 based trace index at which PVT traces begin
        /// </summary>
        /// <returns>The 0 based trace index at which PVT traces begin</returns>
        public static int GetPvtStartIndex()
        {
            // Trace slots 0–5 are the normal traces and 6–11 the PVT traces. The PVT trace
            // conversions in this class offset by this value.
            return 6;
        }

        /// <summary>
        /// The 0 based trace index at which PVT traces end.
        /// </summary>
        /// <returns>The 0 based trace index at which PVT traces end.</returns>
        public static int GetPvtEndIndex()
        {
            // 6 + 6 - 1 = 11, giving six PVT slots, 6 through 11.
            return GetPvtStartIndex() + 6 - 1;
        }

        public static int ConvertCurPvtTraceToSelectTrace(IDataDictionary data)
        {
            IIntParameter pvtInctiveTraceParam = data.SafeGet<IIntParameter>("SelectedTracePVT");
            // Maps a PVT-group trace number back to the overall selected trace; for example,
            // SelectedTracePVT 3 gives 3 + 6 = 9.
            return pvtInctiveTraceParam.Value + GetPvtStartIndex();
        }

        public static int ConvertSelectedTraceToPvtTrace(IDataDictionary data)
        {
            IIntParameter selectedTraceParam = data.SafeGet<IIntParameter>("SelectedTrace");
            IIntParameter selectedTracePvtParam = data.SafeGet<IIntParameter>("SelectedTracePVT");
            // Reads SelectedTrace at call time, so CommonPvtSwitch writes SelectedTrace before
            // calling this. For example, SelectedTrace 9 gives PVT trace 3.
            return selectedTraceParam.Value - GetPvtStartIndex();
        }

        public static int ConvertSelectedTraceToPvtTrace(int selectedTrace)
        {
            // Same offset applied to a plain number; for example, a saved trace of 10 gives PVT
            // trace 4.
            return selectedTrace - GetPvtStartIndex();
        }
        
        /// <summary>
        /// Brings trace selection and the active window into line with the current view. Histogram
        /// views, or the density result in the user view, take the non-PVT path and force trace 1.
        /// PVT views, or the PVT result in the user view, take the PVT path, and everything else
        /// takes the non-PVT path. Both switches get force false, so they only move the trace when
        /// it sits in the other group.
        /// </summary>
        public static void CheckPvtView(IDataDictionary data)
        {
            //used for Swept but may be shared
            IEnumParameter rtsaModeParam =
                            data.SafeGet<IEnumParameter>("RtsaViewMenu");
            RtsaViewMenu rtsaView = (RtsaViewMenu)rtsaModeParam.Value;

            IIntParameter rtsaSavedTraceParam =
                            data.SafeGet<IIntParameter>("RtsaSavedTrace");
            IIntParameter selectedTraceParam =
                            data.SafeGet<IIntParameter>("SelectedTrace");

            IIntParameter selectedTraceRTS =
                            data.SafeGet<IIntParameter>("SelectedTraceRTS");
            IBooleanParameter noSpecMarkersParam =
                            data.SafeGet<IBooleanParameter>("NoSpectrogramMarkers");

            // Captured before either switch runs, so the histogram branch below compares this
            // earlier value, not whatever CommonNonPvtSwitch may have written to SelectedTrace.
            int selectedTrace = selectedTraceParam.Value;

            // In the user view the decision follows the result-state flags; otherwise it follows
            // the RtsaViewMenu value.
            bool isUserView = ViewUtil.IsUserView();
            // Only PowergramSpectrogram turns spectrogram markers off. That value survives only on
            // the PVT path, since CommonNonPvtSwitch clears NoSpectrogramMarkers again.
            if (rtsaView == RtsaViewMenu.PowergramSpectrogram)
            {
                noSpecMarkersParam.Value = true;
            }
            else
            {
                // No Harmful if this is not in IConfig
                noSpecMarkersParam.Value = false;
            }

            if ((!isUserView && IsHistogramRelatedView(rtsaView)) //Member Historgram, HistoSpectrogram
                ||
                (isUserView && IsDensityResultOn(data)))
            {
                CommonNonPvtSwitch(data, false);
                // For histogram displays, the current trace is saved to RtsaSavedTrace and trace 1
                // is selected in both SelectedTraceRTS and SelectedTrace. When trace 1 is already
                // selected nothing is written, so the earlier saved value stays.
                if (selectedTrace != 1)
                {
                    rtsaSavedTraceParam.Value = selectedTrace;
                    selectedTraceRTS.Value = 1;
                    selectedTraceParam.Value = 1;
                }

            }
            else if ((!isUserView && IsPvtView(data)) || 
                      (isUserView && IsPvtResultOn(data))
                    )
            {
                CommonPvtSwitch(data, false);
            }
            else
            {
                CommonNonPvtSwitch(data, false);
            }
        }

        /// <summary>
        /// Restores the non-PVT state: it clears time-domain forcing and spectrogram marker
        /// suppression, and moves a PVT-group selection back into traces 1–6. It then points the
        /// active window at the swept result, unless a spectrogram window in a powergram view
        /// should keep focus. With forceNonPvt true, the trace move happens whatever the previous
        /// view was.
        /// </summary>
        public static void CommonNonPvtSwitch(IDataDictionary data, bool forceNonPvt)
        {
            IEnumParameter rtsaModeParam = data.SafeGet<IEnumParameter>("RtsaViewMenu");
            IIntParameter rtsaSavedTraceParam = data.SafeGet<IIntParameter>("RtsaSavedTrace");
            IIntParameter selectedTrace = data.SafeGet<IIntParameter>("SelectedTrace");
            // Despite its name, this local holds SelectedTraceRTS; the restored normal trace is
            // written both to it and to SelectedTrace.
            IIntParameter selectedTracePVT = data.SafeGet<IIntParameter>("SelectedTraceRTS");
            IBooleanParameter forceTimeDomainParam = data.SafeGet<IBooleanParameter>("ForceTimeDomain");
            IBooleanParameter noSpecMarkersParam = data.SafeGet<IBooleanParameter>("NoSpectrogramMarkers");

            IStringParameter activeWindow = data.SafeGet<IStringParameter>("ActiveWindowName");

            forceTimeDomainParam.Value = false;
            noSpecMarkersParam.Value = false;

            int savedTraceVal = rtsaSavedTraceParam.Value;
            int currSelectedTraceVal = selectedTrace.Value;
            // PreviousValue is the view before the current change, so the trace move below happens
            // only when coming out of a PVT view (by name or by IsPvtView), or when forced, and
            // only if the selected trace is 7 or higher.
            RtsaViewMenu prevRtsaViewMenu = (RtsaViewMenu)rtsaModeParam.PreviousValue;

            //used for Swept but may be shared
            if ((forceNonPvt || prevRtsaViewMenu.ToString().ToUpper().Contains("PVT") || IsPvtView(prevRtsaViewMenu)) &&
                IsPvtTraceOneBase(currSelectedTraceVal))
            {
                // restore rtsaSavedTrace and Corresponding rtsaSelectedTrace
                rtsaSavedTraceParam.Value = currSelectedTraceVal;
                //Check what the prev saved value was
                if (IsPvtTraceOneBase(savedTraceVal))
                {
                    // Both the current and saved traces are PVT traces, so there is no normal
                    // trace to restore. GetActiveTrace picks the first of traces 1–6 that is both
                    // updating and displayed, turning trace 1 on if none is. For example, current
                    // 8 and saved 10 leave RtsaSavedTrace at 8.
                    selectedTracePVT.Value = GetActiveTrace(data, 1, 6);

                    //For SelectedTrace Param, Trace is saved in RtsaTrace 
                    selectedTrace.Value = selectedTracePVT.Value;
                }
                else
                {
                    // The saved trace is a normal trace, so it is restored. For example, current 8
                    // and saved 3 make RtsaSavedTrace 8 and both SelectedTraceRTS and
                    // SelectedTrace 3, letting a later CommonPvtSwitch return to trace 8.
                    selectedTracePVT.Value = savedTraceVal;
                    //For SelectedTrace Param, Trace is saved in RtsaTrace 
                    selectedTrace.Value = selectedTracePVT.Value;
                }

                
            }
            // A spectrogram window keeps focus in the four powergram views; the early return skips
            // the window assignment below.
            if (activeWindow.Value == "SpectrogramResultControl")
            {
                if (((RtsaViewMenu)rtsaModeParam.Value == RtsaViewMenu.SpectrogramPowergram) ||
                    ((RtsaViewMenu)rtsaModeParam.Value == RtsaViewMenu.RtSpgPowergram) ||
                    ((RtsaViewMenu)rtsaModeParam.Value == RtsaViewMenu.Powergram) ||
                    ((RtsaViewMenu)rtsaModeParam.Value == RtsaViewMenu.PowergramSpectrogram))
                    return;
            }
            // All other cases land on the swept result window.
            activeWindow.Value = "SweptMeasResultControl";
        }
        /// <summary>
        /// Sets the values related to the common variables when the RT PVT is switched to
        /// </summary>
        /// <param name="data">IDataDictionary object that contains all the required data</param>
        public static void CommonPvtSwitch(IDataDictionary data, bool forcePvt)
        {
            IIntParameter rtsaSavedTraceParam = data.SafeGet<IIntParameter>("RtsaSavedTrace");
            IIntParameter selectedTrace = data.SafeGet<IIntParameter>("SelectedTrace");
            IIntParameter pvtInctivTraceParam = data.SafeGet<IIntParameter>("SelectedTracePVT");
            IBooleanParameter forceTimeDomainPara = data.SafeGet<IBooleanParameter>("ForceTimeDomain");
            IStringParameter windowNamePara = data.SafeGet<IStringParameter>("ActiveWindowName");

            // Always set on entry to PVT; CommonNonPvtSwitch clears it on the way back.
            forceTimeDomainPara.Value = true;

            int savedTraceVal = rtsaSavedTraceParam.Value;
            int currSelectedTraceVal = selectedTrace.Value;

            //used for Swept but may be shared
            if (forcePvt || !IsPvtTraceOneBase(currSelectedTraceVal))
            {
                //save current trace status
                rtsaSavedTraceParam.Value = currSelectedTraceVal;

                // The saved trace is a normal trace, so there is no PVT trace to return to. The
                // first updating, displayed trace among 7–12 is picked, turning 7 on if none is,
                // and SelectedTracePVT is derived from it. SelectedTrace must be written first
                // because ConvertSelectedTraceToPvtTrace(data) reads it back; for example, trace 8
                // gives SelectedTracePVT 2.
                if (!IsPvtTraceOneBase(savedTraceVal))
                {
                    selectedTrace.Value = GetActiveTrace(data, 7, 6);
                    pvtInctivTraceParam.Value = ConvertSelectedTraceToPvtTrace(data);
                }
                else
                {
                    // The saved trace is a PVT trace. For example, current 2 and saved 9 give
                    // RtsaSavedTrace 2, then SelectedTracePVT 3, then SelectedTrace 3 + 6 = 9. The
                    // order matters because the second line reads the value the first just wrote.
                    pvtInctivTraceParam.Value = ConvertSelectedTraceToPvtTrace(savedTraceVal);
                    //For SelectedTrace Param, Trace is saved in RtsaTrace 
                    selectedTrace.Value = ConvertCurPvtTraceToSelectTrace(data);
                }
            }
            // Set on every call, whether or not the trace moved.
            windowNamePara.Value = "PvtResultControl";
        }

        /// <summary>
        /// Points each marker not pinned to a trace at the given selected trace, or at
        /// SelectedTrace when none is passed. Markers that are on with auto off are skipped. For
        /// the rest, when the engine's markers are available and the marker's current trace is both
        /// updating and displayed, its trace is kept. With no engine, every unpinned marker is
        /// moved.
        /// </summary>
        public static void UpdateMarkerTrace(IDataDictionary data,
                                  BriroDor.GPSA.GpsaEngine engine,
                                  IIntParameter selectedTrace = null)
        {
            if (selectedTrace == null)
            {
                selectedTrace = data.SafeGet<IIntParameter>("SelectedTrace");
            }
            var markerTraceNumParams = data.SafeGet<IIntParameterArray>("MarkerTraceNum");
            var markerStateParams = data.SafeGet<IBooleanParameterArray>("MarkerState");
            var markerTraceAutoParams = data.SafeGet<IBooleanParameterArray>("MarkerTraceAuto");
            var updataParams = data.SafeGet<IBooleanParameterArray>("Trace Update");
            var displayParams = data.SafeGet<IBooleanParameterArray>("Trace Display");

            for (int i = 0; i < 12; i++)
            {
                if (markerStateParams[i].Value && !markerTraceAutoParams[i].Value)
                {
                    continue;
                }
                bool isAuto = markerTraceAutoParams[i].Value;
                bool needChange = true;
                if (engine != null && engine.Markers != null)
                {
                    // TraceNum is 1-based, hence the - 1 to index the Update and Display arrays;
                    // for example, a marker on trace 3 checks slot 2.
                    int traceIdx = engine.Markers[i].TraceNum - 1;
                    if (updataParams[traceIdx].Value && displayParams[traceIdx].Value)
                        needChange = false;
                }
                if (needChange)
                {
                    markerTraceNumParams[i].Value = selectedTrace.Value;
                }

                // The auto flag read before the write is set again afterwards, so a marker that
                // was auto stays auto once its trace number is assigned.
                if (isAuto)
                {
                    markerTraceAutoParams[i].Value = true;
                }
            }
        }

        /// <summary>
        /// Returns the active trace after considering the 'Update' and 'Display' state
        /// </summary>
        /// <param name="data">the dictionary containing the parameters</param>
        /// <returns>returns the active trace </returns>
        private static int GetActiveTrace(IDataDictionary data, int startTrace, int numOfTraces)
        {
            // Scans numOfTraces traces starting at 1-based startTrace and returns the 1-based
            // number of the first one that is both displayed and updating. For example, startTrace
            // 7 with 6 traces scans slots 6–11, and slot 8 being active returns 9.
            var updateParams = data.SafeGet<IBooleanParameterArray>("Trace Update");
            var displayParams = data.SafeGet<IBooleanParameterArray>("Trace Display");
            int startIdx, endIdx;
            startIdx = startTrace - 1;  // 1 base to 0 base
            // The end is exclusive: 7 + 6 - 1 = 12, so the loop stops before slot 12.
            endIdx = startTrace + numOfTraces - 1; // 1 base to 0 base
            int activeIdx = -1;

            for (int traceIndex = startIdx; traceIndex < endIdx; traceIndex++)
            {
                // The activeIdx < 0 test keeps the first match; later matches are ignored even
                // though the loop runs to the end.
                if (activeIdx < 0 && displayParams[traceIndex].Value && updateParams[traceIndex].Value)
                {
                    activeIdx = traceIndex;
                }
            }

            // Makes the first trace active if no trace is both updating and displayed
            if (activeIdx < 0)
            {
                // Falls back to the first slot of the range and turns its Display and Update on,
                // so the returned trace is one that updates and shows; this writes into the
                // dictionary as a side effect.
                displayParams[startIdx].Value = true;
                updateParams[startIdx].Value = true;
                activeIdx = startIdx;
            }
            // Converts back to 1-based; for example, slot 0 returns trace 1.
            return activeIdx += 1;
        }
        public static TraceWOAll ConvertToTraceWOAll(int traceIndex)
        {
            int pvtStartIndex = GetPvtStartIndex();
            // Indices below the PVT start keep their number and the rest shift up by one, skipping
            // one enum value: 0–5 map to 0–5, 6 maps to 7, 11 to 12.
            int traceNum = traceIndex < pvtStartIndex ? traceIndex : traceIndex + 1;
            return (TraceWOAll)Enum.ToObject(typeof(TraceWOAll), traceNum);
        }

        public static TraceWAll ConvertToTraceWAll(int traceNum, int numberOfTraces)
        {
            // A traceNum equal to numberOfTraces is the reference trace; for example, with 12
            // traces, 12 gives Reference. Numbers below Reference's value keep their value, and
            // the others move up by two.
            bool isReferenceTrace = traceNum == numberOfTraces;
            if (isReferenceTrace)
                return TraceWAll.Reference;

            int TraceWAllTraceNum = traceNum < (int)TraceWAll.Reference ? traceNum : traceNum + 2;
            return (TraceWAll)Enum.ToObject(typeof(TraceWAll), TraceWAllTraceNum);
        }

        public static int ConvertToTraceIndex(TraceWOAll traceRecall)
        {
            // Reference has no trace index and yields -1.
            if (traceRecall == TraceWOAll.Reference)
            {
                return -1;
            }
            int traceNum = (int)traceRecall;
            // Values below Reference keep their number; values above it drop by one.
            if (traceNum < (int)TraceWOAll.Reference)
            {
                return traceNum;
            }
            else
            {
                return traceNum - 1;
            }
        }

        public static int ConvertToTraceIndex(TraceWAll traceSave, int numberOfTraces)
        {
            // Reference maps to numberOfTraces, undoing ConvertToTraceWAll's reference case; None
            // maps to -1.
            if (traceSave == TraceWAll.Reference)
            {
                return numberOfTraces;
            }
            else if (traceSave == TraceWAll.None)
            {
                return -1;
            }
            else
            {
                int traceNum = (int)traceSave;
                // Below Reference the number is kept; above it, 2 is subtracted, undoing the +2 in
                // ConvertToTraceWAll.
                if (traceNum < (int)TraceWAll.Reference)
                {
                    return traceNum;
                }
                else
                {
                    return traceNum - 2;
                }
            }
        }

        public static int GetNumberOfTraces(IDataDictionary data)
        {
            // An absent key gives 0 traces; a present value is unboxed directly as int.
            if (data.Contains("NUM_TRACES"))
            {
                return (int)data["NUM_TRACES"];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Writes to acqTime the acquisition time physics actually delivers for inputAcqTime. If
        /// that result falls outside acqTime's range, it keeps asking physics with requests pushed
        /// further past the limit, until the result lands inside or 10000 tries pass.
        /// </summary>
        public static void SetTimeFromPreview(IDataDictionary data, IDoubleParameter acqTime, double inputAcqTime)
        {
            double previewAcqTime = GetActualAcqTimeFromPhysics(data, inputAcqTime);
            double min = acqTime.MinValue;
            double max = acqTime.MaxValue;
            if (previewAcqTime < min)
            {
                // The step is how far the result fell below min, and the request grows from min by
                // step, 2×step, 3×step in turn. For example, min 10 and result 8 give step 2 and
                // requests 12, 16, 22.
                double acqTimeStep = min - previewAcqTime;
                int count = 1;
                double temp = min;
                do
                {
                    temp += count * acqTimeStep;
                    previewAcqTime = GetActualAcqTimeFromPhysics(data, temp);
                    count++;
                } while (previewAcqTime < min && count < 10000);
                //should not get here, for safety
                AssertUtil.DebugAssert("SetTimeFromPreview count too big", count < 10000, "previewAcqTime is " + previewAcqTime);
                if (temp < acqTime.MinValue)
                {
                    temp = acqTime.PreviousValue;
                }
            }
            else if (previewAcqTime > max)
            {
                // Mirror of the low case: the step is the overshoot above max, and requests fall
                // from max by step, 2×step, 3×step in turn. For example, max 100 and result 104
                // give step 4 and requests 96, 88, 76.
                double acqTimeStep = previewAcqTime - max;
                int count = 1;
                double temp = max;
                do
                {
                    temp -= count * acqTimeStep;
                    previewAcqTime = GetActualAcqTimeFromPhysics(data, temp);
                    count++;
                } while (previewAcqTime > max && count < 10000);
                //should not get here, for safety
                AssertUtil.DebugAssert("SetTimeFromPreview count too small", count < 10000, "previewAcqTime is " + previewAcqTime);
                if (temp > acqTime.MaxValue)
                {
                    temp = acqTime.PreviousValue;
                }
            }

            // Writes only when the value differs. If the loop ran out of tries, this is the last
            // physics result even if it is still outside the range.
            if (acqTime.Value != previewAcqTime)
            {
                acqTime.Value = previewAcqTime;
            }
        }


        /// <summary>
        /// Call the physics preview for RTSA.
        /// </summary>
        /// <param name="data">Dictionary object that contains all the required data</param>
        /// <param name="useDuplexing">true to ask for the results as if duplexing was enabled</param>
        /// <param name="desiredAcqTime">desired acqTime to call preview</param>
        /// <returns>Preview results</returns>
        public static CompleteEventArgs RtsaPreviewSettings(IDataDictionary data, bool useDuplexing, double desiredAcqTime = -1)
        {
            var factory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            var requestFactory = (Agilent.Physics.PhysicsRequestFactory)factory.SAPhysicsRequestFactory;
            RealTimeSARequest request = (RealTimeSARequest)requestFactory.ConstructRequest("RealTimeSA");

            IFrequencyParameter centerFrequencyParameter = data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter analysisBWParameter = data.SafeGet<IFrequencyParameter>("FftWidth");

            IEnumParameter rtsaShapeParam = data.SafeGet<IEnumParameter>("RtsaRBWShape");
            IEnumParameter rtsaRBWsParam = data.SafeGet<IEnumParameter>("RtsaRBWs");
            IEnumParameter triggerModeParameter = data.SafeGet<IEnumParameter>("TriggerSource");

            // A negative desiredAcqTime, including the default -1, means the current Sweep Time is
            // used.
            if (desiredAcqTime < 0)
            {
                desiredAcqTime = data.SafeGet<ITimeParameter>("Sweep Time").Value;
            }
            // The physics trigger source is set on the request and also picks the real-time
            // spectrum result set below.
            Types.TriggerSource triggerMode = BriroDor.GPSA.Rules.PhysicsTypeRules.ToPhysics(
                                    ((TriggerSource)triggerModeParameter.Value));

            //when enbale spg, pvt or psuram, disable duplexing
            bool powerify = false;
            // Starts from the stored ActiveResults. In the user view this value is kept when none
            // of the PVT, powergram, spectrogram, density or spectrum flags is on.
            ActiveResults activeResults = (ActiveResults)data["ActiveResults"];
            RtsaViewMenu viewMenu = (RtsaViewMenu)data.SafeGet<IEnumParameter>("RtsaViewMenu").Value;
            // Outside the user view the menu alone decides the results; powerify marks the views
            // that include a PVT or powergram result.
            if (!ViewUtil.IsUserView())
            {
                switch (viewMenu)
                {
                    case RtsaViewMenu.Histogram:
                        activeResults = RtsaRules.GetActiveResultsHistogram();
                        break;
                    case RtsaViewMenu.HistoSpectrogram:
                        activeResults = RtsaRules.GetActiveResultsHistogramSpectrogram();
                        break;
                    case RtsaViewMenu.Pvtr:
                        activeResults = RtsaRules.GetActiveResultsPowergram();
                        powerify = true;
                        break;
                    case RtsaViewMenu.PvtrSpectrogram:
                        activeResults = RtsaRules.GetActiveResultsPowergram();
                        powerify = true;
                        break;
                    case RtsaViewMenu.Powergram:
                        activeResults = RtsaRules.GetActiveResultsPowergram();
                        powerify = true;
                        break;
                    case RtsaViewMenu.PowergramSpectrogram:
                        activeResults = RtsaRules.GetActiveResultsPowergram();
                        powerify = true;
                        break;
                    case RtsaViewMenu.SpectrogramPowergram:
                        activeResults = RtsaRules.GetActiveResultsSpectrogramPowergram();
                        powerify = true;
                        break;
                    case RtsaViewMenu.RtSpgPowergram:
                        activeResults = RtsaRules.GetActiveResultsRtSpectrogramPowergram();
                        powerify = true;
                        break;
                    case RtsaViewMenu.Spectrogram:
                        activeResults = RtsaRules.GetActiveResultsSpectrogram();
                        break;
                    default:
                        activeResults = RtsaRules.GetActiveResultsRealtimeSpectrum(triggerMode);
                        break;
                }
            }
            else
            {
                // In the user view the flags are checked in priority order: PVT or powergram
                // first, then spectrogram, density and spectrum. Density is OR-ed in as
                // InternalDensity only alongside the PVT or spectrogram result sets.
                if (IsPvtResultOn(data) || IsPowergramResultOn(data))
                {
                    activeResults = RtsaRules.GetActiveResultsSpectrogramPowergram();
                    powerify = true;
                    if (IsDensityResultOn(data))
                    {
                        activeResults |= ActiveResults.InternalDensity;
                    }
                }
                else if (IsSpectrogramResultOn(data))
                {
                    activeResults = RtsaRules.GetActiveResultsSpectrogram();
                    if (IsDensityResultOn(data))
                    {
                        activeResults |= ActiveResults.InternalDensity;
                    }
                }
                else if (IsDensityResultOn(data))
                {
                    activeResults = RtsaRules.GetActiveResultsHistogram();
                }
                else if (IsSpectrumResultOn(data))
                {
                    activeResults = RtsaRules.GetActiveResultsRealtimeSpectrum(triggerMode);
                }
            }

            request.ActiveResults = activeResults;

            request.CenterFrequency = centerFrequencyParameter.Value;
            // The IF flatness extension is looked up from the platform database using the FFT
            // width.
            request.ExtendIfFlatness = PlatformUtils.GetWBExtendIfFlatness(analysisBWParameter.Value, data.SafeGet<Hashtable>("PlatformDatabase"));
            request.FFTWindow = PhysicsTypeRules.MapUItoPhysicsType(
                   (RtsaFilterType)rtsaShapeParam.Value);
            request.FFTWindowLength = PhysicsTypeRules.MapUIBwToWindowLength((RtsaBWType)rtsaRBWsParam.Value);
            // Only a duplexed preview of a PVT or powergram view widens the IF bandwidth to the
            // PVT span, and only when that span is larger; otherwise IFBW is the FFT width.
            request.IFBW = (powerify && useDuplexing) ? GetWidestIfBw(data, analysisBWParameter.Value) : analysisBWParameter.Value;
            request.IFType = Agilent.Physics.IFTypes.Direct;
            request.FFTOverlapEnabled = true;
            // All three results-update-rate slots get the same desired time.
            request.ResultsUpdateRate[0] = desiredAcqTime;
            request.ResultsUpdateRate[1] = request.ResultsUpdateRate[2] = desiredAcqTime;
            request.TriggerSource = triggerMode;

            return request.PreviewSettings();
        }



        /// <summary>
        /// Returns the larger of ifbw and PvtSpan; for example, ifbw 100 MHz and PvtSpan 200 MHz
        /// give 200 MHz. A null dictionary or a missing PvtSpan leaves ifbw unchanged.
        /// </summary>
        public static double GetWidestIfBw(IDataDictionary data, double ifbw)
        {
            double res = ifbw;

            if (data != null)
            {
                Keysight.SA.Data.FrequencyParameter pvtSpanParameter = data.SafeGetIfExists<Keysight.SA.Data.FrequencyParameter>("PvtSpan");
                if (pvtSpanParameter != null && pvtSpanParameter.Value > res)
                {
                    res = pvtSpanParameter.Value;
                }
            }

            return res;
        }

        /// <summary>
        /// Runs the physics preview for the current sweep time, so the results that depend on it
        /// (sweep points, minimum signal duration) follow the present settings.
        /// </summary>
        public static double GetActualAcqTimeFromPhysics(IDataDictionary data)
        {
            // Passes the current Sweep Time as the desired time and returns the update interval
            // the overload below computes.
            return GetActualAcqTimeFromPhysics(data, data.SafeGet<ITimeParameter>("Sweep Time").Value);
        }

        public static double GetActualAcqTimeFromPhysics(IDataDictionary data, double desiredAcqTime)
        {
            // A missing duplex parameter counts as off, and the NaN values below then mark that no
            // duplexed preview was run.
            Keysight.SA.Data.BooleanParameter ifDuplexing = data.SafeGetIfExists<Keysight.SA.Data.BooleanParameter>("UseWBDIFDuplex");
            double resultsUpdateInterval = double.NaN;
            double minSignalDurationForFullPoi = double.NaN;

            if (ifDuplexing != null && ifDuplexing.Value == true)
            {
                //This settings is thrown away - but we want this physics rule to be run
                //because we need the minSignalDurationForFullPoi variable to be set
                //correctly for the minSignalDuration parameter
                CompleteEventArgs wideBandResult = RtsaPreviewSettings(data, true, desiredAcqTime);
                resultsUpdateInterval = wideBandResult.ActualResultsUpdateRate;
                minSignalDurationForFullPoi = wideBandResult.MinSignalDurationForFullPOI;
            }

            //Need to get these two variables again, because we don't know if we 
            //need to throw away the settings or not. IF we are on the top sccreen, we dont keep
            //ifduplexing settings
            //On the second screen - we keep the duplex settings
            CompleteEventArgs previewSettings = RtsaPreviewSettings(data, false, desiredAcqTime);
            ITimeParameter minSignalPara = data.SafeGet<ITimeParameter>("MinSignalDuration");
            // These are fetched with the indexer and `as`, so a value that is not an
            // ITimeParameter yields null and the related writes below are skipped.
            ITimeParameter sampleInteval = data["SampleIntervalfromPhysics"] as ITimeParameter;           
            ITimeParameter fmtTunestepsizeParam = data["FmtTqtTimeStepSize"] as ITimeParameter;
            ITimeParameter fmtMinimumTimeParam = data["FmtTqtMinimumTime"] as ITimeParameter;
            IIntParameter sweepPointsPara = data.SafeGet<IIntParameter>("Sweep Points");

            double previewMinSignalDuration = previewSettings.MinSignalDurationForFullPOI;

            // Keeps the smaller of the duplexed and non-duplexed minimum signal durations. A NaN
            // from a skipped duplex preview falls back to the non-duplexed value.
            minSignalPara.Value = (!double.IsNaN(minSignalDurationForFullPoi)
                                      && minSignalDurationForFullPoi < previewMinSignalDuration)
                                        ? minSignalDurationForFullPoi : previewMinSignalDuration;
            int actualFftOverlapPoints = previewSettings.ActualFFTOverlapPoints;
            int minNumOfFfts = previewSettings.MinNumberOfFFTs;
            int actualFreqbins = previewSettings.ActualFrequencyBins;

            // Sweep Points is enabled only around the write and left disabled afterwards.
            sweepPointsPara.Enabled = true;
            sweepPointsPara.Value = actualFreqbins;
            sweepPointsPara.Enabled = false;
            if (sampleInteval != null)
            {
                sampleInteval.Value = previewSettings.SampleInterval;
                // Since sample interval is a result from physics rather than a user input value,
                // it could be bigger than the default value when users power the system off and on to recall instrument states
                if (sampleInteval.DefaultValue > sampleInteval.Value)
                {
                    sampleInteval.DefaultValue = sampleInteval.Value;
                }
                if (fmtTunestepsizeParam != null)
                {
                    // The step size is (1024 - overlap) sample intervals; for example, overlap 768
                    // and a 2 ns interval give 256 × 2 ns = 512 ns.
                    fmtTunestepsizeParam.Value = (1024 - actualFftOverlapPoints) * sampleInteval.Value;
                }
                if (fmtMinimumTimeParam != null)
                {
                    // Adds (minNumOfFfts - 1) steps to 1024 samples. For example, overlap 768, 3
                    // FFTs and 2 ns give (1024 + 256 × 2) × 2 ns = 3.072 µs.
                    fmtMinimumTimeParam.Value = (1024 + (1024 - actualFftOverlapPoints) * (minNumOfFfts - 1)) * sampleInteval.Value;
                }
            }
            double updateInterval = previewSettings.ActualResultsUpdateRate;

            // Returns the smaller update interval of the two previews, using the duplexed one only
            // when it was run.
            if (!Double.IsNaN(resultsUpdateInterval)
                && resultsUpdateInterval < updateInterval)
            {
                return resultsUpdateInterval;
            }
            else
            {
                return updateInterval;
            }
        }

        /// <summary>
        /// Add IFPath data object.
        /// For firmware Backward Comptibility.
        /// </summary>
        /// <param name="data">the dictionary containing the parameters</param>
        public static void AddIFPathDataObject(IDataDictionary data)
        {
            // Builds an IFPathSelection enum parameter whose only member, value and default are
            // WB, then stores it under "IFPathSelection".
            IEnumParameter ifPathSelect = new EnumParameter<IFPathSelection>(false, null);
            ifPathSelect.Key = "IFPathSelection";
            ifPathSelect.Members.Add(new EnumMemberInfo(IFPathSelection.WB, "WB", null, "WB", true, true));
            ifPathSelect.Value = ifPathSelect.DefaultValue = IFPathSelection.WB;
            data["IFPathSelection"] = ifPathSelect;
        }

        /// <summary>
        /// Derives the update interval from acqTime. Spectrogram views other than HistoSpectrogram
        /// use the update-frequency settings and the trigger. HistoSpectrogram raises the interval
        /// toward 0.25 by multiples of acqTime, and every other view returns acqTime unchanged.
        /// </summary>
        public static double GetActualUpdateInterval(IDataDictionary data, double acqTime)
        {
            IBooleanParameter limitSpecUpdate = data.SafeGet<IBooleanParameter>("LimitSpectrogramUpdate");
            IBooleanParameter updateFreqAuto = data.SafeGet<IBooleanParameter>("UpdateFrequencyAuto");
            IIntParameter updateFreq = data.SafeGet<IIntParameter>("UpdateFrequency");
            IIntParameter limitAcqPerUpdate = data.SafeGet<IIntParameter>("LimitTraceStorageUpdate");
            IEnumParameter triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
            Hashtable platformData = data.SafeGet<Hashtable>("PlatformDatabase");
            double minUpdateInterval = (double)platformData["MinimumUpdateInterval"];
            double hwUpdateLimit = (double)platformData["HardwareUpdateLimit"];
            double updateInterval = acqTime;
            int tracesPerTrigger = GetUpdatesPerTrigger(data);
            if (IsSpectrogramRelatedView(data) && !IsHistogramSpectrogramView(data))
            {
                if (updateFreqAuto.Value)
                {
                    // In auto mode, acquisitions shorter than the hardware limit use
                    // LimitTraceStorageUpdate × hwUpdateLimit, and longer ones use the platform
                    // minimum.
                    updateInterval = acqTime < hwUpdateLimit
                                     ? limitAcqPerUpdate.Value * hwUpdateLimit
                                     : minUpdateInterval;
                    // With spectrogram update limiting off, auto mode always ends at
                    // minUpdateInterval; with it on, the result is at least minUpdateInterval.
                    updateInterval = limitSpecUpdate.Value
                                     ? Math.Max(updateInterval, minUpdateInterval)
                                     : minUpdateInterval;
                }
                else
                {
                    //avoid division by zero when the user push the preset before the instrument is done bootting up.
                    updateInterval = updateFreq.Value > 0
                                     ? updateFreq.Value * acqTime
                                     : minUpdateInterval;
                }
                // Triggered acquisitions cap the interval at tracesPerTrigger × acqTime; for
                // example, 4 per trigger at 0.01 gives at most 0.04. Free run skips this cap, and
                // for it GetUpdatesPerTrigger would return 0.
                if ((TriggerSource)triggerSource.Value != TriggerSource.Free)
                {
                    updateInterval = Math.Min(tracesPerTrigger * acqTime, updateInterval);
                }
            }
            else if (IsHistogramSpectrogramView(data))
            {
                //Avoid infinite loop
                if (updateInterval == 0 || acqTime == 0)
                {
                    return updateInterval;
                }
                int addLoop = 2;
                // Tries acqTime × 2, × 3 and so on up to × 10 until the interval reaches 0.25. For
                // example, acqTime 0.05 stops at 0.25 with a factor of 5, while acqTime 0.02 ends
                // at 0.2 after factor 10. An acqTime of 0.25 or more skips the loop.
                while (updateInterval < 0.25)
                {
                    updateInterval = acqTime * addLoop;
                    addLoop++;
                    //do not try to find updateInterval bigger then 2500 ms
                    if (addLoop > 10) break;
                }
                AssertUtil.DebugAssert("Min AcqTime is less than half of the min UpdateInterval", updateInterval >= 0.25);
            }
            return updateInterval;
        }

        public static int GetActualTracesPerUpdate(IDataDictionary data, double updateInterval, double acqTime)
        {
            IBooleanParameter limitSpecUpdate = data.SafeGet<IBooleanParameter>("LimitSpectrogramUpdate");
            IIntParameter limitAcqPerUpdate = data.SafeGet<IIntParameter>("LimitTraceStorageUpdate");
            // Rounds up so the acquisitions cover the update interval; for example, 0.1 / 0.03 =
            // 3.33 gives 4. With spectrogram update limiting on, the stored
            // LimitTraceStorageUpdate count replaces this.
            int acqPerUpdate = (int)Math.Ceiling(updateInterval / acqTime);
            acqPerUpdate = limitSpecUpdate.Value
                        ? limitAcqPerUpdate.Value
                        : acqPerUpdate;
            return acqPerUpdate;
        }

        public static int GetUpdatesPerTrigger(IDataDictionary data)
        {
            int tracesPerTrigger;
            IEnumParameter<TriggerSource> triggerSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            // Each trigger source keeps its own acquisitions-per-trigger parameter. Free run gives
            // 0, and any source not listed gives 1.
            switch (triggerSource.Value)
            {
                case TriggerSource.Free:
                    tracesPerTrigger = 0;
                    break;
                case TriggerSource.Line:
                    tracesPerTrigger = data.SafeGet<IIntParameter>("LineTriggerAcqPerTrigger").Value;
                    break;
                case TriggerSource.External1:
                    tracesPerTrigger = data.SafeGet<IIntParameter>("External1TriggerAcqPerTrigger").Value;
                    break;
                case TriggerSource.External2:
                    tracesPerTrigger = data.SafeGet<IIntParameter>("External2TriggerAcqPerTrigger").Value;
                    break;
                case TriggerSource.Video:
                    tracesPerTrigger = data.SafeGet<IIntParameter>("VideoTriggerAcqPerTrigger").Value;
                    break;
                case TriggerSource.RFBurst:
                    tracesPerTrigger = data.SafeGet<IIntParameter>("RFBurstTriggerAcqPerTrigger").Value;
                    break;
                case TriggerSource.PeriodicTimer:
                    tracesPerTrigger = data.SafeGet<IIntParameter>("PeriodicTimerTriggerAcqPerTrigger").Value;
                    break;
                case TriggerSource.Frame://for FMT4.0 support
                    tracesPerTrigger = data.SafeGet<IIntParameter>("FmtAcqPerTrigger").Value;
                    break;
                default:
                    tracesPerTrigger = 1;
                    break;
            }
            return tracesPerTrigger;
        }

        public static void SetUpdatesPerTrigger(IDataDictionary data, int updatesPerTrigger)
        {
            IEnumParameter<TriggerSource> triggerSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            // Writes the same per-source parameter that GetUpdatesPerTrigger reads. For free run
            // and any source not listed, the call writes nothing.
            switch (triggerSource.Value)
            {
                case TriggerSource.Line:
                    data.SafeGet<IIntParameter>("LineTriggerAcqPerTrigger").Value = updatesPerTrigger;
                    break;
                case TriggerSource.External1:
                    data.SafeGet<IIntParameter>("External1TriggerAcqPerTrigger").Value = updatesPerTrigger;
                    break;
                case TriggerSource.External2:
                    data.SafeGet<IIntParameter>("External2TriggerAcqPerTrigger").Value = updatesPerTrigger;
                    break;
                case TriggerSource.Video:
                    data.SafeGet<IIntParameter>("VideoTriggerAcqPerTrigger").Value = updatesPerTrigger;
                    break;
                case TriggerSource.RFBurst:
                    data.SafeGet<IIntParameter>("RFBurstTriggerAcqPerTrigger").Value = updatesPerTrigger;
                    break;
                case TriggerSource.PeriodicTimer:
                    data.SafeGet<IIntParameter>("PeriodicTimerTriggerAcqPerTrigger").Value = updatesPerTrigger;
                    break;
                case TriggerSource.Frame://for FMT4.O support
                    data.SafeGet<IIntParameter>("FmtAcqPerTrigger").Value = updatesPerTrigger;
                    break;
            }
        }

        /// <summary>
        /// Get sweeptime from the right source.
        /// Normal Swept get sweeptime from current Parameter.
        /// Swept PVT get sweep time from PvtSweeptime.
        /// </summary>
        /// <param name="data">IDataDictionary object that contains all the required data</param>
        /// <param name="sweepTime">Sweep Time get from Current Parameter</param>
        /// <returns>The sweepTime.</returns>
        public static double GetSweepTimeFromCorrectSource(IDataDictionary data, double sweepTime)
        {
            double res = sweepTime;
            // In the user view the PVT sweep time is used only when the PVT result is on and the
            // active window is a PVT window; outside it, the menu view decides.
            bool isUserView = ViewUtil.IsUserView();
            if ((!isUserView && IsPvtView(data)) ||
                (isUserView && IsPvtResultOn(data) && IsPvtWindow(data)))
            {
                res = data.SafeGet<ITimeParameter>("PvtSweepTime").Value;
            }

            return res;
        }
        /// <summary>
        /// Transform RtsaView to affected results, for FM2.0.
        /// </summary>
        /// <param name="data">IDataDictionary object that contains all the required data</param>
        public static void RtsaViewToResultsMapping(IDataDictionary data)
        {
            // Sets all six result-state flags from the view menu, so each view switch fully
            // replaces the previous combination rather than adding to it.
            RtsaViewMenu rtsaView = (RtsaViewMenu)data.SafeGet<IEnumParameter>("RtsaViewMenu").Value;

            IBooleanParameter DensityResultState = data.SafeGet<IBooleanParameter>("DensityResultState");
            IBooleanParameter PvtResultState = data.SafeGet<IBooleanParameter>("PvtResultState");
            IBooleanParameter SpectrogramResultState = data.SafeGet<IBooleanParameter>("SpectrogramResultState");
            IBooleanParameter RtPvtTraceResultState = data.SafeGet<IBooleanParameter>("RtPvtTraceResultState");
            IBooleanParameter RtPowergramResultState = data.SafeGet<IBooleanParameter>("RtPowergramResultState");
            IBooleanParameter RtSpgResultState = data.SafeGet<IBooleanParameter>("RtSpectrogramResultState");

            switch (rtsaView)
            {
                case RtsaViewMenu.Histogram:
                    // Every case writes all six flags; Histogram turns on density only.
                    DensityResultState.Value = true;
                    PvtResultState.Value = false;
                    SpectrogramResultState.Value = false;
                    RtPvtTraceResultState.Value = false;
                    RtPowergramResultState.Value = false;
                    RtSpgResultState.Value = false;
                    break;

                case RtsaViewMenu.Spectrogram:
                    DensityResultState.Value = false;
                    PvtResultState.Value = false;
                    SpectrogramResultState.Value = true;
                    RtPvtTraceResultState.Value = false;
                    RtPowergramResultState.Value = false;
                    RtSpgResultState.Value = false;
                    break;

                // HistoSpectrogram turns on density and spectrogram only.
                case RtsaViewMenu.HistoSpectrogram:
                    DensityResultState.Value = true;
                    PvtResultState.Value = false;
                    SpectrogramResultState.Value = true;
                    RtPvtTraceResultState.Value = false;
                    RtPowergramResultState.Value = false;
                    RtSpgResultState.Value = false;
                    break;

                // The spectrum trace and trace zoom views turn every listed result off.
                case RtsaViewMenu.SpectrumTrace:
                case RtsaViewMenu.TraceZoom:
                    DensityResultState.Value = false;
                    PvtResultState.Value = false;
                    SpectrogramResultState.Value = false;
                    RtPvtTraceResultState.Value = false;
                    RtPowergramResultState.Value = false;  
                    RtSpgResultState.Value = false;
                    break;

                // Pvtr turns on the PVT result and the real-time PVT trace.
                case RtsaViewMenu.Pvtr:
                    DensityResultState.Value = false;
                    PvtResultState.Value = true;
                    SpectrogramResultState.Value = false;
                    RtPvtTraceResultState.Value = true;
                    RtPowergramResultState.Value = false;
                    RtSpgResultState.Value = false;
                    break;

                // Powergram and PowergramSpectrogram set the same flags: PVT and spectrogram on,
                // the rest off.
                case RtsaViewMenu.Powergram:
                    DensityResultState.Value = false;
                    PvtResultState.Value = true;
                    SpectrogramResultState.Value = true;
                    RtPvtTraceResultState.Value = false;
                    RtPowergramResultState.Value = false;
                    RtSpgResultState.Value = false;
                    break;

                case RtsaViewMenu.PvtrSpectrogram:
                    DensityResultState.Value = false;
                    PvtResultState.Value = true;
                    SpectrogramResultState.Value = true;
                    RtPvtTraceResultState.Value = true;
                    RtPowergramResultState.Value = false;
                    RtSpgResultState.Value = false;
                    break;

                case RtsaViewMenu.PowergramSpectrogram:
                    DensityResultState.Value = false;
                    PvtResultState.Value = true;
                    SpectrogramResultState.Value = true;
                    RtPvtTraceResultState.Value = false;
                    RtPowergramResultState.Value = false;
                    RtSpgResultState.Value = false;
                    break;

                // RtSpgPowergram is the only case that turns on the real-time powergram and
                // real-time spectrogram flags, with every flag but density on.
                case RtsaViewMenu.RtSpgPowergram:
                    DensityResultState.Value = false;
                    PvtResultState.Value = true;
                    SpectrogramResultState.Value = true;
                    RtPvtTraceResultState.Value = true;
                    RtPowergramResultState.Value = true;
                    RtSpgResultState.Value = true;
                    break;

                // Unlisted views, such as SpectrogramPowergram, get the same flags as Histogram:
                // density on, the rest off.
                default:
                    DensityResultState.Value = true;
                    PvtResultState.Value = false;
                    SpectrogramResultState.Value = false;
                    RtPvtTraceResultState.Value = false;
                    RtPowergramResultState.Value = false;
                    RtSpgResultState.Value = false;
                    break;
            }

        }
    }
}
