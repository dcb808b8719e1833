/*
 * Registers display-scaling dependency infos with a dependency resolver for power-versus-time
 * measurements. A derived builder receives the measurement mode, resolver and measurement info
 * once through the constructor and implements AddDisplayDepInfos. It can call
 * AddScalingDepInfosCommon to add the RF envelope scaling entries, each built from parameters
 * looked up in the same data dictionary.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.PvT
{
    #region Dependency Names
    class PvtGsmEdgeDepInfoNames
    {
        public const string BurstSearchAmplitudeDeltaDepInfo = "PvT_BurstSearchAmplitudeDeltaDepInfo";
    }
    #endregion Dependency Names

    #region Base Dep Info Builder
    abstract class DepInfoBuilder
    {
        #region Constructor
        protected DepInfoBuilder(
            MeasMode measMode,
            global::Common.DR.DependencyResolver dependencyResolver,
            IMeasurementInfo measurementInfo)
        {
            MeasMode = measMode;
            DependencyResolver = dependencyResolver;
            MeasurementInfo = measurementInfo;
        }
        #endregion Constructor

        #region Measurement Accessors
        protected MeasMode MeasMode { get; }
        protected global::Common.DR.DependencyResolver DependencyResolver { get; }
        protected IMeasurementInfo MeasurementInfo { get; }
        #endregion Measurement Accessors

        public abstract void AddDisplayDepInfos(IDataDictionary data);

        protected void AddScalingDepInfosCommon(IDataDictionary data)
        {
            DependencyResolver.Add(new ResultCaptureTimeDepInfo(data));

            // The X auto-scale flag and X reference position are each wrapped in an
            // InstigationDepInfo holding the parameter itself, while the other entries receive the
            // whole dictionary.
            DependencyResolver.Add(new InstigationDepInfo(data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv")));
            DependencyResolver.Add(new InstigationDepInfo(data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv")));
            // Only the Y auto-scale entry also depends on the measurement mode.
            DependencyResolver.Add(new YAutoScaleRfEnvDepInfo(data, MeasMode));
            DependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(data));
            DependencyResolver.Add(new YScaleDivRfEnvDepInfo(data));
        }
    }
    #endregion Base Dep Info Builder
}
