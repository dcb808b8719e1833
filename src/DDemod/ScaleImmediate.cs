/*
 * Performs a one-shot Y auto scale for one display window. Under the data lock it reads the
 * window's selected result and format, fetches that trace and finds its largest and smallest
 * values. It then rewrites the window's Y reference level and per-division scale from them, with
 * the window's reference position deciding where the level sits.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.AppCommon;
using BriroDor.InstInterfaces;

using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.DDemod
{
    #region ScaleImmediate
    public class ScaleImmediate
    {
        public static void DoYAutoScale(IDataDictionary dict, int indexOne)
        {
            // Hold data lock to avoid DataGetter access violation if acquisition complete
            lock (DataObject.SyncRoot)
            {
            // The callback receives a one-based window number, so window 1 maps to element 0 of
            // each per-window parameter array.
            int indexZero = indexOne - 1;

            IEnumParameterArray windowResultSelectionArray = dict.SafeGet<IEnumParameterArray>("WindowResultSelection");
            IEnumParameter winResultSel = windowResultSelectionArray[indexZero] as IEnumParameter;

            IEnumParameterArray windowResultFormatArray = dict.SafeGet<IEnumParameterArray>("WindowResultFormat");
            IEnumParameter winResultFormat = windowResultFormatArray[indexZero] as IEnumParameter;

            SAListParameter<float> traceData = DDemodResultUtils.GetTraceDataForYScaleAuto(dict, (TraceDataType)winResultSel.Value, (TraceFormatType)winResultFormat.Value);

            // When there is no trace for this result and format, the scale settings stay
            // unchanged.
            if (traceData == null)
            {
                return;
            }

            int iMaxIndex = 0;
            int iMinIndex = 0;
            bool isMaxIndexExcursion = false;
            bool isMinIndexExcursion = false;
            float maxVal = float.MinValue;
            float minVal = float.MaxValue;

            // An empty trace also leaves the settings alone, because nothing inside this block
            // runs.
            if (traceData.Value.Length > 0)
            {
                // Since all non-defined and error tracking values are NaN, we will not get a -9.9E37 minimum if there are tracking values
                isMaxIndexExcursion = DDemodResultUtils.FindMaxMinIndex_NoExcursion(traceData.Value, out iMaxIndex, true, 0, float.MinValue);
                isMinIndexExcursion = DDemodResultUtils.FindMaxMinIndex_NoExcursion(traceData.Value, out iMinIndex, false, 0, float.MaxValue);

                // When a search reports no usable index, or an index outside the trace, the first
                // sample is used instead; if both searches fail, max equals min and the span check
                // below skips the rescale.
                maxVal = (isMaxIndexExcursion && iMaxIndex >= 0 && iMaxIndex < traceData.Value.Length) ? traceData.Value[iMaxIndex] : traceData.Value[0];
                minVal = (isMinIndexExcursion && iMinIndex >= 0 && iMinIndex < traceData.Value.Length) ? traceData.Value[iMinIndex] : traceData.Value[0];

                // A flat trace would give a zero per-division value, so the scale changes only
                // when the span is positive.
                if (maxVal - minVal > float.Epsilon)
                {
                    IEnumParameter yRefPos = dict.SafeGet<IEnumParameterArray>("YRefPos")[indexZero];
                    IDoubleParameter yRefLevel = dict.SafeGet<IDoubleParameterArray>("YRefLevel")[indexZero];
                    IDoubleParameter yScale = dict.SafeGet<IDoubleParameterArray>("YPerDiv")[indexZero];
                    // The span is spread over eight divisions: max 4 and min -4 give perDiv 1.
                    double perDiv = (maxVal - minVal) / 8.0;

                    switch ((BriroDor.Types.YRefPosition)yRefPos.Value)
                    {
                        case BriroDor.Types.YRefPosition.Center:
                            // For I/Q time results in IQ or Const format the centre reference is
                            // pinned to 0; other results centre on the midpoint, which is also 0
                            // for max 4 and min -4.
                            if ((winResultSel.Value.Equals(TraceDataType.IqMeasTime) ||
                                winResultSel.Value.Equals(TraceDataType.IqRefTime)) &&
                                (winResultFormat.Value.Equals(TraceFormatType.IQ) ||
                                winResultFormat.Value.Equals(TraceFormatType.Const)))
                            {
                                yRefLevel.Value = 0;
                            }
                            else
                            {
                                yRefLevel.Value = (maxVal + minVal) / 2.0;
                            }
                            break;

                        case BriroDor.Types.YRefPosition.Bottom:
                            // This leaves one division of margin below the minimum, so min -4 with
                            // perDiv 1 gives -5.
                            yRefLevel.Value = minVal - perDiv;
                            break;

                        case BriroDor.Types.YRefPosition.Top:
                        default:
                            // Unknown positions are treated like Top, one division above the
                            // maximum, so max 4 with perDiv 1 gives 5.
                            yRefLevel.Value = maxVal + perDiv;
                            break;
                    }

                    yScale.Value = perDiv;
                }
            }
            }
        }
    }

    #endregion
}
