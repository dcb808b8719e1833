/*
 * Clamps the code-channel parameter into the valid range for the current spread code length. The
 * same clamp runs on the first change and again on each Adjust after the spread-code-length
 * dependency.
 */
using System;

using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    public class TdscdmaCodeChannelDepInfo : DataObjDepInfo
    {
        private Keysight.SA.Data.IIntParameter m_spreadCodeLength;
        private Keysight.SA.Data.IIntParameter m_codeChannel;

        public TdscdmaCodeChannelDepInfo(IDataDictionary info) :
            base(info["Code Channel"], info, new Type[] { typeof(TdscdmaSpreadCodeLengthDepInfo) }, null)
        {
            m_spreadCodeLength = info["Spread Code Length"] as Keysight.SA.Data.IIntParameter;
            m_codeChannel = info["Code Channel"] as Keysight.SA.Data.IIntParameter;
        }

        public override void FirstChange()
        {
            doChange();
        }

        public override void Adjust()
        {
            doChange();
        }

        /// <summary>
        /// Clamps to 0 through scupLen - 1. Example: with length 8, -3 becomes 0 and 10 becomes 7.
        /// A length of 0 or less leaves the channel at that length minus one.
        /// </summary>
        private void doChange()
        {
            int scupLen = m_spreadCodeLength.Value;

            int codeCh = m_codeChannel.Value;
            
            if (codeCh < 0)
            {
                codeCh = 0;
            }
            if (codeCh >= scupLen)
            {
                codeCh = scupLen - 1;
            }

            m_codeChannel.Value = codeCh;
        }
    }
}
