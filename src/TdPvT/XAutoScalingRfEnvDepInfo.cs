/*
 * Sets the X auto-scale flag for the RF envelope according to which node started the current
 * resolution. A manual change to the X reference level or the X scale per division turns
 * auto-scaling off, and a change to the slot number turns it on. Those two X nodes also list this
 * node as a superior, so the dependency runs both ways between this flag and those two settings.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class XAutoScalingRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly IBooleanParameter m_xAutoScaleRfEnv;

        public XAutoScalingRfEnvDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv"), data, m_superiors)
        {
            m_xAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
        }

        public override void Adjust()
        {
            base.Adjust();

            // Without an instigator, the source of the change is unknown, so the flag is left as
            // it is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            // The instigator is matched by type name, so renaming one of the compared classes
            // changes which branch runs.
            string instigatorName = _dependencyResolver.Instigator.Name;
            // An explicit X reference level or per-division entry means the user is scaling by
            // hand, so auto-scaling is cleared.
            if (instigatorName == typeof(XScaleRefLevelRfEnvDepInfo).Name || instigatorName == typeof(XScaleDivRfEnvDepInfo).Name)
            {
                m_xAutoScaleRfEnv.Value = false;
            }
            // A new slot number changes the time span shown, so auto-scaling is turned back on.
            if (instigatorName == typeof(TdMeasTimesDepInfo).Name)
            {
                m_xAutoScaleRfEnv.Value = true;
            }
        }

        private static System.Type[] m_superiors = new System.Type[] { typeof(XScaleDivRfEnvDepInfo),
                                                                       typeof(XScaleRefLevelRfEnvDepInfo),
                                                                       typeof(TdMeasTimesDepInfo)};
    }
}
