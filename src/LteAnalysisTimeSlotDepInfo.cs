/*
 * Keeps the AnalysisSlot enum parameter in line with the standard preset and the link type. The
 * constructor looks up the three parameters once from the data dictionary and keeps them as
 * fields. Adjust runs the base Adjust first, then either forces the slot to S0 and disables it, or
 * re-enables it.
 */
using System;
using System.Windows.Media.TextFormatting;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Array = System.Array;

namespace BriroDor.Measurements
{
    [MeasurementScpiDepInfoInfo("AnalysisSlot", "ModeLTEPresetToStandardState")]
    [MeasurementScpiDepInfoInfo("AnalysisSlot", "ModeLTEPresetToStandardStateIOT")]
    [MeasurementScpiDepInfoInfo("SlotSelection", "ModeLTEPresetToStandardState")]
    [MeasurementScpiDepInfoInfo("SlotSelection", "ModeLTEPresetToStandardStateIOT")]
    public class LteAnalysisTimeSlotDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_bwType; //ModeLTEPresetToStandardState
        private IEnumParameter m_analysisSlot; //AnalysisSlot
        private IEnumParameter m_linkType; //Demod LTE Link Type
        #region Constructor
        public LteAnalysisTimeSlotDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("AnalysisSlot"), data, new[] { "ModeLTEPresetToStandardState", "DemodLTELinkType" })
        {
            m_bwType = data["ModeLTEPresetToStandardState"] as IEnumParameter;
            m_linkType = data["DemodLTELinkType"] as IEnumParameter;
            m_analysisSlot = data["AnalysisSlot"] as IEnumParameter;
        }
        #endregion

        #region Methods
        public override void Adjust()
        {
            base.Adjust();
            // For LTE+ BW type and link having downlink, lock the analysis slot parameter to slot 0 only
            if ((LteBWType)m_bwType.Value == LteBWType.Applications_ALL && (LteLinkType) m_linkType.Value == LteLinkType.Downlink)
            {
               // The write happens only when the slot differs from S0, so a value that is already
               // S0 is not written again.
               if((FddLteAnalysisSlotSelection)m_analysisSlot.Value != FddLteAnalysisSlotSelection.S0)
                {
                    m_analysisSlot.Value = FddLteAnalysisSlotSelection.S0;
                }
                m_analysisSlot.Enabled = false;
            }
            else
            {
                // Any other preset, or an uplink link type, re-enables the slot on every Adjust
                // and undoes an earlier lock. The current value is kept, including a previously
                // forced S0.
                m_analysisSlot.Enabled = true;
            }
                
        }
        #endregion
    }
}
