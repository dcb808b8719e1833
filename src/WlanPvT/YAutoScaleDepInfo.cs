/*
 * Sets the Y-axis (amplitude) reference level and scale per division for the RF envelope, rising
 * ramp and falling ramp views. Each YAutoScale*DepInfo watches its view's auto flag and, while the
 * flag is true, picks one of two paths based on the actual sample interval. Below a tiny threshold
 * it resets the parameters to their defaults. Otherwise it hands off to PvTYAutoScaling. The
 * YScale*DepInfo classes watch the Y reference-level and per-division parameters and clear the
 * matching auto flag when either changes, so manual edits stop auto scaling for that view.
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
    public abstract class YAutoScaleDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Shared by FirstChange and Adjust to choose between default and WLAN scaling.
        /// </summary>
        protected ITimeParameter m_sampleInterval;
        public YAutoScaleDepInfo(IDataDictionary data, string key):
            base((IParameter)PickExternalObject(data, key), data)
        {
            // Read through _data after the base constructor has run. A missing or non-time entry
            // leaves this null, and both FirstChange and Adjust then return without doing
            // anything.
            m_sampleInterval = _data["PVT_ActualSampleInterval"] as ITimeParameter;
        }

        private static IBooleanParameter PickExternalObject(IDataDictionary data, string key)
        {
            return data.SafeGet<IBooleanParameter>(key);
        }

        /// <summary>
        /// FirstChange and Adjust make the same checks and the same choice.
        /// </summary>
        public override void FirstChange()
        {
            if (m_sampleInterval == null)
                return;
            if (((IBooleanParameter)ExternalObject).Value)
            {
                // Any interval below 1e-12 s, including zero or a negative value, takes the
                // default path. For example, 0 resets to defaults, while 1e-8 runs the WLAN path.
                if (m_sampleInterval.Value < 0.000000000001)
                {
                    AutoScaling_Default();
                }
                else
                {
                    AutoScaling_WLAN();
                }
            }
        }

        public override void Adjust()
        {
            if (m_sampleInterval == null)
                return;
            if (((IBooleanParameter)ExternalObject).Value)
            {
                if (m_sampleInterval.Value < 0.000000000001)
                {
                    AutoScaling_Default();
                }
                else
                {
                    AutoScaling_WLAN();
                }
            }
        }

        /// <summary>
        /// Both hooks are empty here, so a subclass that does not override them does nothing on
        /// either path.
        /// </summary>
        protected virtual void AutoScaling_Default()
        {
        }

        protected virtual void AutoScaling_WLAN()
        {
        }
    }

    public class YAutoScaleRfEnvDepInfo : YAutoScaleDepInfo
    {
        public YAutoScaleRfEnvDepInfo(IDataDictionary data)
            : base(data, "PVT_YAutoScale_RfEnv")
        { }

        /// <summary>
        /// Each parameter is reset to its own DefaultValue, and a missing one is skipped.
        /// </summary>
        protected override void AutoScaling_Default()
        {
            IDoubleParameter yRefLevel= _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnv");
            if (yRefLevel != null)
            {
                yRefLevel.Value = yRefLevel.DefaultValue;
            }

            // The per-division key here is "YScalePerDiv", without the PVT_ prefix.
            // YScaleDivRfEnvDepInfo watches the same key.
            IRelativeAmplitudeParameter yScalePerDiv = _data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            if (yScalePerDiv != null)
            {
                yScalePerDiv.Value = yScalePerDiv.DefaultValue;
            }
        }

        protected override void AutoScaling_WLAN()
        {
            // The RF envelope view has its own routine in PvTYAutoScaling, while rise and fall
            // share one.
            PvTYAutoScaling.AutoScaling_RfEnvelope_WLAN(_data);
            
        }
    }

    public class YAutoScaleRiseDepInfo : YAutoScaleDepInfo
    {
        public YAutoScaleRiseDepInfo(IDataDictionary data)
            : base(data, "PVT_YAutoScale_Rise")
        { }
        /// <summary>
        /// Resets the rise view's Y reference level and per-division scale to their defaults.
        /// </summary>
        protected override void AutoScaling_Default()
        {
            IDoubleParameter yRefLevel = _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Rise");
            if (yRefLevel != null)
            {
                yRefLevel.Value = yRefLevel.DefaultValue;
            }

            IRelativeAmplitudeParameter yScalePerDiv = _data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
            if (yScalePerDiv != null)
            {
                yScalePerDiv.Value = yScalePerDiv.DefaultValue;
            }
        }

        protected override void AutoScaling_WLAN()
        {
            // Rise and fall both call AutoScaling_RiseAndFall, so one auto flag turning on runs
            // the shared routine for whatever it covers.
            PvTYAutoScaling.AutoScaling_RiseAndFall(_data);
        }
    }

    public class YAutoScaleFallDepInfo : YAutoScaleDepInfo
    {
        public YAutoScaleFallDepInfo(IDataDictionary data)
            : base(data, "PVT_YAutoScale_Fall")
        { }
        /// <summary>
        /// Resets the fall view's Y reference level and per-division scale to their defaults.
        /// </summary>
        protected override void AutoScaling_Default()
        {
            IDoubleParameter yRefLevel = _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Fall");
            if (yRefLevel != null)
            {
                yRefLevel.Value = yRefLevel.DefaultValue;
            }

            IRelativeAmplitudeParameter yScalePerDiv = _data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
            if (yScalePerDiv != null)
            {
                yScalePerDiv.Value = yScalePerDiv.DefaultValue;
            }
        }

        protected override void AutoScaling_WLAN()
        {
            PvTYAutoScaling.AutoScaling_RiseAndFall(_data);
        }
    }



    /// <summary>
    /// This class and the five below it share one pattern. Each watches one Y reference-level or
    /// per-division parameter and, in FirstChange, sets its view's Y auto flag to false, skipping a
    /// missing flag.
    /// </summary>
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
            
        }

        private static IDoubleParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnv");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }
    
    }

    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleDivRfEnvDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        private static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            // Shares the "YScalePerDiv" key with YAutoScaleRfEnvDepInfo's default reset, and
            // clears the RF envelope auto flag.
            return data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class YScaleRefLevelRiseDepInfo : DataObjDepInfo
    {
        public YScaleRefLevelRiseDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        /// <summary>
        /// The rise and fall reference levels are looked up as amplitude parameters; the RF
        /// envelope one is looked up as a double parameter.
        /// </summary>
        private static IAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class YScaleDivRiseDepInfo : DataObjDepInfo
    {
        public YScaleDivRiseDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        private static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class YScaleRefLevelFallDepInfo : DataObjDepInfo
    {
        public YScaleRefLevelFallDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        private static IAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

    public class YScaleDivFallDepInfo : DataObjDepInfo
    {
        public YScaleDivFallDepInfo(IDataDictionary data)
            : base((IParameter)PickExternalObject(data), data)
        {
        }

        private static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
        }

        public override void FirstChange()
        {
            IBooleanParameter autoParam = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
            if (autoParam != null)
            {
                autoParam.Value = false;
            }
        }

    }

}
