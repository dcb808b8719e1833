/*
 * Sets Y reference levels and scale per division for the GSM power-versus-time views from measured
 * power, but only for views whose Y auto-scale flag is on. Execute runs the RF envelope,
 * rise-and-fall and multi-slot passes in that order. Each pass reads the shared data dictionary
 * and returns unchanged when a key is missing or has the wrong type. The first two passes take the
 * peak of PVT_RfEnvelopeTrace inside the visible X window, and the multi-slot pass uses
 * PVT_MaxPwr. Each pass then steps down in 10-unit bands to the band holding that peak.
 */
namespace BriroDor.Measurements.PvT
{
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>PVT-Settings가 볼 Y축 오토 스케일 옵션이 켜져 있을 때 옵션의 상태에 따라 RF Envelope, Rise And Fall, Multi-Slot 등의 측정 결과에 따른 Y축 오토 스케일을 실행하는 클래스.</summary>
    internal class GsmPvtYAutoScaling : PvtYAutoScaling
    {
        #region GsmPvtYAutoScaling 생성자.

        #endregion
        
        /// <summary>
        /// The three passes are independent, so an early return in one pass does not stop the next
        /// one from running.
        /// </summary>
        public override void Execute(IDataDictionary data)
        {
            AutoScalingInRfEnvelope(data);
            AutoScalingInRiseAndFall(data);
            AutoScalingInMultiSlot(data);
        }

