/*
 * Keeps the modulation-format parameter in step with a flat per-channel format table. The table
 * has five spread-code-length rows of 16 channels each, addressed through GetArrayIndex.
 * FirstChange writes the current format into the table. Adjust follows the spread-code-length and
 * code-channel dependencies and reads the entry for the current length and channel back into the
 * format.
 */
using System;

using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    public class TdscdmaModFormatAdjustDepInfo : DataObjDepInfo
    {
        private Keysight.SA.Data.IIntParameter m_spreadCodeLength;
        private Keysight.SA.Data.IIntParameter m_codeChannel;
        private Keysight.SA.Data.IEnumParameter m_codeChannelState;
        private Keysight.SA.Data.IEnumParameter m_modFormat;
        private Keysight.SA.Data.IEnumParameterArray m_modFormatArray;

        public TdscdmaModFormatAdjustDepInfo(IDataDictionary info) :
                 base(info["Mod Format"], info, 
                     new Type[] { typeof(TdscdmaSpreadCodeLengthDepInfo), typeof(TdscdmaCodeChannelDepInfo) }, null)
        {
            m_spreadCodeLength = info["Spread Code Length"] as Keysight.SA.Data.IIntParameter;
            m_codeChannel = info["Code Channel"] as Keysight.SA.Data.IIntParameter;
            m_codeChannelState = info["Code Channel State"] as Keysight.SA.Data.IEnumParameter;
            m_modFormat = info["Mod Format"] as Keysight.SA.Data.IEnumParameter;

            // can not use multiple-dim arry, and can not pass multiple-dim array to another function.
            // So, using 1-dim array to record multiple-dim array info.
            m_modFormatArray = (Keysight.SA.Data.IEnumParameterArray)info["Mod Format Array"];

        }

        public override void FirstChange()
        {
            int scupLen = m_spreadCodeLength.Value;

            int codeCh = m_codeChannel.Value;

            // With the channel state On, only the current channel's entry is updated. Otherwise
            // the format is copied to every channel of the current length's row.
            if (((TdscdmaCodeChannelState)m_codeChannelState.Value) == TdscdmaCodeChannelState.On)
            {
                int m_arrayindex = GetArrayIndex(scupLen, codeCh);

                m_modFormatArray[m_arrayindex].Value = m_modFormat.Value;
            }
            else
            {
                // Always writes 16 entries whatever the spread code length. Example: length 4
                // writes indices 32 through 47.
                for (int index = 0; index < 16; index ++ )
                {
                    int m_arrayindex = GetArrayIndex(scupLen, index);

                    m_modFormatArray[m_arrayindex].Value = m_modFormat.Value;
                }

            }

        }

        public override void Adjust()
        {
            int scupLen = m_spreadCodeLength.Value;

            int codeCh = m_codeChannel.Value;
            
            int m_arrayindex = GetArrayIndex(scupLen, codeCh);

            // Reads the stored format for the current length and channel, so a channel never
            // written keeps whatever the table already held.
            m_modFormat.Value = m_modFormatArray[m_arrayindex].Value;
        }

        /// <summary>
        /// Row is 1, 2, 3 or 4 for lengths 2, 4, 8 or 16; any other length, including 1, uses row
        /// 0. Example: length 8, channel 5 gives 3 * 16 + 5 = 53. The channel is not range-checked,
        /// so a value outside 0 to 15 lands in a neighbouring row.
        /// </summary>
        public static int GetArrayIndex(int spreadCodeLength, int codeChannel)
        {
            int spreadCodeLengthIndex = 0;

            switch (spreadCodeLength)
            {
                case 2:
                    {
                        spreadCodeLengthIndex = 1;
                        break;
                    }
                case 4:
                    {
                        spreadCodeLengthIndex = 2;
                        break;
                    }
                case 8:
                    {
                        spreadCodeLengthIndex = 3;
                        break;
                    }
                case 16:
                    {
                        spreadCodeLengthIndex = 4;
                        break;
                    }
                default:
                    {
                        spreadCodeLengthIndex = 0;
                        break;
                    }
            }

            int index = spreadCodeLengthIndex * 16 + codeChannel;

            return index;
        }
    }
}
