/*
 * Enables the "NbIotSubCarrierSpacing" enum only when "ModeLTEPresetToStandardState" reads as
 * BW_200khz and the link type is NB_IOT, and disables it in every other case. Its superiors are
 * given as parameter names rather than node types, so a change to either of those two parameters
 * leads to Adjust.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
namespace BriroDor.Measurements.LtePvT
{
    public class LtePvtNbIotSubcarrierSpacingDepInfo : DataObjDepInfo
    {
        #region Constructor & Destructor

        public LtePvtNbIotSubcarrierSpacingDepInfo(IDataDictionary data )
            : base(data.SafeGet<IEnumParameter>("NbIotSubCarrierSpacing"), data,
                                new string[] { "ModeLTEPresetToStandardState", "DemodLTELinkType" })
        {
            m_bwType = data["ModeLTEPresetToStandardState"] as IEnumParameter;
            m_linkType = data["DemodLTELinkType"] as IEnumParameter;
            m_nbSubcarrSpacing = data["NbIotSubCarrierSpacing"] as IEnumParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            // For example, 200 kHz with DL gives disabled, and so does NB_IOT with any other
            // bandwidth.
            if ((LteBWType)(m_bwType.Value) == LteBWType.BW_200khz && (LteLinkType)m_linkType.Value == LteLinkType.NB_IOT)
            {
                m_nbSubcarrSpacing.Enabled = true;
            }
            else
            {
                m_nbSubcarrSpacing.Enabled = false;
            }

        }

        private IEnumParameter m_bwType;
        private IEnumParameter m_linkType;
        private IEnumParameter m_nbSubcarrSpacing;
          #endregion
    }
}
