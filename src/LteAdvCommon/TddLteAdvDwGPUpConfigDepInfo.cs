/*
 * Copies the preset DwGPUp configuration into each active carrier's entry of the DwGPUp length
 * array. On first change, it enables or disables the Extended member of the predefined CP length
 * enum based on entry 0.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using LteMeasureCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// TDD LTE ADV DGU Configure
    /// </summary>
    public class TddLteAdvDwGPUpConfigDepInfo : ParameterArrayDepInfo
    {
        IEnumParameter m_predefCPLength;
        IEnumParameterArray m_predefDGULengthArray;
        public TddLteAdvDwGPUpConfigDepInfo(IDataDictionary data)
            : base(data, LteDefinitions.ModeDwGPUpLenConfig, _superiors, null)
        {
            m_predefDGULengthArray = data[LteDefinitions.ModeDwGPUpLenConfig] as IEnumParameterArray;
            m_predefCPLength = data[LteDefinitions.PredefCpLengthMode] as IEnumParameter;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Values above 6 disable Extended. Example: 7 disables it, while 6 re-enables it.
            // TddLteAdvPredefCpLengthDepInfo does the reverse check on Config8 and Config9.
            if ((int)m_predefDGULengthArray[0].Value > 6)
            {
                m_predefCPLength.Members[PreCpLengthMode.Extended].Enabled = false;
            }
            else
            {
                m_predefCPLength.Members[PreCpLengthMode.Extended].Enabled = true;
            }

        }

        public override void Adjust()
        {
            // Without an instigator the array keeps its values.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
             
            base.Adjust();

            // SuperiorList[0] is PresetToDwGPUpLenConfig.
            IEnumParameter dlGPUpConfigParameter = _data.SafeGet<IEnumParameter>(SuperiorList[0]);

            IIntParameter ccNum = _data.SafeGet<IIntParameter>(LteDefinitions.NumComponentCarriers);
            // Only the first NumComponentCarriers entries are written. For example, 3 carriers set
            // indices 0–2.
            for (int i = 0; i < ccNum.Value; i++)
            {
                _externalObj[i].Value = (LteDwGPUpConfigType)dlGPUpConfigParameter.Value;
            }
        }

        private static string[] _superiors = new string[]
        {
            LteDefinitions.PresetToDwGPUpLenConfig,
        };
    }
}
