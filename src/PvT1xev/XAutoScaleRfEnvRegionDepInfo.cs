/*
 * Handles the RF envelope region auto-scale switch on its own, not through the shared template,
 * because it also depends on the view selector. FirstChange runs region auto-scaling while the
 * switch is on. Adjust, with ViewSwitchDepInfo as superior, forces the switch on and rescales
 * whenever the view is one of regions A to E.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class XAutoScaleRfEnvRegionDepInfo : DataObjDepInfo
    {
        public XAutoScaleRfEnvRegionDepInfo(IDataDictionary data) : base(PickExternalObject(data, "PVT_XAutoScale_RfEnvRegion"),
                                                                         data, m_superiors)
        {
            m_ViewSwitch = data.SafeGet<IEnumParameter>("ViewSwitch");
            // This is the same parameter as ExternalObject, held under its boolean type so Adjust
            // can write it.
            m_XAutoScaleRfEnvRegion = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnvRegion");
        }

        private static IBooleanParameter PickExternalObject(IDataDictionary data, string key)
        {
            return data.SafeGet<IBooleanParameter>(key);
        }

        public override void FirstChange()
        {
            if (((IBooleanParameter) ExternalObject).Value)
                AutoScaling();
        }

        public override void Adjust()
        {
            // Example: selecting RegionC sets the switch true and rescales; any other view leaves
            // both the switch and the scale as they were.
            if ((ViewSelect) m_ViewSwitch.Value == ViewSelect.RegionA ||
                (ViewSelect) m_ViewSwitch.Value == ViewSelect.RegionB ||
                (ViewSelect) m_ViewSwitch.Value == ViewSelect.RegionC ||
                (ViewSelect) m_ViewSwitch.Value == ViewSelect.RegionD ||
                (ViewSelect) m_ViewSwitch.Value == ViewSelect.RegionE)
            {
                // The switch is turned on before the rescale, so after Adjust it reads true
                // whenever a region view is selected.
                m_XAutoScaleRfEnvRegion.Value = true;
                AutoScaling();
            }
        }

        protected void AutoScaling()
        {
            PvTXAutoScaling.AutoScaling_RfEnvelope_Region(_data);
        }

        private static Type[] m_superiors = new Type[] { typeof(ViewSwitchDepInfo) };

        private IEnumParameter m_ViewSwitch;
        private IBooleanParameter m_XAutoScaleRfEnvRegion;
    }
}