        /// <summary>PVT-Settings가 볼 Y축 오토 스케일 옵션이 켜져있을 때 RF Envelope에서 Y축 Auto Scaling을 실행하는 메소드.</summary>
        /// <param name="data">WCDMA PvT 측정이 가진 데이터 딕셔너리.</param>
        internal static void AutoScalingInRfEnvelope(IDataDictionary data)
        {
            IBooleanParameter yAutoScaleRfEnvData = data["PVT_YAutoScale_RfEnv"] as IBooleanParameter;
            if (yAutoScaleRfEnvData == null)
            {
                return;
            }

            // Reference-level lookup happens before the flag test, so a missing
            // PVT_YRefLevel_RfEnv skips the pass even when auto-scale is off.
            IDoubleParameter yRefLevelRfEnvData = data["PVT_YRefLevel_RfEnv"] as IDoubleParameter;
            if (yRefLevelRfEnvData == null)
            {
                return;
            }

            if (yAutoScaleRfEnvData.Value == true)
            {
                #region 화면에 출력할 데이터 포인트의 Time 시작 지점과 끝 지점을 찾는다.

                ITimeParameter sampleIntervalData = data["PVT_SampleInterval"] as ITimeParameter;
                if (sampleIntervalData == null)
                {
                    return;
                }

                IIntParameter firstBurstStartPointData = data["PVT_FirstBurstStartPoint"] as IIntParameter;
                if (firstBurstStartPointData == null)
                {
                    return;
                }

                ITimeParameter captureTimeData = data["PVT_CaptureTime"] as ITimeParameter;
                if (captureTimeData == null)
                {
                    return;
                }

                // Time zero is the first burst start sample, so the capture spans from minus the
                // pre-burst time to captureTime minus that. For example, an interval of 1e-6 s, a
                // start point of 100 and a capture of 1e-3 s give xLimitMin -1e-4 and xLimitMax
                // 9e-4.
                double xLimitMin = -1 * (sampleIntervalData.Value * firstBurstStartPointData.Value);
                double xLimitMax = captureTimeData.Value + xLimitMin;

                ITimeParameter xRefLevelRfEnvData = data["PVT_XRefLevel_RfEnv"] as ITimeParameter;
                if (xRefLevelRfEnvData == null)
                {
                    return;
                }

                ITimeParameter xScaleRfEnvData = data["PVT_XScalePerDiv_RfEnv"] as ITimeParameter;
                if (xScaleRfEnvData == null)
                {
                    return;
                }

                IEnumParameter xRefPositionRfEnvData = data["PVT_XRefPosition_RfEnv"] as IEnumParameter;
                if (xRefPositionRfEnvData == null)
                {
                    return;
                }

                // The enum value is boxed and unboxed to XRefPosition; any value other than Left,
                // Center or Right ends the pass through the default branch.
                XRefPosition xRefPosition = (XRefPosition)(xRefPositionRfEnvData.Value as object);

                double viewStartPointTimeToMeasure;
                double viewEndPointTimeToMeasure;
                // For example, with a reference of 0 and a scale of 5e-5 s, Center gives a window
                // of -2.5e-4 to 2.5e-4.
                switch (xRefPosition)
                {
                    // 현재 , xScaleRfEnvData.Value 단위로 Xmin에서 Xmax까지 표시된다.
                    // xScaleRfEnvData.Value * 10 만큼이 Xmin - Xmax의 차이값이다.
                    case XRefPosition.Left:
                        viewStartPointTimeToMeasure = xRefLevelRfEnvData.Value;
                        viewEndPointTimeToMeasure = xRefLevelRfEnvData.Value + (xScaleRfEnvData.Value * 10);
                        break;
                    case XRefPosition.Center:
                        viewStartPointTimeToMeasure = xRefLevelRfEnvData.Value - (xScaleRfEnvData.Value * 5);
                        viewEndPointTimeToMeasure = xRefLevelRfEnvData.Value + (xScaleRfEnvData.Value * 5);
                        break;
                    case XRefPosition.Right:
                        viewStartPointTimeToMeasure = xRefLevelRfEnvData.Value - (xScaleRfEnvData.Value * 10);
                        viewEndPointTimeToMeasure = xRefLevelRfEnvData.Value;
                        break;
                    default:
                        return;
                }

                // A window lying wholly outside the capture leaves the Y settings unchanged.
                if (viewStartPointTimeToMeasure > xLimitMax || viewEndPointTimeToMeasure < xLimitMin)
                {
                    return;
                }

                double viewStartTime = System.Math.Max(viewStartPointTimeToMeasure, xLimitMin);
                double viewEndTime = System.Math.Min(viewEndPointTimeToMeasure, xLimitMax);

                // Times are clamped to the capture and then turned into trace indices measured
                // from xLimitMin, truncated by the int cast. Continuing the example, -1e-4 maps to
                // 0 and 2.5e-4 maps to 350.
                int viewStartPosition = (int)((viewStartTime - xLimitMin) / sampleIntervalData.Value);
                int viewEndPosition = (int)((viewEndTime - xLimitMin) / sampleIntervalData.Value);

                #endregion

                float dataMax = float.MinValue;
                SAListParameter<float> rfEnvTraceData = data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
                // Only this pass returns when the end index goes past the trace length; the
                // rise-and-fall pass clamps it instead.
                if (rfEnvTraceData == null || viewEndPosition > rfEnvTraceData.Value.Length)
                {
                    return;
                }

                viewStartPosition = System.Math.Max(0, viewStartPosition);
                viewEndPosition = System.Math.Min(viewEndPosition, rfEnvTraceData.Value.Length);

                // The end index is exclusive. If the range is empty, dataMax stays float.MinValue,
                // and its absolute value of about 3.4e38 sends the pass to the default branch for
                // any MaxValue below that.
                for (int i = viewStartPosition; i < viewEndPosition; ++i)
                {
                    if (dataMax < rfEnvTraceData.Value[i])
                    {
                        dataMax = rfEnvTraceData.Value[i];
                    }
                }

                // The search ceiling is the largest allowed reference level. If MaxValue is zero
                // or negative, the absolute-value test below always holds and the default level is
                // used.
                double tempRefLevel = yRefLevelRfEnvData.MaxValue;
                double nextRefLevel = tempRefLevel;

                bool foundResult = false;

                // The band search runs only when the peak lies strictly between -MaxValue and
                // MaxValue; a peak outside that range resets the reference level to its default.
                if (System.Math.Abs(dataMax) >= tempRefLevel)
                {
                    yRefLevelRfEnvData.Value = yRefLevelRfEnvData.DefaultValue;
                }
                else
                {
                    // This loop lowers the ceiling by 10 until the peak falls in [ceiling - 10,
                    // ceiling). With MaxValue 30 and a peak of -12.3, the ceilings tried are 30,
                    // 20, 10, 0 and -10, and the search stops at -10.
                    while (true)
                    {
                        double prevNextRefLevel = nextRefLevel - 10;

                        if (dataMax < nextRefLevel && dataMax >= prevNextRefLevel)
                        {
                            foundResult = true;
                        }
                        else
                        {
                            nextRefLevel -= 10;
                        }

                        if (foundResult)
                        {
                            break;
                        }
                    }

                    // The level is set one band above the band holding the peak, so -10 from the
                    // example becomes 0, which keeps at least 10 units of headroom.
                    nextRefLevel += 10;
                    yRefLevelRfEnvData.Value = nextRefLevel;
                }

                // This key has no PVT_ prefix. It is set to 10 only if present, after the
                // reference level has been written.
                IRelativeAmplitudeParameter yScalePerDivRfEnvData = data["YScalePerDiv"] as IRelativeAmplitudeParameter;
                if (yScalePerDivRfEnvData != null)
                {
                    yScalePerDivRfEnvData.Value = 10;
                }
            }
        }

