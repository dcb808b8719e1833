/*
 * Restricts the PredefPRACHFormat enum parameter under the Applications_ALL preset and relaxes it
 * for any other preset. Adjust runs the base Adjust, then fixes the current value and Enabled
 * state. Only after that does it toggle the SRS, P2 and P3 enum members, so under Applications_ALL
 * the current value never rests on a member that has just been disabled.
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
    /// <summary>
    /// handle LTE prach dependency
    /// </summary>
    [MeasurementScpiDepInfoInfo("PredefPRACHFormat", new[] { "ModeLTEPresetToStandardState", "LtePvtNbIotSubcarrierSpacingDepInfo", "LTEPowerMeasureInterval" })]
    public class LtePrachFormatDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_predefPrachFormat;
        private IIntParameter m_measureInterval;
        private IEnumParameter m_bwType;
        private IEnumParameter m_nbSubcarrSpacing;

        #region Constructor
        public LtePrachFormatDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("PredefPRACHFormat"), data, new[] { "ModeLTEPresetToStandardState", "LtePvtNbIotSubcarrierSpacingDepInfo" })
        {
            m_predefPrachFormat = data["PredefPRACHFormat"] as IEnumParameter;
            m_measureInterval = data["LTEPowerMeasureInterval"] as IIntParameter;
            m_bwType = data["ModeLTEPresetToStandardState"] as IEnumParameter;
            m_nbSubcarrSpacing = data["NbIotSubCarrierSpacing"] as IEnumParameter;
        }
        #endregion

        #region Methods
        public override void Adjust()
        {
            base.Adjust();
            // This is true only for the Applications_ALL preset. It drives the value checks below
            // and, inverted, the member Enabled flags at the end.
            bool bwTypeEnabled = (LteBWType)m_bwType.Value == LteBWType.Applications_ALL;
            bool subcarrierSpacingIs3k75 = (NBIoTSubCarrierSpacingMode)m_nbSubcarrSpacing.Value == NBIoTSubCarrierSpacingMode.S3K75;
            //limit to be only false for lte+ , only enable for r9 lte ,r8&r13 hasn't enum for SRS and DSRS
            if (bwTypeEnabled)
            {
                if (((PRACHPreambleFormat)m_predefPrachFormat.Value == PRACHPreambleFormat.SRS) ||
                    ((PRACHPreambleFormat)m_predefPrachFormat.Value == PRACHPreambleFormat.P2) ||
                    ((PRACHPreambleFormat)m_predefPrachFormat.Value == PRACHPreambleFormat.P3))
                {
                    // Resets the formats that the member flags below will disable; for example, P2
                    // becomes OFF under Applications_ALL.
                    m_predefPrachFormat.Value = PRACHPreambleFormat.OFF;
                }
                if (subcarrierSpacingIs3k75)
                {
                    m_predefPrachFormat.Enabled = true;
                }
                else
                {
                    // Without S3K75 spacing the format is forced to OFF and disabled, so under
                    // Applications_ALL only S3K75 leaves it enabled.
                    m_predefPrachFormat.Value = PRACHPreambleFormat.OFF;
                    m_predefPrachFormat.Enabled = false;
                }
            }
            else
            {
                // Any other preset re-enables the parameter but does not restore its value, so a
                // format forced to OFF earlier stays OFF.
                m_predefPrachFormat.Enabled = true;
            }
            // These run on every Adjust in both branches, so leaving Applications_ALL re-enables
            // the SRS, P2 and P3 members.
            m_predefPrachFormat.GetEnumMemberInfo(PRACHPreambleFormat.SRS).Enabled = !bwTypeEnabled;
            m_predefPrachFormat.GetEnumMemberInfo(PRACHPreambleFormat.P2).Enabled = !bwTypeEnabled;
            m_predefPrachFormat.GetEnumMemberInfo(PRACHPreambleFormat.P3).Enabled = !bwTypeEnabled;
        }
        #endregion
    }
}
