/*
 * Forces the MISO display type to follow the MISO mode. The class targets the display type and
 * lists MISOModeDepInfo as its only superior, so Adjust runs after the mode is resolved. Each of
 * the three handled modes is copied to the display type under the same name; any other mode leaves
 * the display type alone.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public class MISODispTypeDepInfo : DataObjDepInfo
    {
        #region Private Data
        private IEnumParameter m_MISODispType;
        private IEnumParameter m_MISOMode;
        #endregion

        private static Type[] m_superiors = new Type[]
        {
            typeof(MISOModeDepInfo)
        };

        public MISODispTypeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("MISODispType"), data, m_superiors)
        {
            m_MISODispType = data.SafeGet<IEnumParameter>("MISODispType");
            m_MISOMode = data.SafeGet<IEnumParameter>("MISOMode");
        }

        public override void Adjust()
        {
            // Both parameters hold MISOModeEnum values, so the display type shares the mode's
            // enumeration.
            switch ((MISOModeEnum)m_MISOMode.Value)
            {
                case MISOModeEnum.Tx1Only:
                    // The value is written only when it differs, so a matching display type is
                    // left untouched.
                    if (!m_MISODispType.Value.Equals(MISOModeEnum.Tx1Only))
                    {
                        m_MISODispType.Value = MISOModeEnum.Tx1Only;
                    }
                    break;
                case MISOModeEnum.Tx2Only:
                    if (!m_MISODispType.Value.Equals(MISOModeEnum.Tx2Only))
                    {
                        m_MISODispType.Value = MISOModeEnum.Tx2Only;
                    }
                    break;
                case MISOModeEnum.Tx1_Tx2:
                    if (!m_MISODispType.Value.Equals(MISOModeEnum.Tx1_Tx2))
                    {
                        m_MISODispType.Value = MISOModeEnum.Tx1_Tx2;
                    }
                    break;
                // A mode outside the three handled cases leaves the display type as it was.
                default:
                    break;
            }
        }
    }
}