        /// <summary>PVT-Settings가 볼 Y축 오토 스케일 옵션이 켜져있을 때 Rise And Fall에서 Y축 Auto Scaling을 실행하는 메소드.</summary>
        /// <param name="data">WCDMA PvT 측정이 가진 데이터 딕셔너리.</param>
        internal static void AutoScalingInRiseAndFall(IDataDictionary data)
        {
            // All six rise and fall Y parameters must exist before the pass continues, even when
            // only one of the two flags is on.
            IBooleanParameter yAutoScaleRiseData = data["PVT_YAutoScale_Rise"] as IBooleanParameter;
            if (yAutoScaleRiseData == null)
            {
                return;
            }

            IAmplitudeParameter yRefLevelRiseData = data["PVT_YRefLevel_Rise"] as IAmplitudeParameter;
            if (yRefLevelRiseData == null)
            {
                return;
            }

            IRelativeAmplitudeParameter yScalePerDivRiseData = data["PVT_YScalePerDiv_Rise"] as IRelativeAmplitudeParameter;
            if (yScalePerDivRiseData == null)
            {
                return;
            }

            IBooleanParameter yAutoScaleFallData = data["PVT_YAutoScale_Fall"] as IBooleanParameter;
            if (yAutoScaleFallData == null)
            {
                return;
            }

            IAmplitudeParameter yRefLevelFallData = data["PVT_YRefLevel_Fall"] as IAmplitudeParameter;
            if (yRefLevelFallData == null)
            {
                return;
            }

            IRelativeAmplitudeParameter yScaleDivFallData = data["PVT_YScalePerDiv_Fall"] as IRelativeAmplitudeParameter;
            if (yScaleDivFallData == null)
            {
                return;
            }

            #region 화면에 출력할 데이터 포인트의 Time 시작 지점과 끝 지점을 찾는다.

            ITimeParameter sampleIntervalData = data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleIntervalData == null)
            {
                return;
            }

            IIntParameter firstBurstStartPointData = data["PVT_FirstBurstStartPoint"] as IIntParameter;
            if (firstBurstStartPointData == null)
            {
                return;
            }

            ITimeParameter captureTimeData = data["PVT_CaptureTime"] as ITimeParameter;
            if (captureTimeData == null)
            {
                return;
            }

            double xLimitMin = -1 * (sampleIntervalData.Value * firstBurstStartPointData.Value);
            double xLimitMax = captureTimeData.Value + xLimitMin;

            ITimeParameter xRefLevelRiseData = data["PVT_XRefLevel_Rise"] as ITimeParameter;
            if (xRefLevelRiseData == null)
            {
                return;
            }

            ITimeParameter xScalePerDivRiseData = data["PVT_XScalePerDiv_Rise"] as ITimeParameter;
            if (xScalePerDivRiseData == null)
            {
                return;
            }

            IEnumParameter xRefPositionRiseData = data["PVT_XRefPosition_Rise"] as IEnumParameter;
            if (xRefPositionRiseData == null)
            {
                return;
            }

