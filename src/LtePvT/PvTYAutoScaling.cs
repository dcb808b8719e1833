/*
 * Sets the power-axis (Y) reference level and per-division value for the envelope, rise and fall
 * views from the measured peak power. Execute runs the envelope step, then a single step that
 * covers rise and fall together. Each step needs all of its parameters present, then scales only
 * the views whose flag is on. YAutoScalingCalculation does the shared work: it puts the reference
 * on the multiple of 10 just above the peak and sets 10 per division. Under two named parent modes
 * it also widens the divisions so the minimum off power fits on screen.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LtePvT
{
    public class PvTYAutoScaling
    {
        public static void Execute(IDataDictionary data)
        {
            AutoScaling_RfEnvelope_TDLTE(data);
            AutoScaling_RiseAndFall(data);
        }

        /// <summary>
        /// The envelope per-division value lives under the plain YScalePerDiv key, the same key
        /// YScaleDivRfEnvDepInfo and YAutoScaleRfEnvDepInfo use.
        /// </summary>
        internal static void AutoScaling_RfEnvelope_TDLTE(IDataDictionary data)
        {
            IBooleanParameter YScale = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            if (YScale == null)
            {
                return;
            }

            IDoubleParameter YScaleRefLevel = data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnv");
            if (YScaleRefLevel == null)
            {
                return;
            }

            IRelativeAmplitudeParameter YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            if (YScaleDiv == null)
            {
                return;
            }

            if (YScale.Value)
            {
                YAutoScalingCalculation(data, YScaleRefLevel, YScaleDiv);
            }
        }

        /// <summary>
        /// All six rise and fall parameters must exist before either view is scaled, so a missing
        /// fall parameter also stops the rise view.
        /// </summary>
        internal static void AutoScaling_RiseAndFall(IDataDictionary data)
        {
            IBooleanParameter YScaleRise = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
            if (YScaleRise == null)
            {
                return;
            }
            
            IDoubleParameter YRiseLevLevel = data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Rise");
            if ( YRiseLevLevel == null)
            {
                return;
            }

            IRelativeAmplitudeParameter YScaleDivRise = data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
            if (YScaleDivRise == null)
            {
                return;
            }
            
            IBooleanParameter YScaleFall = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
            if (YScaleFall == null)
            {
                return;
            }
            
            IDoubleParameter YScaleRefLevelFall = data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Fall");
            if ( YScaleRefLevelFall == null)
            {
                return;
            }

            IRelativeAmplitudeParameter YScaleDivFall = data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
            if (YScaleDivFall == null)
            {
                return;
            }

            // Both views are computed from the same measured powers, so with both flags on they
            // normally end with the same reference and scale.
            if (YScaleRise.Value)
            {
                YAutoScalingCalculation(data, YRiseLevLevel, YScaleDivRise);
            }

            if (YScaleFall.Value)
            {
                YAutoScalingCalculation(data, YScaleRefLevelFall, YScaleDivFall);
            }
        }

        /// <summary>
        /// Steps a 10-wide band down from 500 until it holds the peak. For a peak of -23.4 the band
        /// passes 500..490 and onward down to -20..-30, so the reference becomes -20.
        /// </summary>
        internal static void YAutoScalingCalculation(IDataDictionary data, IDoubleParameter yScaleRefLevel, IRelativeAmplitudeParameter yScaleDiv)
        {
            double yMax = 500;
            bool resolutionCaluationCompleted = false;

            IAmplitudeParameter maxPowerLevel = data.SafeGet<IAmplitudeParameter>("PVT_MaxPower");
            if (maxPowerLevel == null)
            {
                return;
            }

            // A NaN peak leaves both values unchanged; the band search below could never match it.
            if (double.IsNaN(maxPowerLevel.Value))
            {
                return;
            }

            // A peak of magnitude 500 or more, infinity included, resets only the reference to its
            // default. Any smaller peak is caught at the latest by the band -490..-500.
            if (Math.Abs(maxPowerLevel.Value) >= 500)
            {
                yScaleRefLevel.Value = yScaleRefLevel.DefaultValue;
            }
            else
            {
                while (resolutionCaluationCompleted == false)
                {
                    double yMin = yMax - 10;
                    if (maxPowerLevel.Value < yMax && maxPowerLevel.Value >= yMin)
                    {
                        resolutionCaluationCompleted = true;
                    }
                    else
                    {
                        yMax -= 10;
                    }
                }
                // want the ref level on a division line so adjust here.
                yScaleRefLevel.Value = yMax;
            }
            // Ten divisions of 10 put the bottom of the screen 100 below the reference.
            yScaleDiv.Value = 10;

            //Applying AutoScale once SA starts, Displays a wide trace as we set a default value 
            if ((data.Parent as ISaveRecallable).Name == "LTEADVTDD" || (data.Parent as ISaveRecallable).Name == "LTEADVFDD")
            {
                // Widening happens only when the link is not SidelinkUE and the trace state is
                // true; otherwise 10 per division stays.
                IBooleanParameter traceState = data.SafeGet<IBooleanParameter>("PVT_70usRMSTraceState");
                IEnumParameter linkType = data.SafeGet<IEnumParameter>("DemodLTELinkType");
                if ((LteLinkType)linkType.Value == LteLinkType.SidelinkUE || traceState.Value == false)
                    return;

                IAmplitudeParameter minPowerLevel = data.SafeGet<IAmplitudeParameter>("PVT_MinOffPower");
                // A NaN minimum keeps the 10 per division just set.
                if (double.IsNaN(minPowerLevel.Value))
                {
                    return;
                }
                else
                {
                    yMax = yScaleRefLevel.Value;
                    // If the minimum already lies at or above the bottom of the ten-division screen,
                    // the 10 dB per division is kept.
                    if (minPowerLevel.Value >= yMax - 10 * yScaleDiv.Value)
                        return;

                    // The minimum's band search starts at the current screen bottom and steps down
                    // by 10.
                    yMax -= (10 * yScaleDiv.Value);
                    resolutionCaluationCompleted = false;
                    while (resolutionCaluationCompleted == false)
                    {
                        double yMin = yMax - 10;
                        if (minPowerLevel.Value < yMax && minPowerLevel.Value >= yMin)
                        {
                            resolutionCaluationCompleted = true;
                        }
                        else
                        {
                            yMax -= 10;
                        }
                    }

                    // Ten divisions must reach the bottom of the minimum's band. For a reference
                    // of -20 and a minimum of -135, the search stops at band -130..-140, giving
                    // (-20 - -140) / 10 = 12 per division.
                    yScaleDiv.Value = (yScaleRefLevel.Value - (yMax - 10)) / 10;
              }
            }
        }
    }
}
