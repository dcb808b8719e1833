/*
 * On first change, checks whether the predefined CP length is Extended. If so, it disables Config8
 * and Config9 in the first DwGPUp length array entry; otherwise it re-enables them. This mirrors
 * TddLteAdvDwGPUpConfigDepInfo, which disables Extended for DwGPUp values above 6.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class TddLteAdvPredefCpLengthDepInfo : DataObjDepInfo
    {
        IEnumParameter m_predefCPLength;
        IEnumParameterArray m_DGULengthArray;

        public TddLteAdvPredefCpLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(LteDefinitions.PredefCpLengthMode), data)
        {
            m_predefCPLength = data[LteDefinitions.PredefCpLengthMode] as IEnumParameter;
            m_DGULengthArray = _data[LteDefinitions.ModeDwGPUpLenConfig] as IEnumParameterArray;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Only entry 0's members change, and entries for other carriers keep their member
            // states.
            if ((PreCpLengthMode)m_predefCPLength.Value == PreCpLengthMode.Extended)
            {
                m_DGULengthArray[0].Members[LteDwGPUpConfigType.Config8].Enabled = false;
                m_DGULengthArray[0].Members[LteDwGPUpConfigType.Config9].Enabled = false;
            }
            else
            {
                // Switching back from Extended restores both configurations so they can be chosen
                // again.
                m_DGULengthArray[0].Members[LteDwGPUpConfigType.Config8].Enabled = true;
                m_DGULengthArray[0].Members[LteDwGPUpConfigType.Config9].Enabled = true;
            }
        }
    }
}