            // The window starts at the left edge of the rise view as set by its X reference and
            // scale. For example, with Right, a reference of 5e-5 and a scale of 1e-5, the start
            // is -5e-5.
            double viewStartPointTimeToMeasure;
            XRefPosition xRefPosition = (XRefPosition)(xRefPositionRiseData.Value as object);
            switch (xRefPosition)
            {
                case XRefPosition.Left:
                    viewStartPointTimeToMeasure = xRefLevelRiseData.Value;
                    break;
                case XRefPosition.Center:
                    viewStartPointTimeToMeasure = xRefLevelRiseData.Value - (xScalePerDivRiseData.Value * 5);
                    break;
                case XRefPosition.Right:
                    viewStartPointTimeToMeasure = xRefLevelRiseData.Value - (xScalePerDivRiseData.Value * 10);
                    break;
                default:
                    return;
            }

            ITimeParameter xRefLevelFallData = data["PVT_XRefLevel_Fall"] as ITimeParameter;
            if (xRefLevelFallData == null)
            {
                return;
            }

            ITimeParameter xScalePerDivFallData = data["PVT_XScalePerDiv_Fall"] as ITimeParameter;
            if (xScalePerDivFallData == null)
            {
                return;
            }

            IEnumParameter xRefPositionFallData = data["PVT_XRefPosition_Fall"] as IEnumParameter;
            if (xRefPositionFallData == null)
            {
                return;
            }

            double viewEndPointTimeToMeasure;
            xRefPosition = (XRefPosition)(xRefPositionFallData.Value as object);
            // The window ends at the right edge of the fall view, so one peak search covers the
            // span from the rise view's start to the fall view's end.
            switch (xRefPosition)
            {
                case XRefPosition.Left:
                    viewEndPointTimeToMeasure = xRefLevelFallData.Value + (xScalePerDivFallData.Value * 10);
                    break;
                case XRefPosition.Center:
                    viewEndPointTimeToMeasure = xRefLevelFallData.Value + (xScalePerDivFallData.Value * 5);
                    break;
                case XRefPosition.Right:
                    viewEndPointTimeToMeasure = xRefLevelFallData.Value;
                    break;
                default:
                    return;
            }

            // As in the RF envelope pass, a window lying wholly outside the capture changes
            // nothing.
            if (viewStartPointTimeToMeasure > xLimitMax || viewEndPointTimeToMeasure < xLimitMin)
            {
                return;
            }

            double viewStartTime = System.Math.Max(viewStartPointTimeToMeasure, xLimitMin);
            double viewEndTime = System.Math.Min(viewEndPointTimeToMeasure, xLimitMax);

            int viewStartPosition = (int)((viewStartTime - xLimitMin) / sampleIntervalData.Value);
            int viewEndPosition = (int)((viewEndTime - xLimitMin) / sampleIntervalData.Value);

            #endregion

            float dataMax = float.MinValue;
            SAListParameter<float> rfEnvTraceData = data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            // This pass reads the RF envelope trace, not a separate rise or fall trace, and clamps
            // the end index to the trace length instead of returning.
            if (rfEnvTraceData == null)
            {
                return;
            }

            viewStartPosition = System.Math.Max(0, viewStartPosition);
            viewEndPosition = System.Math.Min(viewEndPosition, rfEnvTraceData.Value.Length);

            for (int i = viewStartPosition; i < viewEndPosition; ++i)
            {
                if (dataMax < rfEnvTraceData.Value[i])
                {
                    dataMax = rfEnvTraceData.Value[i];
                }
            }

            // The ceiling comes from the rise reference-level parameter, and the single result is
            // used for both rise and fall.
            double tempRefLevel = yRefLevelRiseData.MaxValue;
            double nextRefLevel = tempRefLevel;

            bool foundResult = false;

