/*
 * Keeps the scalar Phase Shift and the Phase Shift Array in step, using the same five-rows-of-16
 * layout as the midamble shift. FirstChange pushes the scalar into the slot of the current spread
 * code length and code channel, or into the whole row when the code channel state is not Single.
 * Adjust pulls the slot back into the scalar. No limit is applied to either value.
 */
using System;

using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaPhaseRotateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Bound to the Phase Shift parameter, with the spread code length and code channel types
        /// passed to the base.
        /// </summary>
        public TdscdmaPhaseRotateDepInfo(IDataDictionary info)
            : base(info["Phase Shift"], info,
            new Type[] { typeof(TdscdmaSpreadCodeLengthDepInfo), typeof(TdscdmaCodeChannelDepInfo) }
            )
        {
            m_spreadCodeLength = info["Spread Code Length"] as IIntParameter;
            m_codeChannel = info["Code Channel"] as IIntParameter;
            m_codeChannelState = info["Code Channel State"] as IEnumParameter;
            m_phaseRotate = info["Phase Shift"] as IDoubleParameter;
            m_phaseRotateArray = info["Phase Shift Array"] as IDoubleParameterArray;
        }

        public override void FirstChange()
        {
            int intCodeSpreadLength = m_spreadCodeLength.Value;
            int intCodeChannel = m_codeChannel.Value;
            if ((Keysight.SA.TdscdmaPhysics.Definition.EnumCodeChannelState)m_codeChannelState.Value == Keysight.SA.TdscdmaPhysics.Definition.EnumCodeChannelState.Single)
            {
                // if in single code channel state
                int intIndex = TdscdmaPhaseRotateDepInfo.GetArrayIndex(intCodeSpreadLength, intCodeChannel);
                m_phaseRotateArray[intIndex].Value = m_phaseRotate.Value;
            }
            else
            {
                // if in all code channel state
                for (int i = 0; i < 16; i++)
                {
                    int intIndex = TdscdmaPhaseRotateDepInfo.GetArrayIndex(intCodeSpreadLength, i);
                    m_phaseRotateArray[intIndex].Value = m_phaseRotate.Value;
                }
            }
        }

        public override void Adjust()
        {
            int intCodeSpreadLength = m_spreadCodeLength.Value;
            int intCodeChannel = m_codeChannel.Value;
            int intIndex = TdscdmaPhaseRotateDepInfo.GetArrayIndex(intCodeSpreadLength, intCodeChannel);
            // Reads only; the array is not changed here.
            m_phaseRotate.Value = m_phaseRotateArray[intIndex].Value;
        }

        /// <summary>
        /// Lengths 2, 4, 8 and 16 give rows 1 to 4 and any other length gives row 0; the index is
        /// row * 16 + channel, so length 8, channel 2 gives 3 * 16 + 2 = 50.
        /// </summary>
        public static int GetArrayIndex(int spreadCodeLength, int codeChannel)
        {
            int row = 0;
            switch (spreadCodeLength)
            {
                case 2:
                    row = 1;
                    break;
                case 4:
                    row = 2;
                    break;
                case 8:
                    row = 3;
                    break;
                case 16:
                    row = 4;
                    break;
                default:
                    row = 0;
                    break;
            }
            return row * 16 + codeChannel;
        }

        private IIntParameter m_spreadCodeLength;
        private IIntParameter m_codeChannel;
        private IEnumParameter m_codeChannelState;
        private IDoubleParameter m_phaseRotate;
        private IDoubleParameterArray m_phaseRotateArray;
    }

}
