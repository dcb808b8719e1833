/*
 * Sets Y axis reference levels for the PvT views from measured power. Each method finds a peak,
 * either from PVT_RfEnvelopeTrace over a time window or from PVT_MaxPwr. It snaps that peak to a
 * grid of 10 stepping down from 50, adds 10 of headroom, and writes the result as the reference
 * level with a fixed 10 per division. Time maps to samples with the trace's first sample at the
 * negated PvT_TimeRefTime, so sample n sits at timeRefTime + n × PVT_SampleInterval. A required
 * parameter that is missing ends a method before it writes anything.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT1xev {
    public class PvTYAutoScaling {
        /// <summary>
        /// Runs the envelope, rise/fall and region scalings in that order; AutoScaling_MultiSlot is
        /// not part of this sequence.
        /// </summary>
        public static void Execute(IDataDictionary data) {
            AutoScaling_RfEnvelope(data);
            AutoScaling_RiseAndFall(data);
            AutoScaling_RfEnvelope_Region(data);
        }

        /// <summary>
        /// Acts only while PVT_YAutoScale_RfEnv is true. The window spans the whole capture, so the
        /// peak is taken over every captured sample, and the result goes to the shared YRefValue
        /// and YScalePerDiv keys.
        /// </summary>
        internal static void AutoScaling_RfEnvelope(IDataDictionary data) {
            IBooleanParameter pAutoScale = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            if (pAutoScale == null) {
                return;
            }
            if (pAutoScale.Value) {
                // X Axis
                ITimeParameter pSampleInterval = data.SafeGet<ITimeParameter>("PVT_SampleInterval");
                if (pSampleInterval == null) {
                    return;
                }
                IIntParameter pFirstBurstStartPoint = data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
                if (pFirstBurstStartPoint == null) {
                    return;
                }

                ITimeParameter pCaptureTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
                if (pCaptureTime == null) {
                    return;
                }
                // The trace starts at the negated reference time. A PvT_TimeRefTime of 20 µs gives
                // a timeRefTime of −20 µs, and a 100 µs capture then ends at a stopTime of 80 µs.
                double timeRefTime = -1 * data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;
                double stopTime = pCaptureTime.Value + timeRefTime;
                ITimeParameter pRefLevel = data.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv");
                if (pRefLevel == null) {
                    return;
                }

                ITimeParameter pXScaleDiv = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
                if (pXScaleDiv == null) {
                    return;
                }
                IEnumParameter pXRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
                if (pXRefPosition == null) {
                    return;
                }

                // Begin and end are the capture edges themselves. So the range test below returns
                // only for a negative capture time, and the clamps leave both values unchanged.
                double begin = timeRefTime;
                double end = stopTime;
                if (begin > stopTime || end < timeRefTime) {
                    return;
                }
                double beginTime = Math.Max(begin, timeRefTime);
                double endTime = Math.Min(end, stopTime);

                // Times become whole sample positions by truncation. With a 100 µs capture and a 1
                // µs interval, pointBegin is 0 and pointEnd is 100, and the loop reads samples 0
                // to 99.
                int pointBegin = (int)((beginTime - timeRefTime) / pSampleInterval.Value);
                int pointEnd = (int)((endTime - timeRefTime) / pSampleInterval.Value);
                double powerMax = Double.MinValue;
                SAListParameter<float> pRfenvelopeTrace = data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
                if (pRfenvelopeTrace == null) {
                    return;
                }
                // The end point is exclusive.
                for (int i = pointBegin; i < pointEnd; i++) {
                    if (powerMax < pRfenvelopeTrace.Value[i]) {
                        powerMax = pRfenvelopeTrace.Value[i];
                    }
                }
                // Y Axis
                double yrefval = 50;
                // Steps a band 10 wide down from 50 until powerMax lies in [yrefval − 10,
                // yrefval). A peak of −23 stops at a yrefval of −20, the band [−30, −20).
                bool break_flag = false;
                while (break_flag == false) {
                    double ret = yrefval - 10;
                    if (powerMax < yrefval && powerMax >= ret) {
                        break_flag = true;
                    } else {
                        yrefval -= 10;
                    }
                }
                // One band of headroom is added, so a −23 peak gets a reference level of −10 and a
                // −3 peak gets 10.
                yrefval += 10;
                IDoubleParameter pYRefVal = data.SafeGet<IDoubleParameter>("YRefValue");
                if (pYRefVal != null) {
                    pYRefVal.Value = yrefval;
                }
                IRelativeAmplitudeParameter pYScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
                if (pYScalePerDiv != null) {
                    // The scale is fixed at 10 per division whatever the peak.
                    pYScalePerDiv.Value = 10;
                }
            }
        }

        /// <summary>
        /// Does the same computation as AutoScaling_RfEnvelope, gated by PVT_YAutoScale_RfEnvRegion
        /// and still scanning the whole capture. It writes the region view's own
        /// PVT_YRefLevel_RfEnvRegion and PVT_YScalePerDiv_RfEnvRegion instead of the shared keys.
        /// </summary>
        internal static void AutoScaling_RfEnvelope_Region(IDataDictionary data) {
            IBooleanParameter pAutoScale = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnvRegion");
            if (pAutoScale == null) {
                return;
            }
            if (pAutoScale.Value) {
                // X Axis
                ITimeParameter pSampleInterval = data.SafeGet<ITimeParameter>("PVT_SampleInterval");
                if (pSampleInterval == null) {
                    return;
                }
                IIntParameter pFirstBurstStartPoint = data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
                if (pFirstBurstStartPoint == null) {
                    return;
                }

                ITimeParameter pCaptureTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
                if (pCaptureTime == null) {
                    return;
                }
                // Same mapping as the envelope scaling: sample 0 sits at this negated reference
                // time, and stopTime lies one capture length later.
                double timeRefTime = -1 * data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;
                double stopTime = pCaptureTime.Value + timeRefTime;
                ITimeParameter pRefLevel = data.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnvRegion");
                if (pRefLevel == null) {
                    return;
                }

                ITimeParameter pXScaleDiv = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnvRegion");
                if (pXScaleDiv == null) {
                    return;
                }
                IEnumParameter pXRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnvRegion");
                if (pXRefPosition == null) {
                    return;
                }

                double begin = timeRefTime;
                double end = stopTime;
                if (begin > stopTime || end < timeRefTime) {
                    return;
                }
                double beginTime = Math.Max(begin, timeRefTime);
                double endTime = Math.Min(end, stopTime);

                // Whole-capture window again: pointBegin is always 0 and pointEnd is the capture
                // time divided by the interval, truncated.
                int pointBegin = (int)((beginTime - timeRefTime) / pSampleInterval.Value);
                int pointEnd = (int)((endTime - timeRefTime) / pSampleInterval.Value);
                double powerMax = Double.MinValue;
                SAListParameter<float> pRfenvelopeTrace = data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
                if (pRfenvelopeTrace == null) {
                    return;
                }
                for (int i = pointBegin; i < pointEnd; i++) {
                    if (powerMax < pRfenvelopeTrace.Value[i]) {
                        powerMax = pRfenvelopeTrace.Value[i];
                    }
                }
                // Y Axis
                double yrefval = 50;
                bool break_flag = false;
                while (break_flag == false) {
                    double ret = yrefval - 10;
                    if (powerMax < yrefval && powerMax >= ret) {
                        break_flag = true;
                    } else {
                        yrefval -= 10;
                    }
                }
                // One band above the peak's band: a peak of 5 lies in [0, 10) and gives 20.
                yrefval += 10;
                IDoubleParameter pYRefVal = data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnvRegion");
                if (pYRefVal != null) {
                    pYRefVal.Value = yrefval;
                }
                IRelativeAmplitudeParameter pYScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_RfEnvRegion");
                if (pYScalePerDiv != null) {
                    pYScalePerDiv.Value = 10;
                }
            }
        }

        /// <summary>
        /// Scales the rise and fall views together from one peak. The window runs from the left
        /// edge of the rise view to the right edge of the fall view, clipped to the capture. The
        /// resulting level is written to each view whose own Y auto-scale flag is on, and the peak
        /// is computed even when both flags are off.
        /// </summary>
        internal static void AutoScaling_RiseAndFall(IDataDictionary data) {
            ITimeParameter pSampleInterval = data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            if (pSampleInterval == null) {
                return;
            }
            IIntParameter pFirstBurstStartPoint = data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
            if (pFirstBurstStartPoint == null) {
                return;
            }
            ITimeParameter pCaptureTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
            if (pCaptureTime == null) {
                return;
            }
            double timeRefTime = -1 * data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;
            double stopTime = pCaptureTime.Value + timeRefTime;

            ITimeParameter pXRefLevel_Rise = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
            if (pXRefLevel_Rise == null) {
                return;
            }
            ITimeParameter pXScalePerDiv_Rise = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
            if (pXScalePerDiv_Rise == null) {
                return;
            }
            IEnumParameter pXRefPosition_Rise = data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
            if (pXRefPosition_Rise == null) {
                return;
            }
            double begin;
            // The rise view is taken as 10 divisions wide, with its reference level at the left
            // edge, the centre or the right edge. A level of 0 with 2 µs per division and Center
            // gives a begin of −10 µs. An unknown position ends the method.
            switch ((XRefPosition)pXRefPosition_Rise.Value) {
                case XRefPosition.Left:
                    begin = pXRefLevel_Rise.Value;
                    break;
                case XRefPosition.Center:
                    begin = pXRefLevel_Rise.Value - (pXScalePerDiv_Rise.Value * 5);
                    break;
                case XRefPosition.Right:
                    begin = pXRefLevel_Rise.Value - (pXScalePerDiv_Rise.Value * 10);
                    break;
                default:
                    return;
            }

            ITimeParameter pXRefLevel_Fall = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
            if (pXRefLevel_Fall == null) {
                return;
            }
            ITimeParameter pXScalePerDiv_Fall = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
            if (pXScalePerDiv_Fall == null) {
                return;
            }
            IEnumParameter pXRefPosition_Fall = data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
            if (pXRefPosition_Fall == null) {
                return;
            }
            double end;
            // Finds the fall view's right edge by the same rule: Left adds 10 divisions, Center
            // adds 5, and Right is the level itself.
            switch ((XRefPosition)pXRefPosition_Fall.Value) {
                case XRefPosition.Left:
                    end = pXRefLevel_Fall.Value + (pXScalePerDiv_Fall.Value * 10);
                    break;
                case XRefPosition.Center:
                    end = pXRefLevel_Fall.Value + (pXScalePerDiv_Fall.Value * 5);
                    break;
                case XRefPosition.Right:
                    end = pXRefLevel_Fall.Value;
                    break;
                default:
                    return;
            }

            // A window wholly before the capture start or after its end leaves every setting
            // untouched.
            if (begin > stopTime || end < timeRefTime) {
                return;
            }
            // Clipping example: a timeRefTime of −20 µs, stopTime of 80 µs, begin of −30 µs and
            // end of 50 µs give [−20, 50] µs. At 1 µs per sample, that scans samples 0 to 69.
            double beginTime = Math.Max(begin, timeRefTime);
            double endTime = Math.Min(end, stopTime);

            int pointBegin = (int)((beginTime- timeRefTime) / pSampleInterval.Value);
            int pointEnd = (int)((endTime- timeRefTime) / pSampleInterval.Value);
            double powerMax = Double.MinValue;
            SAListParameter<float> pRfenvelopeTrace = data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            if (pRfenvelopeTrace == null) {
                return;
            }
            for (int i = pointBegin; i < pointEnd; i++) {
                if (powerMax < pRfenvelopeTrace.Value[i]) {
                    powerMax = pRfenvelopeTrace.Value[i];
                }
            }

            // Uses the same band search as the other methods, with 10 of headroom added after it.
            double yrefval = 50;
            bool break_flag = false;
            while (break_flag == false) {
                double ret = yrefval - 10;
                if (powerMax < yrefval && powerMax >= ret) {
                    break_flag = true;
                } else {
                    yrefval -= 10;
                }
            }
            yrefval += 10;
            // Rise and fall get the same level. Each is written only when its own flag exists and
            // is true, and the level goes through amplitude-typed keys rather than the
            // double-typed keys used elsewhere.
            IBooleanParameter pYAutoScale_Rise = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
            if (pYAutoScale_Rise != null && pYAutoScale_Rise.Value) {
                IAmplitudeParameter pYRefVal = data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
                if (pYRefVal != null) {
                    pYRefVal.Value = yrefval;
                }
                IRelativeAmplitudeParameter pYScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
                if (pYScalePerDiv != null) {
                    pYScalePerDiv.Value = 10;
                }
            }
            IBooleanParameter pYAutoScale_Fall = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
            if (pYAutoScale_Fall != null && pYAutoScale_Fall.Value) {
                IAmplitudeParameter pYRefVal = data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
                if (pYRefVal != null) {
                    pYRefVal.Value = yrefval;
                }
                IRelativeAmplitudeParameter pYScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
                if (pYScalePerDiv != null) {
                    pYScalePerDiv.Value = 10;
                }
            }
        }
        /// <summary>
        /// Scales the multi-slot view from the PVT_MaxPwr value instead of a trace, when
        /// PVT_YAutoScale_Multi is true; Execute does not call it. A max power of −3 gives a
        /// reference level of 10 with 10 per division.
        /// </summary>
        internal static void AutoScaling_MultiSlot(IDataDictionary data) {
            IBooleanParameter pAutoScale = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Multi");
            if (pAutoScale == null){
                return;
            }
            if (pAutoScale.Value){
                IAmplitudeParameter pMaxPower = data.SafeGet<IAmplitudeParameter>("PVT_MaxPwr");
                if (pMaxPower == null){
                    return;
                }

                double yrefval = 50;
                bool break_flag = false;
                while (break_flag == false){
                    double ret = yrefval - 10;
                    if (pMaxPower.Value < yrefval && pMaxPower.Value >= ret) {
                        break_flag = true;
                    } else {
                        yrefval -= 10;
                    }
                }
                yrefval += 10;
                IDoubleParameter pYRefVal = data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Multi");
                if (pYRefVal != null) {
                    pYRefVal.Value = yrefval;
                }

                IRelativeAmplitudeParameter pYScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Multi");
                if (pYScalePerDiv != null) {
                    pYScalePerDiv.Value = 10;
                }
            }
        }
    }
}
