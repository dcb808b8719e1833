/*
 * Registers the gate dependencies with a resolver, reading from one shared data dictionary. Gate
 * holdoff gets the explicit superior list held here.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.GPSA.Deps
{
    public class GpsaGateDepFactory
    {
        #region s_gateHoldoffSuperiors
        /// <summary>
        /// Holdoff depends on sweep geometry, detector, bandwidth and gate settings. These are
        /// named by type name, not by Type.
        /// </summary>
        private static string[] _gateHoldoffSuperiors = new string[]
        {
            typeof (SpanDepInfo).Name,
            typeof (CenterFreqDepInfo).Name,
            typeof (SweepPointsDepInfo).Name,
            typeof (SweepTimeDepInfo).Name,
            typeof (DetectorDepInfo).Name,

            typeof (TraceUpdateDepInfo).Name,
            typeof (VbwDepInfo).Name,
            typeof (RbwShapeDepInfo).Name,
            typeof (RbwXDepInfo).Name,
            typeof (PhaseNoiseOptDepInfo).Name,

            typeof (GateMethodDepInfo).Name,
            typeof (GateControlDepInfo).Name,
            typeof (GateDelayDepInfo).Name,
            typeof (GateLengthDepInfo).Name,
            typeof (GateHoldoffAutoDepInfo).Name,
        };
        #endregion

        /// <summary>
        /// Each dependency is built from the same dictionary and added to the given resolver.
        /// </summary>
        static public void AddDeps(DependencyResolver res, IDataDictionary dict)
        {
            // GATE
            res.Add(new GateControlDepInfo(dict));
            res.Add(new GateDelayDepInfo(dict));
            res.Add(new GateSourceDepInfo(dict));
            res.Add(new GateLevelDepInfo(dict));

            // Gate min-fast gets its swept SA superior set.
            res.Add(new GateMinFastDepInfo(dict, GateMinFastDepInfo.SweptSaSuperiors));
            res.Add(new GatePolarityDepInfo(dict));
            // Gate view sweep time uses the superior set that includes the gate method.
            res.Add(new GateViewSweepTimeDepInfo(dict, GateViewSweepTimeDepInfo.SupsWithMethod));

            // Holdoff takes the superior list defined above. Its auto dependency is added after
            // it.
            res.Add(new GateHoldoffDepInfo(dict, _gateHoldoffSuperiors));
            res.Add(new GateHoldoffAutoDepInfo(dict));
        }

    }
}
