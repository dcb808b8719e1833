/*
 * Keeps the PvT Y-axis reference levels and scales per division in step with auto-scale flags held
 * in the shared data dictionary. Each YAutoScale dependency has one view's flag as its external
 * object and lists the shared envelope switch as its superior. It either asks PvTYAutoScaling to
 * scale from measured data, or restores the view's default reference level and scale when the
 * sample interval shows no acquisition. The manual-adjust dependencies do the reverse: they have a
 * view's reference level or scale as their external object, and on the first change they switch
 * that view's flag off. Every parameter is fetched by string key with SafeGet, and most steps skip
 * their work when a lookup returns null.
 */
namespace BriroDor.Measurements.PvT1xev {
    using System;

    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using global::Common.DR;

    #region YAutoScale

    /// <summary>
    /// Wraps the envelope Y auto-scale switch, so that the region, Rise and Fall dependencies can
    /// list it as their superior.
    /// </summary>
    public class DoYAutoScaleDepInfo : DataObjDepInfo {
        /// <summary>
        /// Uses the one-argument base constructor with only the shared switch, so no dictionary or
        /// superiors reach the base. Other dependencies can then name this type as their superior.
        /// </summary>
        public DoYAutoScaleDepInfo(IDataDictionary data)
            :
        base((IParameter)data.SafeGet<IBooleanParameter>("PVT_DoYAutoScale_RfEnv"))
        { }
    }

    /// <summary>
    /// Base for Y-axis auto scaling of one view. ExternalObject is that view's auto-scale flag, and
    /// nothing is done while that flag is off.
    /// </summary>
    public abstract class YAutoScaleDepInfo : DataObjDepInfo {
        /// <summary>
        /// Read once in the constructor from PVT_SampleInterval. FirstChange and Adjust compare it
        /// to 1 ps to choose between the default reset and data-driven scaling, and both return
        /// without doing anything when it is null.
        /// </summary>
        protected ITimeParameter m_sampleInterval;
        /// <summary>
        /// The shared envelope switch, the same parameter DoYAutoScaleDepInfo wraps. Every view
        /// reads it in Adjust, not only the envelope view.
        /// </summary>
        protected IBooleanParameter m_DoYAutoScale;


        /// <summary>
        /// Listing DoYAutoScaleDepInfo as a superior is meant to let changes to the shared switch
        /// reach every view.
        /// </summary>
        static private Type[] m_superiors = new Type[]{
            typeof(DoYAutoScaleDepInfo)
        };

        /// <summary>
        /// Must be static, because it runs inside the base constructor call, before the instance
        /// exists. It selects the per-view flag that becomes ExternalObject.
        /// </summary>
        static private IBooleanParameter PickExternalObject(IDataDictionary data, string key) {
            return data.SafeGet<IBooleanParameter>(key);
        }

        /// <summary>
        /// Derived classes pass the key of their own flag. The body reads _data, which the base
        /// constructor was given as data.
        /// </summary>
        public YAutoScaleDepInfo(IDataDictionary data, string key)
            :
        base(PickExternalObject(data, key), data, m_superiors) {
            // Looked up only here, so if this parameter appears in the dictionary later, this
            // instance keeps its null and never scales.
            m_sampleInterval = _data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            m_DoYAutoScale = _data.SafeGet<IBooleanParameter>("PVT_DoYAutoScale_RfEnv"); 
        }

        /// <summary>
        /// A sample interval below 1 ps is treated as having no valid acquisition, so defaults are
        /// restored instead of scaling from data.
        /// </summary>
        public override void FirstChange() {
            // A missing sample interval disables the method, even when the view's flag is on.
            if (m_sampleInterval == null) { return; }
            if (((IBooleanParameter)ExternalObject).Value) {
                // Example: an interval of 0 s takes the default branch, while 1e-8 s takes
                // AutoScaling.
                if (  m_sampleInterval.Value < 1e-12 ) {
                    AutoScaling_Default();
                }
                else {
                    AutoScaling();
                }
            }
        }
        
        /// <summary>
        /// Scaling also requires the shared switch PVT_DoYAutoScale_RfEnv. Unlike m_sampleInterval,
        /// that switch is read before any null check.
        /// </summary>
        public override void Adjust()
        {
            // The base adjustment always runs first, whatever the flags, before this class decides
            // whether to rescale.
            base.Adjust();
            bool DoScale = false;
            // DoScale only mirrors the shared switch. When the switch is off, neither the defaults
            // nor data-driven scaling run, even if this view's own flag is on.
            if(m_DoYAutoScale.Value)
            {
                  DoScale = true;
            }
            if(DoScale)
            {
            // From here the steps match FirstChange: first the view's own flag, then the 1 ps
            // threshold.
            if (m_sampleInterval == null) { return; }
            if (((IBooleanParameter)ExternalObject).Value) {
                if ( m_sampleInterval.Value < 1e-12 ) {
                    AutoScaling_Default();
                }
                else {
                    AutoScaling();
                }
            }
            }
        }
        
