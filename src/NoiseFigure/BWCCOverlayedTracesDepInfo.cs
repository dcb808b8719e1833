/*
 * Sets the BWCC overlayed-traces enum from the overlayed-traces on/off parameter: On maps to
 * Split, and any other state maps to Single. It names OverlayedTracesDepInfo as its superior. That
 * class maps the enum back, with Single giving Off and every other value giving On, so the two
 * settings stay equivalent in both directions.
 */
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.NoiseFigure
{
    internal class BWCCOverlayedTracesDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static Type[] sups = new[] { typeof(OverlayedTracesDepInfo) };
        private Keysight.SA.Data.IOnOffParameter m_overlayedTraces;
        private Keysight.SA.Data.IEnumParameter m_BWCC_overlayedTraces;

        public BWCCOverlayedTracesDepInfo(IDataDictionary info)
            : base(info[NameStrings.BWCC_overlayedTraces], info, sups)
        {
            m_overlayedTraces = info.SafeGet<Keysight.SA.Data.IOnOffParameter>(NameStrings.OverlayedTraces);
            m_BWCC_overlayedTraces = info.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.BWCC_overlayedTraces);
        }

        public override void Adjust()
        {
            // Only On selects Split; the else branch covers Off and any other state the parameter
            // could hold.
            if (m_overlayedTraces.Value == Keysight.SA.Data.OnOffValue.On)
            {
                m_BWCC_overlayedTraces.Value = NoiseFigureEnums.BWCCOverlayedTraces.Split;
            }
            else
            {
                m_BWCC_overlayedTraces.Value = NoiseFigureEnums.BWCCOverlayedTraces.Single;
            }
        }
    }
}
