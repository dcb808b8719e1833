/*
 * Picks a y-axis reference level and dB-per-division scale so that the enabled limit lines and
 * trace points fit on a ten-division display. Execute reads every input from the data dictionary
 * and returns without changing anything when one of them is missing or the limit and trace arrays
 * differ in size. It gathers the overall maximum and minimum and places the top of the grid about
 * 20 dB above the maximum on a 10 dB boundary. It then lowers the top and widens the scale until
 * the minimum fits. The top is shifted for the reference position and written back only outside a
 * hysteresis band, while the scale is written on every run that gets past the checks.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.SpuriousEmission;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Auto scaling.
    /// Logic: 
    /// 0 find bounds of value 1.max upper 2.min lower
    /// 1 find y-axes max value
    /// 2 calc y-reference value
    /// </summary>
    internal class AutoScale
    {
        #region PUBLIC METHOD

        /// <summary>
        /// Main method
        /// </summary>
        /// <param name="data"></param>
        public static void Execute(IDataDictionary data, bool isFirstAutoScaling)
        {
            // Get data needed
            IAmplitudeParameterArray RangeStartLimitArray = data.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStartLimitArray);
            if (RangeStartLimitArray == null)
            {
                return;
            }
            IAmplitudeParameterArray RangeStopLimitArray = data.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStopLimitArray);
            if (RangeStopLimitArray == null)
            {
                return;
            }
            if (RangeStartLimitArray.Size != RangeStopLimitArray.Size)
            {
                return;
            }
            SAListParameterArray<float> ResultTrace1Array = data.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);
            if (ResultTrace1Array == null)
            {
                return;
            }
            if (RangeStartLimitArray.Size != ResultTrace1Array.Size)
            {
                return;
            }
            IBooleanParameterArray rangeStateArray = data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
            if (rangeStateArray == null)
            {
                return;
            }
            IRelativeAmplitudeParameter yScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            if (yScalePerDiv == null)
            {
                return;
            }
            IAmplitudeParameter yRefValue = data.SafeGet<IAmplitudeParameter>("YRefValue");
            if (yRefValue == null)
            {
                return;
            }
            /*****
             Step 1: find the upper and lower bounds
             *****/
            // Find the max and min bounds
            double maxValue = double.MinValue;
            double minValue = double.MaxValue;
            for (int i = 0; i < RangeStartLimitArray.Size; i++)
            {
                // A disabled range adds neither its limits nor its trace points; an enabled one
                // adds both limits and every point of its own trace list.
                if (rangeStateArray[i].Value)
                {
                    maxValue = Math.Max(maxValue, Math.Max(RangeStartLimitArray[i].Value, RangeStopLimitArray[i].Value));

                    minValue = Math.Min(minValue, Math.Min(RangeStartLimitArray[i].Value, RangeStopLimitArray[i].Value));

                    SAListValue<float> listValue = ResultTrace1Array[i].Value;
                    for (int j = 0; j < listValue.Length; j++)
                    {
                        maxValue = Math.Max(maxValue, (double)listValue[j]);
                        minValue = Math.Min(minValue, (double)listValue[j]);
                    }
                }
            }
            
            // process for ZeroSpan view
            if (data.SafeGetValue<bool>("GateView"))
            {
                // In gate view the zero-span trace widens the bounds too; a missing trace or a
                // null value is skipped.
                SAListParameter<float> listParam = data.SafeGet<SAListParameter<float>>(SpuriousEmissionNameStrings.ZeroSpanTrace) as SAListParameter<float>;
                if (listParam != null && listParam.Value != null)
                {
                    SAListValue<float> listValue = listParam.Value;
                    {
                        for (int j = 0; j < listValue.Length; j++)
                        {
                            maxValue = Math.Max(maxValue, (double)listValue[j]);
                            minValue = Math.Min(minValue, (double)listValue[j]);
                        }
                    }
                }
            }

            /*****
            Step 2: calc new y-ref value
            *****/
            // Calculate y-ref value 20dB above the max value, rounded to the scale
            int axes = 10;
            double scale = 10;
            double yRef = 0;
            double yRefOffset = 20;

            if (maxValue != double.MinValue && minValue != double.MaxValue)
            {
                double refLvlMin = -30;
                IRelativeAmplitudeParameter refLevelOffset = data["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;
                if (refLevelOffset != null)
                    refLvlMin += refLevelOffset.Value;
                // Example: a maximum of -33 gives -13, which rounds up to -10 with only 3 dB of
                // rounding, so -10 is kept. A maximum of -37 gives -17, which rounds up to -10
                // with 7 dB of rounding, so the top becomes -20. With no offset parameter the
                // floor is -30, so a maximum of -60 gives -40, which is raised to -30.
                yRef = maxValue + 20;
                double tmpYRef = Math.Ceiling(yRef / scale) * scale;
                if (tmpYRef < refLvlMin)        //for range view, must greater than -30dBm
                    yRef = refLvlMin;
                else if ((tmpYRef - yRef) > 5)  //for range view, greater than adjsut 10dB Adjust will cause display error
                    yRef = tmpYRef - 10;
                else
                    yRef = tmpYRef;

                // Lower the ref and widen the scale until the min value fits
                if ((yRef - (axes * scale)) > minValue)
                {
                    // Reached only when the grid bottom (the top minus ten divisions) still lies
                    // above the minimum. The top first comes down in 5 dB steps while it stays
                    // more than 5 dB above the maximum and not below the floor.
                    double tmp = 5;

                    while (yRef - (axes * scale) > minValue && yRef - tmp > (maxValue + 5) && yRef - tmp >= refLvlMin)
                    {
                        yRef -= tmp;
                        yRefOffset -= tmp;
                    }


                    // The scale then grows in 5 dB steps, capped by the parameter's MaxValue.
                    // Example: with a top of -10 and a minimum of -130, the bottom at -110 is too
                    // high, so the scale becomes 15 and the bottom moves to -160.
                    for (double tmpScale = 5; yRef - (axes * scale) > minValue && (scale + tmpScale) <= yScalePerDiv.MaxValue; scale += tmpScale)
                    {
                        // nop
                    }
                }
            }

            /*****
            Step 3: apply ref position and adjust based on 0 or 5
            *****/
            // Update parameters
            double newYRefValue = yRef;
            IEnumParameter yRefPosition = data.SafeGet<IEnumParameter>("YRefPosition");
            // Center and Bottom0 take half or all of the grid height (scale times ten) off the
            // computed top; other positions keep yRef. Example: top -10 and scale 10 give -60 for
            // Center and -110 for Bottom0.
            switch ((YRefPosition)yRefPosition.Value)
            {
                case YRefPosition.Top0:
                    newYRefValue = yRef;
                    break;
                case YRefPosition.Center:
                    newYRefValue = yRef - scale * axes / 2;
                    break;
                case YRefPosition.Bottom0:
                    newYRefValue = yRef - scale * axes;
                    break;
            }

            // Hysteresis: the new reference is written only if it moves more than m from the
            // current one, unless the current value is not a multiple of 5 or this is the first
            // auto-scale. With the full 20 dB headroom m is 19, so a current -10 is kept for any
            // new value from -29 to 9. Each earlier 5 dB step narrows m, never below 1.
            bool modulo = Math.Floor(yRefValue.Value / 5) == yRefValue.Value / 5;
            double m = Math.Max(1, yRefOffset - 1);
            bool rule1 = (newYRefValue < (yRefValue.Value - m)) || (newYRefValue > (yRefValue.Value + m));
            // Equals, unlike ==, treats NaN as equal to NaN, so a NaN result is never written.
            if (((rule1 || !modulo) || isFirstAutoScaling) && !newYRefValue.Equals(double.NaN)) {
                yRefValue.Value = newYRefValue;
            }

            yScalePerDiv.Value = scale;
        }

        #endregion
    }
}
