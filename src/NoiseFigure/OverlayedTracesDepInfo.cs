/*
 * Derives the overlayed-traces on/off parameter from the BWCC enum and from the layout, which come
 * from its superiors BWCCOverlayedTracesDepInfo and LayoutDepInfo. Single gives Off and every
 * other enum value gives On, which is the inverse of the mapping in BWCCOverlayedTracesDepInfo.
 * The parameter is enabled only while the layout is Graph. In the other layouts it is disabled,
 * but its value is still written, so it keeps following the enum.
 */
using System;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
    internal class OverlayedTracesDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static Type[] sups = new[] { typeof(BWCCOverlayedTracesDepInfo), typeof(LayoutDepInfo) };
        private Keysight.SA.Data.IOnOffParameter m_overlayedTraces;
        private Keysight.SA.Data.IEnumParameter m_BWCC_overlayedTraces;
        private Keysight.SA.Data.IEnumParameter m_layout;

        public OverlayedTracesDepInfo(IDataDictionary info)
            : base(info[NameStrings.OverlayedTraces], info, sups)
        {
            m_overlayedTraces = info.SafeGet<Keysight.SA.Data.IOnOffParameter>(NameStrings.OverlayedTraces);
            m_BWCC_overlayedTraces = info.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.BWCC_overlayedTraces);
            m_layout = info.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Layout);
        }
        public override void Adjust()
        {
            //custom part
            var value = (NoiseFigureEnums.BWCCOverlayedTraces)m_BWCC_overlayedTraces.Value;
            if (value == NoiseFigureEnums.BWCCOverlayedTraces.Single)
            {
                m_overlayedTraces.Value = Keysight.SA.Data.OnOffValue.Off;
            }
            else
            {
                m_overlayedTraces.Value = Keysight.SA.Data.OnOffValue.On;
            }
            // Disabling here does not change the value that was just set above.
            if ((NoiseFigureEnums.Layout)m_layout.Value != NoiseFigureEnums.Layout.Graph)
            {
                m_overlayedTraces.Enabled = false;
            }
            else
            {
                m_overlayedTraces.Enabled = true;
            }
        }
	}
}