            // The default and the computed level are both written only to the views whose own
            // auto-scale flag is true, each with a scale of 10.
            if (System.Math.Abs(dataMax) >= tempRefLevel)
            {
                // Y Scale 오토 스케일을 건 Rise And Fall의 스테이터스가 켜져있으면 기본값으로 설정한다.
                if (yAutoScaleRiseData.Value == true)
                {
                    yRefLevelRiseData.Value = yRefLevelRiseData.DefaultValue;
                    yScalePerDivRiseData.Value = 10;
                }

                if (yAutoScaleFallData.Value == true)
                {
                    yRefLevelFallData.Value = yRefLevelFallData.DefaultValue;
                    yScaleDivFallData.Value = 10;
                }
            }
            else
            {
                // Same band search as the RF envelope pass: the ceiling drops by 10 until the peak
                // falls within [ceiling - 10, ceiling).
                while (true)
                {
                    double prevNextRefLevel = nextRefLevel - 10;

                    if (dataMax < nextRefLevel && dataMax >= prevNextRefLevel)
                    {
                        foundResult = true;
                    }
                    else
                    {
                        nextRefLevel -= 10;
                    }

                    if (foundResult)
                    {
                        break;
                    }
                }

                // Rise and fall receive the same reference level, one band above the peak's band.
                nextRefLevel += 10;
                if (yAutoScaleRiseData.Value == true)
                {
                    yRefLevelRiseData.Value = nextRefLevel;
                    yScalePerDivRiseData.Value = 10;
                }

                if (yAutoScaleFallData.Value == true)
                {
                    yRefLevelFallData.Value = nextRefLevel;
                    yScaleDivFallData.Value = 10;
                }
            }
        }

        /// <summary>PVT-Settings가 볼 Y축 오토 스케일 옵션이 켜져있을 때 Multi-Slot에서 Y축 Auto Scaling을 실행하는 메소드.</summary>
        /// <param name="data">WCDMA PvT 측정이 가진 데이터 딕셔너리.</param>
        internal static void AutoScalingInMultiSlot(IDataDictionary data)
        {
            IBooleanParameter yAutoScaleMultiData = data["PVT_YAutoScale_Multi"] as IBooleanParameter;
            if (yAutoScaleMultiData == null)
            {
                return;
            }

            IDoubleParameter yRefLevelMultiData = data["PVT_YRefLevel_Multi"] as IDoubleParameter;
            if (yRefLevelMultiData == null)
            {
                return;
            }

            // The whole multi-slot pass, including the PVT_MaxPwr lookup, is skipped while the
            // flag is off.
            if (yAutoScaleMultiData.Value == true)
            {
                // The multi-slot search uses a fixed ceiling of 250 rather than the parameter's
                // MaxValue.
                double tempRefLevel = 250;
                double nextRefLevel = tempRefLevel;
                bool foundResult = false;

                IAmplitudeParameter maxPowerMultiData = data["PVT_MaxPwr"] as IAmplitudeParameter;
                if (maxPowerMultiData == null)
                {
                    return;
                }

                // For example, a PVT_MaxPwr of 5.4 stops the search at a ceiling of 10, giving a
                // reference level of 20. A value whose absolute value is 250 or more resets the
                // level to its default.
                if (System.Math.Abs(maxPowerMultiData.Value) >= tempRefLevel)
                {
                    yRefLevelMultiData.Value = yRefLevelMultiData.DefaultValue;
                }
                else
                {
                    while (true)
                    {
                        double prevNextRefLevel = nextRefLevel - 10;
                        if (maxPowerMultiData.Value < nextRefLevel && maxPowerMultiData.Value >= prevNextRefLevel)
                        {
                            foundResult = true;
                        }
                        else
                        {
                            nextRefLevel -= 10;
                        }
                        
                        if (foundResult)
                        {
                            break;
                        }
                    }
                    
                    nextRefLevel += 10;
                    yRefLevelMultiData.Value = nextRefLevel;
                }

                // Unlike the RF envelope pass, this pass writes the scale of 10 to the multi-slot
                // key, and only when that key is present.
                IRelativeAmplitudeParameter yScalePerDivMultiData = data["PVT_YScalePerDiv_Multi"] as IRelativeAmplitudeParameter;
                if (yScalePerDivMultiData != null)
                {
                    yScalePerDivMultiData.Value = 10;
                }
            }
        }
    }
}
