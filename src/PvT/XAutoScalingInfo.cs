using System;
using System.Linq;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    abstract class PvtXAutoScaling {

        public abstract void Execute(IDataDictionary data);

        protected class RefLevelAndScalePerDiv {
            public double RefLevel;
            public double ScalePerDiv;

            public RefLevelAndScalePerDiv(double refLevel, double scalePerDiv) {
                RefLevel = refLevel;
                ScalePerDiv = scalePerDiv;
            }
        }
    }

    /// <summary>
    /// Recomputes the time axis for each of the four PvT windows; a window is changed only when its
    /// own auto-scale flag is on.
    /// </summary>
    class GsmPvtXAutoScaling : PvtXAutoScaling {

        public override void Execute(IDataDictionary data) {
            AutoScalingInRfEnvelopeWin(data);
            AutoScalingInRiseWin(data);
            AutoScalingInFallWin(data);
            AutoScalingInMultiSlotWin(data);
        }

        public static void AutoScalingInRfEnvelopeWin(IDataDictionary data) {
            if(data.SafeGetValue<bool>("PVT_XAutoScale_RfEnv")) {
                RefLevelAndScalePerDiv results = CalcXRefLevelRfEnvGsmEdge(data.SafeGetValue<XRefPosition>("PVT_XRefPosition_RfEnv"), data.SafeGetValue<double>("PVT_CaptureTime"));
                SetScalingResults(results, data, "PVT_XRefLevel_RfEnv", "PVT_XScalePerDiv_RfEnv");
            }
        }

        public static void AutoScalingInRiseWin(IDataDictionary data) {
            if(data.SafeGetValue<bool>("PVT_XAutoScale_Rise")) {
                var resultPair = CalcXRefLevelRise(
                    data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Rise"),
                    data.SafeGetValue<double>("PVT_SampleInterval"),
                    data.SafeGetValue<int>("PVT_FirstBurstStartPoint"));
                SetScalingResults(resultPair, data, "PVT_XRefLevel_Rise", "PVT_XScalePerDiv_Rise");
            }
        }

        public static void AutoScalingInFallWin(IDataDictionary data) {
            if(data.SafeGetValue<bool>("PVT_XAutoScale_Fall")) {
                RefLevelAndScalePerDiv resultPair = CalcXRefLevelFall(
                    data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Fall"),
                    data.SafeGetValue<double>("PVT_SampleInterval"),
                    data.SafeGetValue<int>("PVT_FirstBurstStartPoint"),
                    data.SafeGetValue<int>("PVT_FirstBurstStopPoint"));
                SetScalingResults(resultPair, data, "PVT_XRefLevel_Fall", "PVT_XScalePerDiv_Fall");
            }
        }

        public static void AutoScalingInMultiSlotWin(IDataDictionary data) {
            if(data.SafeGetValue<bool>("PVT_XAutoScale_Multi")) {
                RefLevelAndScalePerDiv resultPair = CalcXRefLevelMulti(
                    data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Multi"),
                    data.SafeGetValue<double>("PVT_SampleInterval"),
                    data.SafeGetValue<int>("PVT_FirstBurstStartPoint"),
                    data.SafeGetValue<double>("PVT_CaptureTime"));
                SetScalingResults(resultPair, data, "PVT_XRefLevel_Multi", "PVT_XScalePerDiv_Multi");
            }
        }

        /// <summary>
        /// Writes the reference level and then the scale; each parameter set may fire its own
        /// change handling.
        /// </summary>
        private static void SetScalingResults(RefLevelAndScalePerDiv resultSet, IDataDictionary data, string refLevelKey, string scalePerDivKey) {
            IDoubleParameter refLevelParam = data.SafeGet<IDoubleParameter>(refLevelKey);
            refLevelParam.Value = resultSet.RefLevel;

            IDoubleParameter scalePerDivParam = data.SafeGet<IDoubleParameter>(scalePerDivKey);
            scalePerDivParam.Value = resultSet.ScalePerDiv;
        }

        // --------------------------------------------------------
        // ------------Common Functions in Different Cases:--------
        // -----------Trace Buffer: ResPwrEnvTrace-----------------
        //                        RF Envelope
        // --------------------------------------------------------
        /// <summary>
        /// Get the trace info in RF Envelope and calculate the X scaling RefLevel
        /// </summary>
        public static double CalcXRefLevelRfEnvGsmEdge(IDataDictionary data) {
            return CalcXRefLevelRfEnvGsmEdge(
                data.SafeGetValue<XRefPosition>("PVT_XRefPosition_RfEnv"), 
                data.SafeGetValue<double>("PVT_CaptureTime"))
                .RefLevel;
        }

        /// <summary>
        /// Get the trace info in RF Envelope and calculate the X scaling/div
        /// </summary>
        public static double CalcXScalePerDivRfEnvGsmEdge(IDataDictionary data) {
            return CalcXRefLevelRfEnvGsmEdge(
                data.SafeGetValue<XRefPosition>("PVT_XRefPosition_RfEnv"),
                data.SafeGetValue<double>("PVT_CaptureTime"))
                .ScalePerDiv;
        }

        /// <summary>
        /// The capture start is fixed, and the span is capped at 0.7 ms over ten divisions. E.g. a
        /// capture time of 1 ms gives 0.7 ms, so 70 us/div, and Center = -65 us + 350 us = 285 us.
        /// </summary>
        private static RefLevelAndScalePerDiv CalcXRefLevelRfEnvGsmEdge(XRefPosition xRefPosition, double resultCaptureTime) {
            double CapStart = -65e-6;  // this is the hardcoded Cap Start for RF envelope
            double CapTime = Math.Min(resultCaptureTime, 0.7e-3);  // Result Capture time for RF envelope=0.7/ARB rate. ARB rate=1MHz in GSM
            double Display = 10;
            double referenceLevel = CapStart;

            // A position other than the three cases keeps the Left value set above.
            switch(xRefPosition) {
                case XRefPosition.Left:
                    referenceLevel = CapStart;
                    break;

                case XRefPosition.Center:
                    referenceLevel = CapStart + CapTime / 2; 
                    break;

                case XRefPosition.Right:
                    referenceLevel = CapStart + CapTime;
                    break;
            }
            return new RefLevelAndScalePerDiv(referenceLevel, CapTime / Display);
        }

        // --------------------------------------------------------
        // ----------Common Functions in Different Cases:----------
        // -----------Trace Buffer: Power Vs. Time-----------------
        //                          Rise
        // --------------------------------------------------------
        /// <summary>
        /// Get the trace info and calculate the XScaling RefLevel
        /// If the XXXPostion is set to Left, the RefLevel is the pre-trigger time.
        /// If it is set to Center, the RefLevel is the pre-trigger time + 50us.
        /// If it is set to Right, the RefLevel is the pre-trigger time + 100us.
        /// The ScalePerDiv is fixed at 10us.
        /// 
        /// Note on the calculation:
        /// The pre-trigger time is -FirstBurstStartPoint * SampleInterval, limited to no less than -50us.
        /// </summary>
        public static double CalcXRefLevelRise(IDataDictionary data) {
            return CalcXRefLevelRise(
                data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Rise"),
                data.SafeGetValue<double>("PVT_SampleInterval"),
                data.SafeGetValue<int>("PVT_FirstBurstStartPoint"))
                .RefLevel;
        }

        public static double CalcXScalePerDivRise(IDataDictionary data) {
            return CalcXRefLevelRise(
                data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Rise"),
                data.SafeGetValue<double>("PVT_SampleInterval"),
                data.SafeGetValue<int>("PVT_FirstBurstStartPoint"))
                .ScalePerDiv;
        }

        /// <summary>
        /// The pre-trigger is clamped to at least -50 us. E.g. 2 us sampling with start point 40
        /// gives -80 us, clamped to -50 us; Center is then 0 and Right 50 us.
        /// </summary>
        private static RefLevelAndScalePerDiv CalcXRefLevelRise(XRefPosition xRefPosition, double sampleInterval, int firstBurstStartPoint) {
            // A start point of zero gives a zero pre-trigger, so Left sits at 0 s.
            double preTriggerTime = -1.0 * (sampleInterval * firstBurstStartPoint);  // REAL span from the start of measurement to the EFFECTIVE "zero" point on graphical display
            preTriggerTime = Math.Max(preTriggerTime, -50e-6);

            double referenceLevel = preTriggerTime;  // Set left as the default

            switch(xRefPosition) {
                case XRefPosition.Left:
                    referenceLevel = preTriggerTime; 
                    break;

                case XRefPosition.Center:
                    referenceLevel = preTriggerTime + 50e-6; 
                    break;

                case XRefPosition.Right:
                    referenceLevel = preTriggerTime + 100e-6;
                    break;
            }
            return new RefLevelAndScalePerDiv(referenceLevel, 10e-6);
        }

        // --------------------------------------------------------
        // ----------Common Functions in Different Cases:----------
        // -----------Trace Buffer: Power Vs. Time-----------------
        //                          Fall
        // --------------------------------------------------------
        /// <summary>
        /// Get the trace info and calculate the XScaling
        /// If the XXXPostion is set to Left, the RefLevel is timeSpan - 100us.
        /// If it is set to Center, the RefLevel is timeSpan - 50us.
        /// If it is set to Right, the RefLevel is timeSpan.
        /// The ScalePerDiv is fixed at 10us.
        /// 
        /// Note on the calculation:
        /// preTriggerTime = -FirstBurstStartPoint * SampleInterval, limited to no less than -50us.
        /// timeSpan = FirstBurstStopPoint * SampleInterval + preTriggerTime + 50us.
        /// </summary>
        public static double CalcXRefLevelFall(IDataDictionary data) {
            return CalcXRefLevelFall(
                data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Fall"),
                data.SafeGetValue<double>("PVT_SampleInterval"),
                data.SafeGetValue<int>("PVT_FirstBurstStartPoint"),
                data.SafeGetValue<int>("PVT_FirstBurstStopPoint"))
                .RefLevel;
        }

        public static double CalcXScalePerDivFall(IDataDictionary data) {
            return CalcXRefLevelFall(
                data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Fall"),
                data.SafeGetValue<double>("PVT_SampleInterval"),
                data.SafeGetValue<int>("PVT_FirstBurstStartPoint"),
                data.SafeGetValue<int>("PVT_FirstBurstStopPoint"))
                .ScalePerDiv;
        }

        /// <summary>
        /// E.g. 1 us sampling, start point 30 and stop point 577: pre-trigger -30 us, span 577 - 30
        /// + 50 = 597 us, so Left 497 us, Center 547 us and Right 597 us.
        /// </summary>
        private static RefLevelAndScalePerDiv CalcXRefLevelFall(XRefPosition xRefPosition, double sampleInterval, int firstBurstStartPoint, int firstBurstStopPoint) {
            double preTriggerTime = -1.0 * (sampleInterval * firstBurstStartPoint);  // REAL span from the start of measurement to the EFFECTIVE "zero" point on graphical display
            preTriggerTime = Math.Max(preTriggerTime, -50e-6);

            double timeSpan = (sampleInterval * firstBurstStopPoint) + preTriggerTime + 50e-6;  // FirstBurstStopPoint*SampleInterval + preTriggerTime + 50us
            // Like Rise, the view is 100 us wide at 10 us/div, ending at the span for Right.
            double referenceLevel = timeSpan - 100e-6;  // Set left as the default

            switch(xRefPosition) {
                case XRefPosition.Left:
                    referenceLevel = timeSpan - 100e-6;
                    break;

                case XRefPosition.Center:
                    referenceLevel = timeSpan - 50e-6;
                    break;

                case XRefPosition.Right:
                    referenceLevel = timeSpan;
                    break;
            }
            return new RefLevelAndScalePerDiv(referenceLevel, 10e-6);
        }

        // --------------------------------------------------------
        // ----------Common Functions in Different Cases:----------
        // -----------Trace Buffer: Power Vs. Time-----------------
        //                          Multi
        // --------------------------------------------------------
        /// <summary>
        /// Get the trace info and calculate the XScaling
        /// If the XXXPostion is set to Left, the RefLevel is the pre-trigger.
        /// If it is set to Center, the RefLevel is the pre-trigger + half of Capture Time.
        /// If it is set to Right, the RefLevel is the pre-trigger + Capture Time.
        /// The ScalePerDiv is Capture Time/10.
        /// </summary>
        public static double CalcXRefLevelMulti(IDataDictionary data) {
            return CalcXRefLevelMulti(
                data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Multi"),
                data.SafeGetValue<double>("PVT_SampleInterval"),
                data.SafeGetValue<int>("PVT_FirstBurstStartPoint"),
                data.SafeGetValue<double>("PVT_CaptureTime"))
                .RefLevel;
        }

        public static double CalcXScalePerDivMulti(IDataDictionary data) {
            return CalcXRefLevelMulti(
                data.SafeGetValue<XRefPosition>("PVT_XRefPosition_Multi"),
                data.SafeGetValue<double>("PVT_SampleInterval"),
                data.SafeGetValue<int>("PVT_FirstBurstStartPoint"),
                data.SafeGetValue<double>("PVT_CaptureTime"))
                .ScalePerDiv;
        }

        /// <summary>
        /// Unlike Rise and Fall, the pre-trigger is not clamped here, and the capture time is not
        /// capped as it is for the RF envelope. E.g. 1 us sampling, start point 100, 4.6 ms
        /// capture: Left -100 us, Center 2.2 ms, 460 us/div.
        /// </summary>
        private static RefLevelAndScalePerDiv CalcXRefLevelMulti(XRefPosition xRefPosition, double sampleInterval, int firstBurstStartPoint, double resultCaptureTime) {
            double preTriggerTime = -1.0 * (sampleInterval * firstBurstStartPoint);  // REAL span from the start of measurement to the EFFECTIVE "zero" point on graphical display
            double referenceLevel = preTriggerTime;  // Set left as the default

            switch(xRefPosition) {
                case XRefPosition.Left:
                    referenceLevel = preTriggerTime;
                    break;

                case XRefPosition.Center:
                    referenceLevel = preTriggerTime + resultCaptureTime / 2;
                    break;

                case XRefPosition.Right:
                    referenceLevel = preTriggerTime + resultCaptureTime;
                    break;
            }
            return new RefLevelAndScalePerDiv(referenceLevel, resultCaptureTime / 10);
        }
    }
}