        /// <summary>
        /// Subclasses restore their view's reference level and scale to the defaults.
        /// </summary>
        protected virtual void AutoScaling_Default() { /* defined in the override */ }
        /// <summary>
        /// Subclasses compute the scale from the measured data.
        /// </summary>
        protected virtual void AutoScaling() { /* defined in the override */ return; }
    }

    /// <summary>
    /// Envelope view. Its own flag is PVT_YAutoScale_RfEnv, which is a different key from the
    /// shared switch PVT_DoYAutoScale_RfEnv. It is also the flag that the envelope manual-adjust
    /// classes clear.
    /// </summary>
    public class YAutoScaleRfEnvDepInfo : YAutoScaleDepInfo {
        public YAutoScaleRfEnvDepInfo(IDataDictionary data)
            :
        base(data, "PVT_YAutoScale_RfEnv") { }

        /// <summary>
        /// The envelope's reference level and scale sit under the unprefixed keys YRefValue and
        /// YScalePerDiv, unlike the other views' PVT_ keys. Each one is reset on its own, so a
        /// missing one does not stop the other from being reset.
        /// </summary>
        protected override void AutoScaling_Default() {
            IDoubleParameter yRefLevel_RfEnv = _data.SafeGet<IDoubleParameter>("YRefValue");
            if (yRefLevel_RfEnv != null) { yRefLevel_RfEnv.Value = yRefLevel_RfEnv.DefaultValue; }
            IRelativeAmplitudeParameter yScalePerDiv_RfEnv = _data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            if (yScalePerDiv_RfEnv != null) { yScalePerDiv_RfEnv.Value = yScalePerDiv_RfEnv.DefaultValue; }
        }

        /// <summary>
        /// Passes the whole dictionary rather than single parameters, so the helper picks which
        /// values to read.
        /// </summary>
        protected override void AutoScaling() {
            PvTYAutoScaling.AutoScaling_RfEnvelope(_data);
        }
    }

    /// <summary>
    /// Region view, driven by PVT_YAutoScale_RfEnvRegion and the region reference level and scale
    /// keys.
    /// </summary>
    public class YAutoScaleRfEnvRegionDepInfo : YAutoScaleDepInfo {
        public YAutoScaleRfEnvRegionDepInfo(IDataDictionary data)
            :
        base(data, "PVT_YAutoScale_RfEnvRegion") { }

        /// <summary>
        /// Same reset as the envelope view, but on the region keys. A key that returns null is left
        /// alone.
        /// </summary>
        protected override void AutoScaling_Default() {
            IDoubleParameter yRefLevel_RfEnvRegion = _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnvRegion");
            if (yRefLevel_RfEnvRegion != null) { yRefLevel_RfEnvRegion.Value = yRefLevel_RfEnvRegion.DefaultValue; }
            IRelativeAmplitudeParameter yScalePerDiv_RfEnvRegion = _data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_RfEnvRegion");
            if (yScalePerDiv_RfEnvRegion != null) { yScalePerDiv_RfEnvRegion.Value = yScalePerDiv_RfEnvRegion.DefaultValue; }
        }

        protected override void AutoScaling() {
            PvTYAutoScaling.AutoScaling_RfEnvelope_Region(_data);
        }
    }

    /// <summary>
    /// Rise view, driven by PVT_YAutoScale_Rise.
    /// </summary>
    public class YAutoScaleRiseDepInfo : YAutoScaleDepInfo {
        public YAutoScaleRiseDepInfo(IDataDictionary data)
            :
        base(data, "PVT_YAutoScale_Rise") { }

        /// <summary>
        /// Resets the Rise reference level, which is read here as IDoubleParameter, and the Rise
        /// scale per division.
        /// </summary>
        protected override void AutoScaling_Default() {
            IDoubleParameter yRefLevel_Rise = _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Rise");
            if (yRefLevel_Rise != null) { yRefLevel_Rise.Value = yRefLevel_Rise.DefaultValue; }
            IRelativeAmplitudeParameter yScalePerDiv_Rise = _data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
            if (yScalePerDiv_Rise != null) { yScalePerDiv_Rise.Value = yScalePerDiv_Rise.DefaultValue; }
        }

        /// <summary>
        /// Rise and Fall share one Y scaling routine, so each triggers the same computation.
        /// </summary>
        protected override void AutoScaling() {
            PvTYAutoScaling.AutoScaling_RiseAndFall(_data);
        }
    }

    /// <summary>
    /// Fall view, driven by PVT_YAutoScale_Fall. Its defaults are kept separate from Rise, but its
    /// data-driven scaling is not.
    /// </summary>
    public class YAutoScaleFallDepInfo : YAutoScaleDepInfo {
        public YAutoScaleFallDepInfo(IDataDictionary data)
            :
        base(data, "PVT_YAutoScale_Fall") { }

