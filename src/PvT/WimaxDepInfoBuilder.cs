/*
 * Adds WiMAX display dependency nodes on top of the shared DepInfoBuilder. AddDisplayDepInfos
 * first adds the common scaling nodes. It then adds X reference level and X scale-per-division
 * nodes for the RfEnv view, each computed by a WiMaxPvtXAutoScaling function.
 */
using BriroDor.InstInterfaces;
using MeasCore;

namespace BriroDor.Measurements.PvT
{
    class WimaxDepInfoBuilder : DepInfoBuilder
    {
        public WimaxDepInfoBuilder(MeasMode measMode,
                                   global::Common.DR.DependencyResolver dependencyResolver,
                                   IMeasurementInfo measurementInfo)
            : base(measMode, dependencyResolver, measurementInfo)
        {
        }

        public override void AddDisplayDepInfos(IDataDictionary data)
        {
            AddScalingDepInfosCommon(data);

            // Each node gets its own parameter key, the "PVT_XAutoScale_RfEnv" key and a
            // calculation delegate. It also names two superiors by key, the auto-scale and X
            // reference position parameters, and is added only after the common scaling nodes.
            DependencyResolver.Add(new XRefLevelDepInfo(data, "PVT_XRefLevel_RfEnv",
                                                              "PVT_XAutoScale_RfEnv",
                                                              WiMaxPvtXAutoScaling.CalcXRefLevelRfEnvWiMax,
                                                              new string[] { "PVT_XAutoScale_RfEnv",
                                                              "PVT_XRefPosition_RfEnv" }));

            DependencyResolver.Add(new XScalePerDivDepInfo(data, "PVT_XScalePerDiv_RfEnv",
                                                                 "PVT_XAutoScale_RfEnv",
                                                                 WiMaxPvtXAutoScaling.CalcXScalePerDivRfEnvWiMax,
                                                                 new string[] { "PVT_XAutoScale_RfEnv",
                                                                 "PVT_XRefPosition_RfEnv" }));
        }
    }
}
