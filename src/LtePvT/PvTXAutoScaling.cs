/*
 * Sets the time-axis (X) reference level and scale per division for the RF-envelope, rise and fall
 * views, each only when that view's own X auto-scale flag is on. Execute runs the three steps in
 * turn. Each step reads its inputs from the shared data dictionary and returns without changes
 * when a required parameter is missing. It writes the reference and per-division values back into
 * the same dictionary. The envelope view is sized from the capture time, while the rise and fall
 * views sit around the ramp start with a fixed narrow scale that two named parent modes can widen.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class PvTXAutoScaling
    {
        /// <summary>
        /// None of the three steps reads a parameter that another writes, so each runs
        /// independently of the others.
        /// </summary>
        public static void Execute(IDataDictionary data)
        {
            AutoScaling_RfEnvelope_TDLTE(data);
            AutoScaling_Rise(data);
            AutoScaling_Fall(data);
        }

        /// <summary>
        /// The ten divisions cover the whole capture, and the reference moves with the chosen
        /// position. For a capture time of 0.01, Center gives a reference of 0.005, Right gives
        /// 0.01 and Left gives -0.0001, always with 0.001 per division.
        /// </summary>
        internal static void AutoScaling_RfEnvelope_TDLTE(IDataDictionary data)
        {
            IBooleanParameter xScale = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            // A missing flag leaves the envelope axis untouched, as does a flag that is off.
            if (xScale == null)
            {
                return;
            }

            if (xScale.Value)
            {
                IEnumParameter xRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
                if (xRefPosition == null)
                {
                    return;
                }
                
                ITimeParameter captureTime = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
                if (captureTime == null)
                {
                    return;
                }

                // newX stays the capture time. Only xOffset becomes the reference, and newX is
                // used again below for the scale.
                double newX = captureTime.Value;
                double xOffset = 0.0;

                // A position outside the three cases leaves the reference at 0.0.
                switch ((XRefPosition)xRefPosition.Value)
                {
                    case XRefPosition.Left:
                        xOffset = -0.0001;      // a very small negative value to make trace fall in range
                        break;
                    case XRefPosition.Center:
                        xOffset = newX / 2;
                        break;
                    case XRefPosition.Right:
                        xOffset = newX;
                        break;
                    default:
                        break;
                }

                ITimeParameter xRefLevel = data.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv");
                // Reference and scale are written separately, so a missing one does not stop the
                // other.
                if (xRefLevel != null)
                {
                    xRefLevel.Value = xOffset;
                }

                ITimeParameter xScalePerDiv = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
                if (xScalePerDiv != null)
                {
                    xScalePerDiv.Value = newX / 10;
                }
            }
        }

        /// <summary>
        /// The axis is placed around the ramp-up start and shifted by 2.0e-5 for Left or Right. A
        /// start of 3.0e-5 gives 1.0e-5 for Left, 3.0e-5 for Center and 5.0e-5 for Right.
        /// </summary>
        internal static void AutoScaling_Rise(IDataDictionary data)
        {
            IBooleanParameter xScale = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
            if (xScale == null)
            {
                return;
            }

            if (xScale.Value)
            {
                IEnumParameter xRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
                if (xRefPosition == null)
                {
                    return;
                }

                // The method stops if this parameter is missing, although its value is not read
                // here.
                ITimeParameter actualSampleInterval = data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
                if (actualSampleInterval == null)
                {
                    return;
                }
                
                ITimeParameter RampUpStart = data.SafeGet<ITimeParameter>("PVT_RampUpStart");
                if (RampUpStart == null)
                {
                    return;
                }

                //if AutoScaling is Selected before running the measurement, then Max and Min Power values will be NaN, So X scale should be proper
                double rampUpStartTime = RampUpStart.Value;
                // With a NaN start the axis is built around 0, so Left gives -2.0e-5.
                if (double.IsNaN(rampUpStartTime))
                    rampUpStartTime = (double)0.0;
                double newX = rampUpStartTime;

                // A position outside the three cases leaves the reference at the ramp start, as
                // Center does.
                switch ((XRefPosition)xRefPosition.Value)
                {
                    case XRefPosition.Left:
                        newX = rampUpStartTime - 2.0e-5;  // A sample before the transition to left
                        break;
                    case XRefPosition.Center:
                        newX = rampUpStartTime;
                        break;
                    case XRefPosition.Right:
                        newX = rampUpStartTime + 2.0e-5;  // two samples after the peak to right
                        break;
                    default:
                        break;
                }

                ITimeParameter xRefLevel = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
                if (xRefLevel != null)
                {
                    xRefLevel.Value = newX;
                }

                // At 4.0e-6 per division, the 2.0e-5 shift above is five divisions.
                ITimeParameter xScalePerDiv = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
                if (xScalePerDiv != null)
                {
                    xScalePerDiv.Value = 4.0e-6; // Display 200 samples across the screen;
                }

                //Applying AutoScale once SA starts, Displays a wide trace as we set a default value 
                if ((data.Parent as ISaveRecallable).Name == "LTEADVTDD" || (data.Parent as ISaveRecallable).Name == "LTEADVFDD")
                {
                    // This runs only under the two named parent modes. A SidelinkUE link or a
                    // false trace state keeps 4.0e-6; otherwise the scale becomes 1.0e-5, where
                    // the 2.0e-5 shift is two divisions. The reference written above stays either
                    // way.
                    IBooleanParameter traceState = data.SafeGet<IBooleanParameter>("PVT_70usRMSTraceState");
                    IEnumParameter linkType = data.SafeGet<IEnumParameter>("DemodLTELinkType");
                    if ((LteLinkType)linkType.Value == LteLinkType.SidelinkUE || traceState.Value == false)
                        return;
                    xScalePerDiv.Value = 1.0e-5;
                }
            }
        }

        /// <summary>
        /// The steps match the rise view, built around the ramp-down start instead.
        /// </summary>
        internal static void AutoScaling_Fall(IDataDictionary data)
        {
            IBooleanParameter xScale = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
            if (xScale == null)
            {
                return;
            }

            if (xScale.Value)
            {
                IEnumParameter xRefPosition = data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
                if (xRefPosition == null)
                {
                    return;
                }
                
                ITimeParameter actualSampleInterval = data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
                if (actualSampleInterval == null)
                {
                    return;
                }
                
                ITimeParameter RampDownStart = data.SafeGet<ITimeParameter>("PVT_RampDownStart");
                if (RampDownStart == null)
                {
                    return;
                }

                // The stop time must be present for the view to be scaled, but only the start time
                // positions the axis.
                ITimeParameter RampDownStop = data.SafeGet<ITimeParameter>("PVT_RampDownStop");
                if (RampDownStop == null)
                {
                    return;
                }

                //if AutoScaling is Selected before running the measurement, then Max and Min Power values will be NaN, So X scale should be proper
                double rampDownStartTime = RampDownStart.Value;
                // A NaN ramp-down start is treated as 0, so Right gives 2.0e-5.
                if (double.IsNaN(rampDownStartTime))
                    rampDownStartTime = (double)0.0;
                double newX = rampDownStartTime;
                switch ((XRefPosition)xRefPosition.Value)
                {
                    case XRefPosition.Left:
                        newX = rampDownStartTime - 2.0e-5;	// A sample before the transition to left
                        break;
                    case XRefPosition.Center:
                        newX = rampDownStartTime;
                        break;
                    case XRefPosition.Right:
                        newX = rampDownStartTime + 2.0e-5;	// two samples after the peak to right
                        break;
                    default:
                        break;
                }

                ITimeParameter xRefLevel = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
                if (xRefLevel != null)
                {
                    xRefLevel.Value = newX;
                }

                ITimeParameter xScalePerDiv = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
                if (xScalePerDiv != null)
                {
                    xScalePerDiv.Value = 4.0e-6; // Display 200 samples across the screen;
                }

                //Applying AutoScale once SA starts, Displays a wide trace as we set a default value 
                if ((data.Parent as ISaveRecallable).Name == "LTEADVTDD" || (data.Parent as ISaveRecallable).Name == "LTEADVFDD")
                {
                    // The widening rule is the same as the rise view's: 4.0e-6 stays for a
                    // SidelinkUE link or a false trace state, otherwise it becomes 1.0e-5.
                    IBooleanParameter traceState = data.SafeGet<IBooleanParameter>("PVT_70usRMSTraceState");
                    IEnumParameter linkType = data.SafeGet<IEnumParameter>("DemodLTELinkType");
                    if ((LteLinkType)linkType.Value == LteLinkType.SidelinkUE || traceState.Value == false)
                        return;
                    xScalePerDiv.Value = 1.0e-5;
                }
            }
        }
    }
}