        protected override void AutoScaling_Default() {
            IDoubleParameter yRefLevel_Fall = _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Fall");
            if (yRefLevel_Fall != null) { yRefLevel_Fall.Value = yRefLevel_Fall.DefaultValue; }
            IRelativeAmplitudeParameter yScalePerDiv_Fall = _data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
            if (yScalePerDiv_Fall != null) { yScalePerDiv_Fall.Value = yScalePerDiv_Fall.DefaultValue; }
        }

        /// <summary>
        /// Calls the same routine as the Rise view, so a scaling pass started from either view runs
        /// the combined Rise and Fall computation.
        /// </summary>
        protected override void AutoScaling() {
            PvTYAutoScaling.AutoScaling_RiseAndFall(_data);
        }
    }
    #endregion YAutoScale

    #region YAutoScaleManualAdjustClear

    /// <summary>
    /// From here on, a manual edit of a reference level or scale per division clears an auto-scale
    /// flag. This stops the next auto pass from overwriting the user's value.
    /// </summary>
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo {
        /// <summary>
        /// The external object is YRefValue, the envelope reference level. No superiors are passed
        /// to the base.
        /// </summary>
        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        /// <summary>
        /// Static for the same reason as in YAutoScaleDepInfo: it is evaluated in the base
        /// constructor call.
        /// </summary>
        static private IDoubleParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IDoubleParameter>("YRefValue");
        }

        public override void FirstChange() {
            // The envelope, region, Rise and Fall edits each clear the flag of their own view.
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            // This step only ever writes false, so nothing in these classes turns auto scaling
            // back on.
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    /// <summary>
    /// Watches YScalePerDiv, the envelope scale per division, and clears the same envelope flag as
    /// the reference-level class.
    /// </summary>
    public class YScaleDivRfEnvDepInfo : DataObjDepInfo {
        public YScaleDivRfEnvDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        static private IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
        }

        public override void FirstChange() {
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    /// <summary>
    /// Region reference-level edits clear PVT_YAutoScale_RfEnvRegion.
    /// </summary>
    public class YScaleRefLevelRfEnvRegionDepInfo : DataObjDepInfo {
        public YScaleRefLevelRfEnvRegionDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        static private IDoubleParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnvRegion");
        }

        public override void FirstChange() {
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnvRegion");
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    /// <summary>
    /// Region scale edits clear the same region flag.
    /// </summary>
    public class YScaleDivRfEnvRegionDepInfo : DataObjDepInfo {
        public YScaleDivRfEnvRegionDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        static private IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_RfEnvRegion");
        }

        public override void FirstChange() {
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnvRegion");
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    public class YScaleRefLevelRiseDepInfo : DataObjDepInfo {
        public YScaleRefLevelRiseDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        /// <summary>
        /// Reads the Rise reference level as IAmplitudeParameter, while the default reset in
        /// YAutoScaleRiseDepInfo reads the same key as IDoubleParameter.
        /// </summary>
        static private IAmplitudeParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
        }

        public override void FirstChange() {
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    /// <summary>
    /// Rise scale edits clear PVT_YAutoScale_Rise.
    /// </summary>
    public class YScaleDivRiseDepInfo : DataObjDepInfo {
        public YScaleDivRiseDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        static private IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
        }

        public override void FirstChange() {
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    public class YScaleRefLevelFallDepInfo : DataObjDepInfo {
        public YScaleRefLevelFallDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        /// <summary>
        /// Like Rise, the Fall reference level is read here as IAmplitudeParameter.
        /// </summary>
        static private IAmplitudeParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
        }

        public override void FirstChange() {
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    /// <summary>
    /// Fall scale edits clear PVT_YAutoScale_Fall.
    /// </summary>
    public class YScaleDivFallDepInfo : DataObjDepInfo {
        public YScaleDivFallDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        static private IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
        }

        public override void FirstChange() {
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    public class YScaleRefLevelMultiDepInfo : DataObjDepInfo {
        public YScaleRefLevelMultiDepInfo(IDataDictionary data)
            :
        base((IParameter)PickExternalObject(data), data) {
        }

        /// <summary>
        /// Watches PVT_YRefLevel_Multi. Only the reference level, not a scale per division, is tied
        /// to the multi-slot flag.
        /// </summary>
        static private IAmplitudeParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Multi");
        }

        public override void FirstChange() {
            // The multi-slot edit clears its own flag.
            IBooleanParameter yAutoScale_Rri = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Multi");
            // A missing multi-slot flag is skipped, as in the other classes.
            if (yAutoScale_Rri != null) { yAutoScale_Rri.Value = false; }
        }
    }

    #endregion YAutoScaleManualAdjustClear
}
