/*
 * Computes automatic time-axis settings for power-versus-time views. For each view whose
 * auto-scale flag is set, it derives a reference time and a scale per division from capture, burst
 * and region timing held in the shared data dictionary, and writes them back into that dictionary.
 * Each routine returns without writing when its flag or any input it null-checks is missing, and
 * it skips any output parameter that is absent. Times are relative to the time reference, so the
 * capture runs from minus the reference time to capture time minus the reference time, and ten
 * divisions span the displayed width.
 */
namespace BriroDor.Measurements.PvT1xev {
    using System;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    public class PvTXAutoScaling {
        #region AutoScaling
        /// <summary>
        /// Runs the whole-envelope, region, rise and fall routines in this order. They share only
        /// the dictionary, and none reads another's outputs, so the order does not change the
        /// results. The multi-slot routine is not among them.
        /// </summary>
        public static void Execute(IDataDictionary data) {
            AutoScaling_RfEnvelope(data);
            AutoScaling_RfEnvelope_Region(data);
            AutoScaling_Rise(data);
            AutoScaling_Fall(data);
        }
        /// <summary>
        /// Sets interval to the part of region regionIndex that lies inside the capture, and sets
        /// refLev to the reference time for that span. The incoming ref values are overwritten, not
        /// read. regionIndex indexes the start and stop arrays, so it must be within their length.
        /// </summary>
        private static void CalcRegionRefLevInterval(IDataDictionary data, int regionIndex, ref double refLev, ref double interval) {
            ITimeParameter capTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
            ITimeParameter timeRefTime = data.SafeGet<ITimeParameter>("PvT_TimeRefTime");
            ITimeParameterArray startTimeArray;
            ITimeParameterArray stopTimeArray;
            IEnumParameter xRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnvRegion");
            startTimeArray = data.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_BS");
            stopTimeArray = data.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS");
            // Starts from the region's own bounds. The cases below only change them when the
            // region crosses a capture edge.
            interval = stopTimeArray[regionIndex].Value - startTimeArray[regionIndex].Value;
            refLev = startTimeArray[regionIndex].Value;
            // The capture begins at minus the reference time, so a region that starts earlier is
            // cut to begin there and runs to the region stop, clamped to 0 through capture time.
            // Example: timeRef 1e-3, capTime 5e-3, start -2e-3 and stop 1e-3 give refLev -1e-3 and
            // interval 2e-3.
            if (refLev < -timeRefTime.Value) {
                refLev = -timeRefTime.Value;
                interval = timeRefTime.Value + stopTimeArray[regionIndex].Value;
                if (interval < 0) {
                    interval = 0;
                }
                if (interval > capTime.Value) {
                    interval = capTime.Value;
                }
            } else if (refLev + timeRefTime.Value > capTime.Value) {
                // A region that starts after the capture end is pinned to that end with zero
                // width, so the scale per division becomes 0.
                refLev = capTime.Value - timeRefTime.Value;
                interval = 0;
            } else if (timeRefTime.Value + stopTimeArray[regionIndex].Value > capTime.Value) {
                // A region that ends after the capture end is trimmed to it. Example: timeRef 0,
                // capTime 5e-3, start 4e-3 and stop 6e-3 give interval 1e-3.
                interval = capTime.Value - timeRefTime.Value - refLev;
            }
            // Moves refLev from the span's left edge to the chosen reference point. With the first
            // example, Center gives 0. Any other enum value keeps the left edge.
            switch ((XRefPosition)xRefPosition.Value) {
                case XRefPosition.Left:
                    break;
                case XRefPosition.Center:
                    refLev += interval / 2;
                    break;
                case XRefPosition.Right:
                    refLev += interval;
                    break;
            }
        }
        /// <summary>
        /// Scales the region view. Outputs are written only when the view switch selects one of the
        /// five regions, which map to array indexes 0 to 4.
        /// </summary>
        internal static void AutoScaling_RfEnvelope_Region(IDataDictionary data) {
            IBooleanParameter doXAutoScale = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnvRegion");
            if (doXAutoScale == null) {
                return;
            }
            if (doXAutoScale.Value) {
                IEnumParameter xRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnvRegion");
                if (xRefPosition == null) {
                    return;
                }
                ITimeParameter capTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
                if (capTime == null) {
                    return;
                }
                IEnumParameter viewSwitch = data.SafeGet<IEnumParameter>("ViewSwitch");
                // These whole-capture defaults are replaced by the helper for region views. For
                // any other view they are never written, because the second switch returns first.
                double refLev = 0;
                double interval = capTime.Value;
                ViewSelect view = (ViewSelect)viewSwitch.Value;
                switch (view) {
                    case ViewSelect.RegionA:
                        CalcRegionRefLevInterval(data, 0, ref refLev, ref interval);
                        break;
                    case ViewSelect.RegionB:
                        CalcRegionRefLevInterval(data, 1, ref refLev, ref interval);
                        break;
                    case ViewSelect.RegionC:
                        CalcRegionRefLevInterval(data, 2, ref refLev, ref interval);
                        break;
                    case ViewSelect.RegionD:
                        CalcRegionRefLevInterval(data, 3, ref refLev, ref interval);
                        break;
                    case ViewSelect.RegionE:
                        CalcRegionRefLevInterval(data, 4, ref refLev, ref interval);
                        break;
                }
                view = (ViewSelect)viewSwitch.Value;
                // Burst, rise-and-fall and any other non-region view leave the region outputs
                // untouched.
                switch (view) {
                    case ViewSelect.Burst:
                    case ViewSelect.RiseAndFall:
                        return;
                    case ViewSelect.RegionA:
                    case ViewSelect.RegionB:
                    case ViewSelect.RegionC:
                    case ViewSelect.RegionD:
                    case ViewSelect.RegionE:
                        break;
                    default:
                        return;
                }
                IDoubleParameter xRefLevel_RfEnv = data.SafeGet<IDoubleParameter>("PVT_XRefLevel_RfEnvRegion");
                if (xRefLevel_RfEnv != null) { xRefLevel_RfEnv.Value = refLev; }
                IDoubleParameter xScalePerDiv_RfEnv = data.SafeGet<IDoubleParameter>("PVT_XScalePerDiv_RfEnvRegion");
                // Ten divisions span the interval, so 2e-3 gives 2e-4 per division, and a zero
                // interval gives 0.
                if (xScalePerDiv_RfEnv != null) { xScalePerDiv_RfEnv.Value = interval / 10.0; }
            }
        }
        /// <summary>
        /// Scales the whole-envelope view to the full capture.
        /// </summary>
        internal static void AutoScaling_RfEnvelope(IDataDictionary data) {
            IBooleanParameter doXAutoScale = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            if (doXAutoScale == null) {
                return;
            }
            if (doXAutoScale.Value) {
                IEnumParameter xRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
                if (xRefPosition == null) {
                    return;
                }
                ITimeParameter capTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
                if (capTime == null) {
                    return;
                }
                ITimeParameter timeRefTime = data.SafeGet<ITimeParameter>("PvT_TimeRefTime");
                double refLev = 0;
                double interval = capTime.Value;
                // Left, Center and Right place the reference at the capture's start, middle and
                // end in time-reference coordinates. Example: capTime 10e-3 and timeRef 2e-3 give
                // -2e-3, 3e-3 and 8e-3. Any other value keeps 0.
                switch ((XRefPosition)xRefPosition.Value) {
                    case XRefPosition.Left:
                        refLev = 0 - timeRefTime.Value;
                        break;
                    case XRefPosition.Center:
                        refLev = capTime.Value / 2 - timeRefTime.Value;
                        break;
                    case XRefPosition.Right:
                        refLev = capTime.Value - timeRefTime.Value;
                        break;
                }
                IDoubleParameter xRefLevel_RfEnv = data.SafeGet<IDoubleParameter>("PVT_XRefLevel_RfEnv");
                if (xRefLevel_RfEnv != null) { xRefLevel_RfEnv.Value = refLev; }
                IDoubleParameter xScalePerDiv_RfEnv = data.SafeGet<IDoubleParameter>("PVT_XScalePerDiv_RfEnv");
                // Ten divisions across the capture, so 10e-3 gives 1e-3 per division.
                if (xScalePerDiv_RfEnv != null) { xScalePerDiv_RfEnv.Value = interval / 10.0; }
            }
        }
        /// <summary>
        /// Scales the rise view to a fixed window 1e-4 wide (ten divisions of 1e-05) that starts
        /// 5e-05 before the first burst's start.
        /// </summary>
        internal static void AutoScaling_Rise(IDataDictionary data) {
            IBooleanParameter doXAutoScale = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
            if (doXAutoScale == null) {
                return;
            }
            if (doXAutoScale.Value) {
                IEnumParameter xRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
                if (xRefPosition == null) {
                    return;
                }
                ITimeParameter sampleInterval = data.SafeGet<ITimeParameter>("PVT_SampleInterval");
                if (sampleInterval == null) {
                    return;
                }
                IIntParameter firstBurstStartPoint = data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
                if (firstBurstStartPoint == null) {
                    return;
                }
                ITimeParameter timeRefTime = data.SafeGet<ITimeParameter>("PvT_TimeRefTime");
                if (timeRefTime == null) {
                    return;
                }
                // The burst start time is its sample index times the sample interval, shifted by
                // the time reference. Example: 1e-6 × 200 − 5e-05 − 0 gives 1.5e-4.
                double refLev = sampleInterval.Value * firstBurstStartPoint.Value - 5e-05 - timeRefTime.Value;
                // Keeps the window from starting more than 5e-05 before the capture start, which
                // applies when the burst begins close to the capture start.
                refLev = Math.Max(refLev, -5e-05 - timeRefTime.Value);
                double xRefLevel = refLev;
                // Center sits 5e-05 into the window, which is the burst start unless clamped, and
                // Right sits at the window's end. In the example, Center gives 2e-4 and Right
                // gives 2.5e-4.
                switch ((XRefPosition)xRefPosition.Value) {
                    case XRefPosition.Left:
                        xRefLevel = refLev;
                        break;
                    case XRefPosition.Center:
                        xRefLevel = refLev + 5e-05;
                        break;
                    case XRefPosition.Right:
                        xRefLevel = refLev + 0.0001;
                        break;
                }
                ITimeParameter xRefLevel_Rise = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
                if (xRefLevel_Rise != null) { xRefLevel_Rise.Value = xRefLevel; }
                ITimeParameter xScalePerDiv_Rise = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
                // The scale is fixed, unlike the envelope views, which scale to capture or region
                // length.
                if (xScalePerDiv_Rise != null) { xScalePerDiv_Rise.Value = 1e-05; }
            }
        }
        /// <summary>
        /// Scales the fall view to a 1e-4 window whose right edge is 5e-05 after the first burst
        /// ends.
        /// </summary>
        internal static void AutoScaling_Fall(IDataDictionary data) {
            IBooleanParameter doXAutoScale = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
            if (doXAutoScale == null) {
                return;
            }
            if (doXAutoScale.Value) {
                IEnumParameter xRefPos = data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
                if (xRefPos == null) {
                    return;
                }
                ITimeParameter sampleInterval = data.SafeGet<ITimeParameter>("PVT_SampleInterval");
                if (sampleInterval == null) {
                    return;
                }
                IIntParameter firstBurstStartPoint = data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
                if (firstBurstStartPoint == null) {
                    return;
                }
                ITimeParameter firstBurstWidth = data.SafeGet<ITimeParameter>("PVT_FirstBurstWidthTime");
                if (firstBurstWidth == null) {
                    return;
                }
                ITimeParameter captureTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
                if (captureTime == null) {
                    return;
                }
                ITimeParameter timeRefTime = data.SafeGet<ITimeParameter>("PvT_TimeRefTime");
                if (timeRefTime == null) {
                    return;
                }
                // The first burst's start in time-reference coordinates, as in the rise routine
                // but without the 5e-05 offset.
                double refLev = sampleInterval.Value * (firstBurstStartPoint.Value) - timeRefTime.Value;
                // Right edge of the window is the burst end plus 5e-05. Example: start 2e-4 and
                // width 5e-4 give 7.5e-4.
                double xRefLev2 = firstBurstWidth.Value + refLev + 5e-05;
                // Caps the right edge at 5e-05 past the capture end. With capTime 1e-3 and timeRef
                // 0 the cap is 1.05e-3, so 7.5e-4 stands.
                xRefLev2 = Math.Min(xRefLev2, (captureTime.Value + 5e-05 - timeRefTime.Value));
                double xRefLevel = xRefLev2 - 0.0001;
                // Positions are measured back from the right edge. In the example, Left gives
                // 6.5e-4, Center gives 7e-4 (the burst end unless capped) and Right gives 7.5e-4.
                // Any other value keeps the Left result set above.
                switch ((XRefPosition)xRefPos.Value) {
                    case XRefPosition.Left:
                        xRefLevel = xRefLev2 - 0.0001;
                        break;
                    case XRefPosition.Center:
                        xRefLevel = xRefLev2 - 5e-05;
                        break;
                    case XRefPosition.Right:
                        xRefLevel = xRefLev2;
                        break;
                }
                ITimeParameter xRefLevel_Fall = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
                if (xRefLevel_Fall != null) { xRefLevel_Fall.Value = xRefLevel; }
                ITimeParameter xScalePerDiv_Fall = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
                if (xScalePerDiv_Fall != null) { xScalePerDiv_Fall.Value = 1e-05; }
            }
        }
        /// <summary>
        /// Scales the multi-slot view across the whole capture with the first burst's start at time
        /// zero. It does not read the time reference.
        /// </summary>
        internal static void AutoScaling_MultiSlot(IDataDictionary data) {
            IBooleanParameter doXAutoScale = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Multi");
            if (doXAutoScale == null) {
                return;
            }
            if (doXAutoScale.Value) {
                IEnumParameter xRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_Multi");
                if (xRefPosition == null) {
                    return;
                }
                ITimeParameter sampleInterval = data.SafeGet<ITimeParameter>("PVT_SampleInterval");
                if (sampleInterval == null) {
                    return;
                }
                IIntParameter firstBurstStartPoint = data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
                if (firstBurstStartPoint == null) {
                    return;
                }
                ITimeParameter capTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
                if (capTime == null) {
                    return;
                }
                // The capture start lies at minus the first burst's start time. Example: 1e-6 ×
                // 200 gives -2e-4, so Center with capTime 1e-3 gives 3e-4.
                double refLev = -1 * (sampleInterval.Value * firstBurstStartPoint.Value);
                double xRefLevel = refLev;
                switch ((XRefPosition)xRefPosition.Value) {
                    case XRefPosition.Left:
                        xRefLevel = refLev;
                        break;
                    case XRefPosition.Center:
                        xRefLevel = refLev + capTime.Value / 2;
                        break;
                    case XRefPosition.Right:
                        xRefLevel = refLev + capTime.Value;
                        break;
                }
                ITimeParameter xRefLevel_Multi = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Multi");
                if (xRefLevel_Multi != null) { xRefLevel_Multi.Value = xRefLevel; }
                ITimeParameter xScalePerDiv_Multi = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Multi");
                // Ten divisions across the capture, so 1e-3 gives 1e-4 per division.
                if (xScalePerDiv_Multi != null) { xScalePerDiv_Multi.Value = capTime.Value / 10.0; }
            }
        }
        #endregion AutoScaling
    }
}
