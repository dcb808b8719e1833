/*
 * Derives the setup information bandwidth from the radio standard, the channel bandwidth and the
 * segment count, as a dependent of the radio bandwidth and segment number dependencies.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Sets up the current measurement config info BW so it's always valid relative to Radio Std.
    /// </summary>
    public class IsdbtInfoBWDepInfo : DataObjDepInfo
    {
        #region Fields
        private static Type[] m_superiors =
        {
            typeof(ISDBRadioBWDepInfo),
            typeof(SegNumDepInfo)
        };
        /// <summary>
        /// These fields hold the dictionary parameters read by Adjust; only m_infoBW is written.
        /// </summary>
        IEnumParameter m_radioBW;
        IEnumParameter m_radioStd;
        IFrequencyParameter m_infoBW;
        IIntParameter m_segNum;
        #endregion

        #region Constructors

        public IsdbtInfoBWDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SetupInfoBw"), data, m_superiors)
        {
            m_segNum = data.SafeGet<IIntParameter>("Segment Num");
            m_infoBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
        }
        #endregion

        #region Public Overrides

        /// <summary>
        /// Adjust the value and state of the target (which is THIS object).
        /// </summary>
        public override void Adjust()
        {
            // A radio standard not handled below leaves the bandwidth unchanged.
            switch((ISDBTModeParamStateFactory.enumRadioStd)m_radioStd.Value)
            {
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBT:
                    // Plain ISDBT maps the 6, 7 or 8 MHz channel setting straight to hertz; a
                    // bandwidth value outside those three cases writes nothing.
                    switch((ISDBTModeParamStateFactory.enumRadioBW)m_radioBW.Value)
                    {
                        case ISDBTModeParamStateFactory.enumRadioBW.BW_6:
                            m_infoBW.Value = 6e6;
                            break;                                                
                        case ISDBTModeParamStateFactory.enumRadioBW.BW_7:
                            m_infoBW.Value = 7e6;
                            break;                                        
                        case ISDBTModeParamStateFactory.enumRadioBW.BW_8:
                            m_infoBW.Value = 8e6;
                            break;
                    }
                    break;

                // ISDBTsb always uses 6 MHz, whatever Radio BW says.
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb:
                    m_infoBW.Value = 6e6;
                    break;

                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm:
                    // The Seg33 segment count is special-cased to a fixed 14.5 MHz rather than the
                    // per-segment product.
                    if (m_segNum.Value == (int) ISDBTModeParamStateFactory.enumSegNum.Seg33)
                    {
                        m_infoBW.Value = 14.5e6;
                    }
                    else
                    {
                        // Otherwise the bandwidth grows linearly with the segment count. For
                        // example, 13 segments give 428571.4285714286 × 13 ≈ 5.571 MHz, and 1
                        // segment gives about 428.6 kHz.
                        m_infoBW.Value = 428571.4285714286 * m_segNum.Value;
                    }
                    break;
            }
        }
        #endregion
    }
}
