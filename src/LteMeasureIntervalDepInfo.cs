/*
 * Sets the maximum, the value and the Enabled state of the integer LTEPowerMeasureInterval
 * parameter from the preset, link type, predefined PRACH format and NB-IoT subcarrier spacing. The
 * constructor caches these parameters and decides once, from the parent's Name, whether the mode
 * is TDD. Adjust runs the base Adjust and then branches on that flag. TDD, and FDD presets other
 * than Applications_ALL, share SetMeasIntervalBasedOnPrachFormat, which maps each format to a
 * fixed interval. FDD Applications_ALL uses its own table keyed by format and spacing. Whenever an
 * interval is forced, the parameter is enabled for the write and disabled afterwards.
 */
using System;
using System.Windows.Media.TextFormatting;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Common.DR;
using Array = System.Array;


namespace BriroDor.Measurements
{
    /// <summary>
    /// handle LTE etc intervals dependency
    /// </summary>
    [MeasurementScpiDepInfoInfo("LTEPowerMeasureInterval", new[] { "ModeLTEPresetToStandardState", "DemodLTELinkType", "PredefPRACHFormat", "LtePvtNbIotSubcarrierSpacingDepInfo" })]
    public class LteMeasureIntervalDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_bwType;         //ModeLTEPresetToStandardState
        private IEnumParameter m_linkType;      //DemodLTELinkType
        private IEnumParameter m_predefPrachFormat;    //PredefPrachFormat
        private IEnumParameter m_nbIotSubcarrSpacing;
        private IIntParameter m_measureInterval;
        private bool m_isTdd;
        #region Constructor
        public LteMeasureIntervalDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("LTEPowerMeasureInterval"), data, new[] { "LtePrachFormatDepInfo", "LtePvtNbIotSubcarrierSpacingDepInfo", "ModeLTEPresetToStandardState", "DemodLTELinkType" })
        {
            m_bwType = data["ModeLTEPresetToStandardState"] as IEnumParameter;
            m_linkType = data["DemodLTELinkType"] as IEnumParameter;
            m_measureInterval = data["LTEPowerMeasureInterval"] as IIntParameter;
            m_predefPrachFormat = data["PredefPRACHFormat"] as IEnumParameter;
            m_nbIotSubcarrSpacing = data["NbIotSubCarrierSpacing"] as IEnumParameter;
            // This is evaluated only at construction, so a later change of the parent's Name does
            // not switch the branch Adjust takes.
            m_isTdd = ((ISaveRecallable)data.Parent).Name == "LTEADVTDD";
        }
        #endregion

        #region Methods
        public override void Adjust()
        {
            base.Adjust();
            //tdd lte , the belew logic is only handle for lte r9
            if(m_isTdd)
            {                     
                // In TDD, MaxValue is left as it was and only the PRACH format mapping applies.
                SetMeasIntervalBasedOnPrachFormat();               
            }
            //fdd lte
            else 
            {
                // Uplink takes the first branch, so the limit of 16 applies only to a non-uplink
                // link type with the FDD_FR1_SRS preset. Every other FDD case gets 20.
                if ((LteLinkType)m_linkType.Value == LteLinkType.Uplink)
                {
                    m_measureInterval.MaxValue = 20;
                }
                else if ((LteStandards)m_bwType.Value == LteStandards.FDD_FR1_SRS)
                {
                    m_measureInterval.MaxValue = 16;
                }
                else
                {
                    m_measureInterval.MaxValue = 20;
                }
                // Only this preset reads the NB-IoT spacing. For example, P1 with S15K forces 13,
                // P1 with any other spacing forces 4, and OFF only re-enables the interval.
                if ((LteBWType)m_bwType.Value == LteBWType.Applications_ALL)
                {
                    switch ((PRACHPreambleFormat)m_predefPrachFormat.Value)
                    {
                        case PRACHPreambleFormat.OFF:
                            m_measureInterval.Enabled = true;
                            break;
                        // NBIoT Preambles
                        case PRACHPreambleFormat.P0:
                            m_measureInterval.Enabled = true;
                            if ((NBIoTSubCarrierSpacingMode)m_nbIotSubcarrSpacing.Value == NBIoTSubCarrierSpacingMode.S15K)
                            {
                                m_measureInterval.Value = 12;
                            }
                            else
                            {
                                m_measureInterval.Value = 3;
                            }
                            
                            // Disabling after the write leaves the interval locked at the forced
                            // value until a later Adjust reaches a branch that re-enables it.
                            m_measureInterval.Enabled = false;
                            break;
                        case PRACHPreambleFormat.P1:
                            m_measureInterval.Enabled = true;
                            if ((NBIoTSubCarrierSpacingMode)m_nbIotSubcarrSpacing.Value == NBIoTSubCarrierSpacingMode.S15K)
                            {
                                m_measureInterval.Value = 13;
                            }
                            else
                            {
                                m_measureInterval.Value = 4;
                            }
                            m_measureInterval.Enabled = false;
                            break;
                        // Formats other than OFF, P0 and P1 get no forced value here and keep
                        // whatever interval they had, now enabled.
                        default:
                            m_measureInterval.Enabled = true;
                            break;
                    }
                }
                else
                {
                    SetMeasIntervalBasedOnPrachFormat();
                }
            }
            
        }

        // Maps the format to a fixed interval and locks it: P0 to 2, P1 to 3, P2 to 4, P3 to 5, P4
        // to 1, and SRS and DSRS to 1. OFF only re-enables the interval.
        private void SetMeasIntervalBasedOnPrachFormat()
        {
            // There is no default case, so a format not listed leaves both the interval value and
            // its Enabled state untouched.
            switch ((PRACHPreambleFormat)m_predefPrachFormat.Value)
            {
                case PRACHPreambleFormat.OFF:
                    m_measureInterval.Enabled = true;
                    break;
                case PRACHPreambleFormat.P0:
                    m_measureInterval.Enabled = true;
                    m_measureInterval.Value = 2;
                    m_measureInterval.Enabled = false;
                    break;
                case PRACHPreambleFormat.P1:
                    m_measureInterval.Enabled = true;
                    m_measureInterval.Value = 3;
                    m_measureInterval.Enabled = false;
                    break;
                case PRACHPreambleFormat.P2:
                    m_measureInterval.Enabled = true;
                    m_measureInterval.Value = 4;
                    m_measureInterval.Enabled = false;
                    break;
                case PRACHPreambleFormat.P3:
                    m_measureInterval.Enabled = true;
                    m_measureInterval.Value = 5;
                    m_measureInterval.Enabled = false;
                    break;
                case PRACHPreambleFormat.P4:
                    m_measureInterval.Enabled = true;
                    m_measureInterval.Value = 1;
                    m_measureInterval.Enabled = false;
                    break;
                // SRS Preambles
                case PRACHPreambleFormat.SRS:
                case PRACHPreambleFormat.DSRS:
                    m_measureInterval.Enabled = true;
                    m_measureInterval.Value = 1;
                    m_measureInterval.Enabled = false;
                    break;
            }
        }
        #endregion

    }
}
