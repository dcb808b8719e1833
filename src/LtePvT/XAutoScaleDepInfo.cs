/*
 * Manages X-axis auto scaling for the RF envelope, rise and fall views. Three nodes share an
 * abstract base that picks a boolean flag by key and, on a first change to true, calls an
 * overridable routine that each subclass points at its own PvTXAutoScaling method. Six more nodes
 * watch the reference level and the scale per division of each view and set the matching auto flag
 * to false when either changes. Clearing a flag this way does not rescale, since the base only
 * acts on a change to true.
 */
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

using Common.DR;

namespace BriroDor.Measurements.LtePvT
{
    public abstract class XAutoScaleDepInfo : DataObjDepInfo
    {
        public XAutoScaleDepInfo(IDataDictionary data, string key)
            : base(PickExternalObject(data, key), data)
        {
        }

        /// <summary>
        /// Static because it is called in the base constructor argument, before any instance member
        /// can be used.
        /// </summary>
        private static IBooleanParameter PickExternalObject(IDataDictionary data, string key)
        {
            return data.SafeGet<IBooleanParameter>(key);
        }

        /// <summary>
        /// run auto scaling when turned on
        /// </summary>
        public override void FirstChange()
        {
            // Only when it's TRUE do the following code.
            if ((bool)ExternalObject.Value == true)
            {
                AutoScaling_TDLTE();
            }
        }

        /// <summary>
        /// Does nothing by default; each subclass overrides it with the routine for its own view.
        /// </summary>
        protected virtual void AutoScaling_TDLTE()
        {
        }
    }

	public class XAutoScaleRfEnvDepInfo : XAutoScaleDepInfo
	{
		public XAutoScaleRfEnvDepInfo(IDataDictionary data)
			: base(data, "PVT_XAutoScale_RfEnv")
		{
		}

		protected override void AutoScaling_TDLTE()
		{
			// Rescales the RF envelope view using the shared data dictionary.
			PvTXAutoScaling.AutoScaling_RfEnvelope_TDLTE(_data);
		}
	}

	public class XAutoScaleRiseDepInfo : XAutoScaleDepInfo
	{
		public XAutoScaleRiseDepInfo(IDataDictionary data)
			: base(data, "PVT_XAutoScale_Rise")
		{
		}

		protected override void AutoScaling_TDLTE()
		{
			// Rescales the rise view.
			PvTXAutoScaling.AutoScaling_Rise(_data);
		}
	}

	public class XAutoScaleFallDepInfo : XAutoScaleDepInfo
	{
		public XAutoScaleFallDepInfo(IDataDictionary data)
			: base(data, "PVT_XAutoScale_Fall")
		{
		}

		protected override void AutoScaling_TDLTE()
		{
			// Rescales the fall view.
			PvTXAutoScaling.AutoScaling_Fall(_data);
		}
	}

    /// <summary>
    /// Modify auto X scale to FALSE if the RefLevel changes for RfEnv
    /// </summary>
    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(PickExternalObject(data), data)
        {
        }

        /// <summary>
        /// The RF envelope reference level is a double parameter, while the rise and fall views use
        /// time parameters.
        /// </summary>
        private static IDoubleParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PVT_XRefLevel_RfEnv");
        }

        public override void FirstChange()
        {
            // The flag is looked up at change time; if it is missing, nothing is written.
            IBooleanParameter xAutoScale_RfEnv = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            if (xAutoScale_RfEnv != null)
            {
                xAutoScale_RfEnv.Value = false;
            }
        }
    }

    /// <summary>
    /// Modify auto X scale to FALSE if the scalePerDiv changes for RfEnv
    /// </summary>
    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(PickExternalObject(data), data)
        {
        }

        private static IDoubleParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PVT_XScalePerDiv_RfEnv");
        }

        public override void FirstChange()
        {
            // Same as the reference level node: editing the scale per division turns RF envelope
            // auto scaling off.
            IBooleanParameter xAutoScale_RfEnv = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            if (xAutoScale_RfEnv != null)
            {
                xAutoScale_RfEnv.Value = false;
            }
        }
    }

    /// <summary>
    /// Modify auto X scale to FALSE if the RefLevel changes for Rise
    /// </summary>
    public class XScaleRefLevelRiseDepInfo : DataObjDepInfo
    {
        public XScaleRefLevelRiseDepInfo(IDataDictionary data)
            : base(PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            // The rise reference level is a time parameter.
            return data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
        }

        public override void FirstChange()
        {
            // Editing the rise reference level turns rise auto scaling off.
            IBooleanParameter xAutoScale_Rise = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
            if (xAutoScale_Rise != null)
            {
                xAutoScale_Rise.Value = false;
            }
        }
    }

    /// <summary>
    /// Modify auto X scale to FALSE if the scalePerDiv changes for Rise
    /// </summary>
    public class XScaleDivRiseDepInfo : DataObjDepInfo
    {
        public XScaleDivRiseDepInfo(IDataDictionary data)
            : base(PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
        }

        public override void FirstChange()
        {
            // Editing the rise scale per division turns rise auto scaling off.
            IBooleanParameter xAutoScale_Rise = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
            if (xAutoScale_Rise != null)
            {
                xAutoScale_Rise.Value = false;
            }
        }
    }

    /// <summary>
    /// Modify auto X scale to FALSE if the RefLevel changes for Fall
    /// </summary>
    public class XScaleRefLevelFallDepInfo : DataObjDepInfo
    {
        public XScaleRefLevelFallDepInfo(IDataDictionary data)
            : base(PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
        }

        public override void FirstChange()
        {
            // Editing the fall reference level turns fall auto scaling off.
            IBooleanParameter xAutoScale_Fall = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
            if (xAutoScale_Fall != null)
            {
                xAutoScale_Fall.Value = false;
            }
        }
    }

    /// <summary>
    /// Modify auto X scale to FALSE if the scalePerDiv changes for Fall
    /// </summary>
    public class XScaleDivFallDepInfo : DataObjDepInfo
    {
        public XScaleDivFallDepInfo(IDataDictionary data)
            : base(PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
        }

        public override void FirstChange()
        {
            // Editing the fall scale per division turns fall auto scaling off.
            IBooleanParameter xAutoScale_Fall = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
            if (xAutoScale_Fall != null)
            {
                xAutoScale_Fall.Value = false;
            }
        }
    }
}
