using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT1xev {
    /// <summary>
    /// Shadow parameter that forwards changes to the registered PVT_YScalePerDiv_Multi object, so
    /// this measurement can react to scale edits.
    /// </summary>
    public class YScaleDivMultiDepInfo : DataObjDepInfo {
        public YScaleDivMultiDepInfo(IDataDictionary data)
            : base(PickExternalObject(data), data) {
        }

        // This is a pretty ghastly way to manage the interdependencies, but
        // since neither this measurement or YScaleDiv are part of Pvt, we can't
        // add those dependencies on to YScaleDiv.  We have to register all the
        // actual objects [YScaleDiv] in all the domains, then have shadow parameters
        // that transfer things to those external objects and AutoScale is really the
        // value that will control what YScaleDiv is doing.

        private static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data) {
            return data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Multi");
        }
        /// <summary>
        /// A manual change to scale per division switches multi-slot Y auto scaling off, so that
        /// auto scaling does not overwrite the user's value.
        /// </summary>
        public override void FirstChange() {
            IBooleanParameter pAutoScale = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Multi");
            if (pAutoScale != null) {
                pAutoScale.Value = false;
            }
        }
    }
}
