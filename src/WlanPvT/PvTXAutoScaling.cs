/*
 * Computes the X-axis (time) reference level and scale per division for three views: RF envelope,
 * rising ramp and falling ramp. Each view has its own boolean auto flag. The XAutoScale*DepInfo
 * classes watch those flags and call the matching PvTXAutoScaling routine when a flag is true. The
 * XScale*DepInfo classes watch the reference-level and per-division parameters and clear the
 * view's auto flag when they change. Every routine reads and writes only the shared data
 * dictionary. Each one returns early, changing nothing, when a parameter it needs is missing.
 */
using System.Windows.Forms;

using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces;
using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
    /// <summary>
    /// Classes that encapsulate scale autoing logic/utilities for their referenced
    /// parameters. Because these Classes are in the data depinfo assembly
    /// they have direct access to the data parameters they reference (the Autos
    /// are actually within the class of the dep info while the dependency flows
    /// the other way).
    /// </summary>
    public abstract class XAutoScaleDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The watched object is the boolean auto flag stored under key; each subclass passes its
        /// own view's key.
        /// </summary>
        public XAutoScaleDepInfo(IDataDictionary data, string key) :
            base((IParameter)PickExternalObject(data, key), data)
        {
        }

        private static IBooleanParameter PickExternalObject(IDataDictionary data, string key)
        {
            return data.SafeGet<IBooleanParameter>(key);
        }

        /// <summary>
        /// Scaling runs only when the flag is true. Turning auto off keeps the current X settings.
        /// </summary>
        public override void FirstChange()
        {
            if (((IBooleanParameter)ExternalObject).Value)
            {
                AutoScaling_WLAN();
            }
        }

        /// <summary>
        /// The base version does nothing; subclasses route to their view's routine in
        /// PvTXAutoScaling.
        /// </summary>
        protected virtual void AutoScaling_WLAN()
        {
        }
    }

    public class XAutoScaleRfEnvDepInfo : XAutoScaleDepInfo
    {
        public XAutoScaleRfEnvDepInfo(IDataDictionary data)
            : base(data, "PVT_XAutoScale_RfEnv")
        { }
        protected override void AutoScaling_WLAN()
        {
            PvTXAutoScaling.AutoScaling_RfEnvelope_WLAN(_data);

        }
    }

    public class XAutoScaleRiseDepInfo : XAutoScaleDepInfo
    {
        public XAutoScaleRiseDepInfo(IDataDictionary data)
            : base(data, "PVT_XAutoScale_Rise")
        { }
        protected override void AutoScaling_WLAN()
        {
            PvTXAutoScaling.AutoScaling_Rise(_data);
        }
    }

    public class XAutoScaleFallDepInfo : XAutoScaleDepInfo
    {
        public XAutoScaleFallDepInfo(IDataDictionary data)
            : base(data, "PVT_XAutoScale_Fall")
        { }
        protected override void AutoScaling_WLAN()
        {
            PvTXAutoScaling.AutoScaling_Fall(_data);
        }
    }

    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This class and the five below it share one pattern. Each watches a reference-level or
        /// per-division parameter and, in FirstChange, sets the matching view's X auto flag to
        /// false. Editing a scale value by hand therefore turns auto off for that view only.
        /// </summary>
        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
            
        }

        private static IDoubleParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PVT_XRefLevel_RfEnv");
        }

        public override void FirstChange()
        {
            // A missing auto flag is skipped silently.
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }
    
    }

    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleDivRfEnvDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        private static IDoubleParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PVT_XScalePerDiv_RfEnv");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class XScaleRefLevelRiseDepInfo : DataObjDepInfo
    {
        public XScaleRefLevelRiseDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        /// <summary>
        /// Rise and fall reference levels are looked up as time parameters; the RF envelope ones
        /// above are looked up as double parameters.
        /// </summary>
        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class XScaleDivRiseDepInfo : DataObjDepInfo
    {
        public XScaleDivRiseDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class XScaleRefLevelFallDepInfo : DataObjDepInfo
    {
        public XScaleRefLevelFallDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class XScaleDivFallDepInfo : DataObjDepInfo
    {
        public XScaleDivFallDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class PvTXAutoScaling
    {
        /// <summary>
        /// Runs all three views in a fixed order. Each routine checks its own auto flag, so views
        /// with auto off are left unchanged.
        /// </summary>
        public static void Execute(IDataDictionary data)
        {
            AutoScaling_RfEnvelope_WLAN(data);
            AutoScaling_Rise(data);
            AutoScaling_Fall(data);
        }

        /// <summary>
        /// AutoScaling function for RfEnvelope
        /// </summary>
        /// <param name="data">parameter dictionary</param>
        internal static void AutoScaling_RfEnvelope_WLAN(IDataDictionary data)
        {
            // Uses the indexer with "as" rather than SafeGet, so a value of the wrong type also
            // counts as missing and the routine returns.
            IBooleanParameter autoScaleRfEnv = data["PVT_XAutoScale_RfEnv"] as IBooleanParameter;
            if (autoScaleRfEnv == null)
            {
                return;
            }

            if (autoScaleRfEnv.Value)
            {
                IEnumParameter xRefPos = data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
                if (null == xRefPos)
                {
                    return;
                }

                ITimeParameter prodCptr = data.SafeGet<ITimeParameter>("PVT_CaptureTime");
                if (prodCptr == null)
                {
                    return;
                }

                // The span depends only on the capture time, so the whole capture fills the
                // screen.
                double validCaptureTime = prodCptr.Value;
                double referencePosition = 0;
                // Example with a capture time of 1e-3 s: Left gives 0, Center gives 5e-4, Right
                // gives 1e-3. A position value outside these three keeps the initial 0.
                switch ((XRefPosition)xRefPos.Value)
                {
                    case XRefPosition.Left:
                        referencePosition = 0;
                        break;

                    case XRefPosition.Center:
                        referencePosition = validCaptureTime / 2;
                        break;

                    case XRefPosition.Right:
                        referencePosition = validCaptureTime;
                        break;
                }

                // X Reference Level
                ITimeParameter xRefLevel = data.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv");
                if (xRefLevel != null)
                {
                    xRefLevel.Value = referencePosition;
                }

                // X Scale
                ITimeParameter xScalePerDiv = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
                if (xScalePerDiv != null)
                {
                    // Dividing by 10 makes ten divisions cover the capture; 1e-3 s gives 1e-4 s
                    // per division. A missing reference or scale parameter is skipped on its own,
                    // without stopping the other write.
                    xScalePerDiv.Value = validCaptureTime / 10;
                }
            }

        }

        /// <summary>
        /// AutoScaling function for ramp up
        /// </summary>
        /// <param name="data">parameter dictionary</param>
        internal static void AutoScaling_Rise(IDataDictionary data)
        {
            // The ramp views centre on the ramp start time instead of spanning the capture.
            IBooleanParameter autoScaleRise = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
            if (autoScaleRise == null)
            {
                return;
            }
            if (autoScaleRise.Value)
            {
                //start
                IEnumParameter xRefPos = data["PVT_XRefPosition_Rise"] as IEnumParameter;
                if (null == xRefPos)
                {
                    return;
                }

                ITimeParameter actualTimeIntervalParam = data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
                if (actualTimeIntervalParam == null)
                {
                    return;
                }
                ITimeParameter fastRampStartParam = data.SafeGet<ITimeParameter>("PVT_RampUpStart");
                if (fastRampStartParam == null)
                {
                    return;
                }
                double rampStart = fastRampStartParam.Value;
                // Any ramp start below -998 is replaced with 0 before the position is computed.
                if (rampStart < -998)
                    rampStart = 0;
                double referencePosition = rampStart;
                // The offset is a fixed 2e-5 s. Example with rampStart 5e-6: Left gives -1.5e-5,
                // Center gives 5e-6, Right gives 2.5e-5. An unlisted position keeps rampStart.
                switch ((XRefPosition)xRefPos.Value)
                {
                    case XRefPosition.Left:
                        referencePosition = rampStart - 2e-5;
                        break;
                    case XRefPosition.Center:
                        referencePosition = rampStart;
                        break;
                    case XRefPosition.Right:
                        referencePosition = rampStart + 2e-5;
                        break;
                }
                // X Reference Level
                ITimeParameter xRefLevel = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
                if (xRefLevel != null)
                {
                    xRefLevel.Value = referencePosition;
                }

                // X Scale
                ITimeParameter xScalePerDiv = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
                if (xScalePerDiv != null)
                {
                    // Per-division scale is fixed at 1e-6 s, independent of capture time or ramp
                    // start.
                    xScalePerDiv.Value = 1e-6;
                }
                //end
            }
        }

        /// <summary>
        /// AutoScaling function for ramp down
        /// </summary>
        /// <param name="data">parameter dictionary</param>
        internal static void AutoScaling_Fall(IDataDictionary data)
        {
            // Same steps as AutoScaling_Rise, but it reads the ramp-down parameters and writes the
            // fall view's parameters.
            IBooleanParameter autoScaleFall = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
            if (autoScaleFall == null)
            {
                return;
            }
            if (autoScaleFall.Value)
            {
                IEnumParameter xRefPos = data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
                if (null == xRefPos)
                {
                    return;
                }

                ITimeParameter actualTimeIntervalParam = data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
                if (actualTimeIntervalParam == null)
                {
                    return;
                }

                ITimeParameter fastRampStartParam = data.SafeGet<ITimeParameter>("PVT_RampDownStart");
                if (fastRampStartParam == null)
                {
                    return;
                }
                ITimeParameter fastRampStopParam = data.SafeGet<ITimeParameter>("PVT_RampDownStop");
                if (fastRampStopParam == null)
                {
                    return;
                }
                double rampStart = fastRampStartParam.Value;
                if (rampStart < -998)
                    rampStart = 0;
                double referencePosition = rampStart;
                // The same 2e-5 s offsets and the same below -998 replacement apply to the
                // ramp-down start time.
                switch ((XRefPosition)xRefPos.Value)
                {
                    case XRefPosition.Left:
                        referencePosition = rampStart - 2e-5;
                        break;
                    case XRefPosition.Center:
                        referencePosition = rampStart;
                        break;
                    case XRefPosition.Right:
                        referencePosition = rampStart + 2e-5;
                        break;
                }
                // X Reference Level
                ITimeParameter xRefLevel = data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
                if (xRefLevel != null)
                {
                    xRefLevel.Value = referencePosition;
                }
                
                // X Scale
                ITimeParameter xScalePerDiv = data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
                if (xScalePerDiv != null)
                {
                    // The fall view also gets a fixed 1e-6 s per division.
                    xScalePerDiv.Value = 1e-6;
                }
            }
        }
    }
}
