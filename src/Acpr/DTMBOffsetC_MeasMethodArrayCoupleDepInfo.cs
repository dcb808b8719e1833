/*
 * When the radio bandwidth is BW_8 and the device type is Transmitter, keeps three boolean
 * measurement method flags in "AcpOffsetMethodArrayBS" in step. FirstChange copies offset C's flag
 * into the slots on each side of it. When the change was started by an
 * OffsetMethodListArrayDepInfo, Adjust forces slots 1 to 3 to one value and mirrors that value as
 * RRC or IBW into the enum array "AcpOffsetMethodArrayBS_UI". The B and D counterparts do the same
 * for their own offsets and are listed among this class's superiors.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Vsa;
using Common.DR;
using System;
using Keysight.SA.Data;
using static BriroDor.Measurements.DTMBModeParamStateFactory;
using enumRadioBW = BriroDor.Measurements.DTMBModeParamStateFactory.enumRadioBW;

namespace BriroDor.Measurements.Acpr
{
    public class DTMBOffsetC_MeasMethodArrayCoupleDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// Resolves by name the parameters that FirstChange and Adjust read; both methods write the
        /// boolean array.
        /// </summary>
        public DTMBOffsetC_MeasMethodArrayCoupleDepInfo(IBooleanParameter OffsetC_MeasMethod, IDataDictionary data)
         : base(OffsetC_MeasMethod, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetMeasMethodArray = data.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS");
        }

        #endregion Constructors

        #region Properties

        #endregion Properties

        #region Methods

        override public void FirstChange()
        {
            // Outside the BW_8 transmitter combination, no slot is touched.
            if (((enumRadioBW)m_dtmbRaidoBW.Value) == enumRadioBW.BW_8 &&
                ((enumDeviceType)m_dtmbDeviceType.Value) == enumDeviceType.Transmitter)
            {
                Offset selectedOffset = (Offset)m_selectedOffset.Value;
                // Only case C acts. With k as the integer value of Offset.C, slots k-1 and k+1
                // receive slot k's flag. Every other offset, and any value with no case, leaves
                // the array alone.
                switch (selectedOffset)
                {
                    case Offset.A:

                    case Offset.B:

                    case Offset.D:
                    case Offset.E:
                    case Offset.F:
                        break;
                    case Offset.C:
                        m_offsetMeasMethodArray[(int)selectedOffset - 1].Value = m_offsetMeasMethodArray[(int)selectedOffset].Value;
                        m_offsetMeasMethodArray[(int)selectedOffset + 1].Value = m_offsetMeasMethodArray[(int)selectedOffset].Value;
                        break;

                }
            }
        }

        /// <summary>
        /// Does nothing unless the bandwidth and device type check passes and the resolver's
        /// instigator is an OffsetMethodListArrayDepInfo; changes from any other source do not
        /// trigger the three-way sync.
        /// </summary>
        override public void Adjust()
        {
            if (((enumRadioBW)m_dtmbRaidoBW.Value) == enumRadioBW.BW_8 &&
                ((enumDeviceType)m_dtmbDeviceType.Value) == enumDeviceType.Transmitter)
            {
                DependencyInfo depInfo = _dependencyResolver.Instigator;
                var arrayDepInfo = depInfo as ParameterArrayDepInfo;
                // OffsetMethodListArray 三个值的联动
                if (arrayDepInfo != null && arrayDepInfo is OffsetMethodListArrayDepInfo)
                {
                    // The flag that differs from the other two wins, so an edit to any one of the
                    // three, to RRC or to IBW, is applied to all of them.
                    bool tmpTripleIndex = m_offsetMeasMethodArray[1].Value ^ m_offsetMeasMethodArray[2].Value ^ m_offsetMeasMethodArray[3].Value;
                    // The flags are written before the UI mirror so that the enum values below
                    // come from the synced flags. If all three were already equal, the XOR returns
                    // that same value and the writes leave them as they were.
                    m_offsetMeasMethodArray[1].Value = tmpTripleIndex;
                    m_offsetMeasMethodArray[2].Value = tmpTripleIndex;
                    m_offsetMeasMethodArray[3].Value = tmpTripleIndex;
                    // If the UI array is absent or is not an IEnumParameterArray, the as cast
                    // gives null and only the boolean flags are synced.
                    var tmpOffsetMethodArray = _data.SafeGet("AcpOffsetMethodArrayBS_UI") as IEnumParameterArray;
                    if (tmpOffsetMethodArray != null)
                    {
                        // Each flag maps true to OffsetMethod.RRC and false to OffsetMethod.IBW in
                        // the matching UI slot, so after the sync all three UI slots show the same
                        // method.
                        if (m_offsetMeasMethodArray[1].Value)
                        {
                            tmpOffsetMethodArray[1].Value = OffsetMethod.RRC;
                        }
                        else
                        {
                            tmpOffsetMethodArray[1].Value = OffsetMethod.IBW;
                        }
                        if (m_offsetMeasMethodArray[2].Value)
                        {
                            tmpOffsetMethodArray[2].Value = OffsetMethod.RRC;
                        }
                        else
                        {
                            tmpOffsetMethodArray[2].Value = OffsetMethod.IBW;
                        }
                        if (m_offsetMeasMethodArray[3].Value)
                        {
                            tmpOffsetMethodArray[3].Value = OffsetMethod.RRC;
                        }
                        else
                        {
                            tmpOffsetMethodArray[3].Value = OffsetMethod.IBW;
                        }
                    }
                }
            }
        }

        #endregion Methods

        #region Data Members

        /// <summary>
        /// Set once in the constructor; m_offsetMeasMethodArray is written by both FirstChange and
        /// Adjust.
        /// </summary>
        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IBooleanParameterArray m_offsetMeasMethodArray;

        #endregion

        //-----------------------------------------------------------------------------

        #region Local Support Methods

        #endregion

        //-----------------------------------------------------------------------------
        private static Type[] m_superiors =
        {
            typeof(DTMBAcprRadioBandwidthDepInfo),
            typeof(DTMBOffsetB_MeasMethodArrayCoupleDepInfo),
            typeof(DTMBOffsetD_MeasMethodArrayCoupleDepInfo),
            typeof(DTMBAcprDeviceTypeDepInfo)
        };

        //-----------------------------------------------------------------------------
    }
}
