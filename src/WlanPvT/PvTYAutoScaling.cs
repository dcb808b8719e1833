/*
 * Sets Y reference levels and scales for the RF-envelope, rising-edge and falling-edge
 * power-versus-time views from the PVT_MaxPower parameter. Execute runs the RF-envelope pass and
 * then the rise/fall pass; each reads its own auto-scale flags and returns without change when a
 * parameter it needs is absent. When the max power magnitude is 500 or more the reference levels
 * go back to their defaults. Otherwise each is set to the multiple of 10 just above the max power,
 * and every changed view gets 10 per division.
 */
namespace BriroDor.Measurements.WlanPvT
{
    using System;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    public class PvTYAutoScaling
    {
        public static void Execute(IDataDictionary data)
        {
            AutoScaling_RfEnvelope_WLAN(data);
            AutoScaling_RiseAndFall(data);
        }

        /// <summary>
        /// Performs autoscaling for the WLAN measurement for the Rf Envelope Trace
        /// </summary>
        /// <param name="data"></param>
        internal static void AutoScaling_RfEnvelope_WLAN(IDataDictionary data)
        {
            IBooleanParameter yAutoScaleState = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            if (yAutoScaleState == null)
                return;

            IDoubleParameter yRefLevel = data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnv");
            if (yRefLevel == null)
                return;

            // When RF-envelope auto scaling is off, nothing is changed, not even the per-division
            // scale.
            if (yAutoScaleState.Value)
            {
                double testAmplitude = 500;         // initial conditions that "include" all amplitudes
                bool met = false;
                // see if the max amplitude is "Auto"
                IAmplitudeParameter maxPower = data.SafeGet<IAmplitudeParameter>("PVT_MaxPower");

                if(maxPower == null)
                {
                    return;
                }

                if (Math.Abs(maxPower.Value) >= 500)      // MaxPowerReadingValue == 500 means "Auto"
                {
                    yRefLevel.Value = yRefLevel.DefaultValue;
                }
                else
                {
                    // Steps down from 500 in steps of 10 until max power falls in [test-10, test):
                    // max power 23.5 stops at 30, and exactly 20 also gives 30 because the upper
                    // bound is excluded.
                    while (!met)
                    {

                        if (maxPower.Value < testAmplitude && maxPower.Value >= testAmplitude - 10)
                        {
                            met = true;
                        }
                        else
                        {
                            testAmplitude = testAmplitude - 10;
                        }
                    }

                    yRefLevel.Value = testAmplitude;
                }

                // The scale is written through the YScalePerDiv key, not an RF-envelope-specific
                // one, and only if that parameter exists.
                IRelativeAmplitudeParameter perDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
                if (perDiv != null)
                {
                    perDiv.Value = 10;
                }

            }
        }

        internal static void AutoScaling_RiseAndFall(IDataDictionary data)
        {
            // All six rise and fall parameters must exist; if any one is missing, neither view is
            // changed, even when the other view's parameters are all present.
            IBooleanParameter yAutoScaleRise = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
            if (yAutoScaleRise == null)
                return;

            IDoubleParameter yRefLevelRise = data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Rise");
            if (yRefLevelRise == null)
                return;

            IRelativeAmplitudeParameter yScalePerDivRise = data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
            if (yScalePerDivRise == null)
                return;

            IBooleanParameter yAutoScaleFall = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
            if (yAutoScaleFall == null)
                return;

            IDoubleParameter yRefLevelFall = data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Fall");
            if (yRefLevelFall == null)
                return;

            IRelativeAmplitudeParameter yScalePerDivFall = data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
            if (yScalePerDivFall == null)
                return;

            double testAmplitude = 500;         // initial conditions that "include" all amplitudes
            bool met = false;
            // see if the max amplitude is "Auto"
            IAmplitudeParameter maxPower = data.SafeGet<IAmplitudeParameter>("PVT_MaxPower");

            if (maxPower == null)
            {
                return;
            }

            if (Math.Abs(maxPower.Value) >= 500)      // MaxPowerReadingValue == 500 means "Auto"
            {
                // Each edge view is updated only when its own auto-scale flag is on, so rise and
                // fall are scaled independently.
                if (yAutoScaleRise.Value)
                {
                    yRefLevelRise.Value = yRefLevelRise.DefaultValue;
                    yScalePerDivRise.Value = 10;
                }
                if (yAutoScaleFall.Value)
                {
                    yRefLevelFall.Value = yRefLevelFall.DefaultValue;
                    yScalePerDivFall.Value = 10;
                }
            }
            else
            {
                // Same search as in the RF-envelope pass; one reference level is computed and
                // shared by both edges, e.g. max power -4.2 gives 0 for each.
                while (!met)
                {

                    if (maxPower.Value < testAmplitude && maxPower.Value >= testAmplitude - 10)
                    {
                        met = true;
                    }
                    else
                    {
                        testAmplitude = testAmplitude - 10;
                    }
                }

                if (yAutoScaleRise.Value)
                {
                    yRefLevelRise.Value = testAmplitude;
                    yScalePerDivRise.Value = 10;
                }
                if (yAutoScaleFall.Value)
                {
                    yRefLevelFall.Value = testAmplitude;
                    yScalePerDivFall.Value = 10;
                }
            }
        }
    }
}
