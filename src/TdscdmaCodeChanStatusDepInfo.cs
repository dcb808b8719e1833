using System;

using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Keeps the current code channel status and the per-channel status array in step; the array
    /// holds 5 rows of 16 entries, one row per spread code length 1, 2, 4, 8, 16.
    /// </summary>
    public class TdscdmaCodeChanStatusDepInfo : DataObjDepInfo
    {
        public TdscdmaCodeChanStatusDepInfo(IDataDictionary info)
            : base(info["Code Channel Status"], info,
            new Type[] { typeof(TdscdmaSpreadCodeLengthDepInfo), typeof(TdscdmaCodeChannelDepInfo) }
            )
        {
            m_spreadCodeLength = info["Spread Code Length"] as IIntParameter;
            m_codeChannel = info["Code Channel"] as IIntParameter;
            m_codeChannelState = info["Code Channel State"] as IEnumParameter;
            m_codeChanStatus = info["Code Channel Status"] as IBooleanParameter;
            m_codeChanStatusArray = info["Code Channel Status Array"] as IBooleanParameterArray;
        }

        /// <summary>
        /// Writes the edited status into the array, then reads it back so the single value matches
        /// what was stored.
        /// </summary>
        public override void FirstChange()
        {
            int intCodeSpreadLength = m_spreadCodeLength.Value;
            int intCodeChannel = m_codeChannel.Value;

            // This row index treats spread code length 3 like 1, which GetArrayIndex also does
            // through its default case.
            int intCodeSpreadLengthIndex = GetRealIndexByCodeSpreadLength(intCodeSpreadLength);
            if ((Keysight.SA.TdscdmaPhysics.Definition.EnumCodeChannelState)m_codeChannelState.Value == Keysight.SA.TdscdmaPhysics.Definition.EnumCodeChannelState.Single)
            {
                // if set code channel status in single mode
                int iIndex = TdscdmaModFormatAdjustDepInfo.GetArrayIndex(intCodeSpreadLength, intCodeChannel);
                // Example: spread code length 4, channel 3 gives row 2, so index 2 * 16 + 3 = 35.
                m_codeChanStatusArray[iIndex].Value = m_codeChanStatus.Value;
                // Turning one channel on may clear other active channels through the active flag
                // table.
                this.DoSetNewCodeChannelActiveStatus(intCodeSpreadLengthIndex, intCodeChannel, m_codeChanStatus.Value);
            }
            else
            {
                // if set code channel status in all mode
                if (m_codeChanStatus.Value)
                {
                    // if set code channel status to true, set other code channels to false
                    for (int intSpreadCodeLength = 0; intSpreadCodeLength < 5; intSpreadCodeLength++)
                    {
                        for (int intCodeChannel2 = 0; intCodeChannel2 < 16; intCodeChannel2++)
                        {
                            m_codeChanStatusArray[16 * intSpreadCodeLength + intCodeChannel2].Value = false;
                        }
                    }
                }

                // Every one of the 16 entries in the current row gets the value, even for spread
                // code lengths with fewer channels.
                for (int intCodeChannel2 = 0; intCodeChannel2 < 16; intCodeChannel2++)
                {
                    int iIndex = TdscdmaModFormatAdjustDepInfo.GetArrayIndex(intCodeSpreadLength, intCodeChannel2);
                    m_codeChanStatusArray[iIndex].Value = m_codeChanStatus.Value;
                }
            }

            // change the single code channel status
            int iIndexSingle = TdscdmaModFormatAdjustDepInfo.GetArrayIndex(intCodeSpreadLength, intCodeChannel);
            m_codeChanStatus.Value = m_codeChanStatusArray[iIndexSingle].Value;
        }

        /// <summary>
        /// Loads the status of the current spread code length and channel from the array.
        /// </summary>
        public override void Adjust()
        {
            int intCodeSpreadLength = m_spreadCodeLength.Value;
            int intCodeChannel = m_codeChannel.Value;
            int iIndex = TdscdmaModFormatAdjustDepInfo.GetArrayIndex(intCodeSpreadLength, intCodeChannel);
            m_codeChanStatus.Value = m_codeChanStatusArray[iIndex].Value;
        }

        /// <summary>
        /// Same row mapping as the shared GetArrayIndex, row 0 for 1 and any unlisted length.
        /// </summary>
        private int GetArrayIndex(int spreadCodeLength, int codeChannel)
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

            int index = row * 16 + codeChannel;

            return index;
        }

        /// <summary>
        /// Returns the row 0 to 4 for a spread code length; unlisted lengths fall back to row 0.
        /// </summary>
        private static int GetRealIndexByCodeSpreadLength(int intCodeSpreadLength)
        {
            switch (intCodeSpreadLength)
            {
                case 1:
                    return 0;
                case 2:
                    return 1;
                case 3:
                    return 0;
                case 4:
                    return 2;
                case 8:
                    return 3;
                case 16:
                    return 4;
                default:
                    return 0;
            }
        }

        #region 1.5.12
        // 1.5.12: Code Channel Status Array indicates that the fomer measurement could not show bursts at
        //         the following tests, but then could. This function adjust other Code Channel Status to false, 
        //         which will improve the performance of measurement.
        //         The case is listed as follow:
        //         1) set Active ModFormat (QPSK) with 256 code length
        //         2) then, set 64 code length with code channel 0. In this case, there should be 1 bursts, but actually there were 4 bursts. The measurement is as if hang up.
        //            (4 traces are as pannels 1,2,4,6)

        /// <summary>
        /// set the code channel whow indexed by "intIndex" bits in bCodeChannelActiveFlag array.
        /// </summary>
        /// <param name="intIndex">index of code channel</param>
        private void SetCodeChannelActiveFlag(int intIndex, bool bValue)
        {
            // Indexes outside 0 to 15 are ignored rather than thrown.
            if (0 > intIndex || 15 < intIndex)
            {
                return;
            }

            if (false == bValue)
            {
                bValue = false;
            }

            m_bCodeChannelActiveFlag[intIndex] = bValue;
        }

        /// <summary>
        /// reset all active flags to false
        /// </summary>
        private void ResetCodeChannelActiveFlag()
        {
            for (int i = 0; i < 16; i++)
            {
                this.SetCodeChannelActiveFlag(i, false);
            }
        }

        /// <summary>
        /// adjust code channel active status array
        /// </summary>
        /// <param name="intCodeSpreadLength"></param>
        /// <param name="intCodeChannel"></param>
        private void RefreshCodeChannelActiveStatusArray(int intCodeSpreadLength, int intCodeChannel)
        {
            for (int i = 0; i < 5; i++)
            {
                int intCodeChannelNum = 0;
                switch (i)
                {
                    case 0:
                        intCodeChannelNum = 1;
                        break;
                    case 1:
                        intCodeChannelNum = 2;
                        break;
                    case 2:
                        intCodeChannelNum = 4;
                        break;
                    case 3:
                        intCodeChannelNum = 8;
                        break;
                    case 4:
                        intCodeChannelNum = 16;
                        break;
                }
                // Row i has 2^i channels, 1 for row 0 up to 16 for row 4.
                for (int j = 0; j < intCodeChannelNum; j++)
                {
                    bool bValue = this.getCodeChannelActiveFlag(i, j);
                    if (bValue)
                    {
                        if (i != intCodeSpreadLength || j != intCodeChannel)
                            m_codeChanStatusArray[16 * i + j].Value = false;
                        else
                            m_codeChanStatusArray[16 * i + j].Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// get code channel active flag
        /// </summary>
        /// <param name="intCodeSpreadLength"></param>
        /// <param name="intCodeChannel"></param>
        /// <returns></returns>
        private bool getCodeChannelActiveFlag(int intCodeSpreadLength, int intCodeChannel)
        {
            bool bReturn = false;
            int intNum = 1;
            switch (intCodeSpreadLength)
            {
                case 0:
                    intNum = 16;
                    break;
                case 1:
                    intNum = 8;
                    break;
                case 2:
                    intNum = 4;
                    break;
                case 3:
                    intNum = 2;
                    break;
                case 4:
                    intNum = 1;
                    break;
            }
            for (int i = intCodeChannel * intNum; i < (intCodeChannel + 1) * intNum; i++)
            {
                if (m_bCodeChannelActiveFlag[i])
                {
                    bReturn = true;
                    break;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// adjust code channel active flag by new active code channel
        /// </summary>
        /// <param name="intCodeSpreadLength">new code spread length index</param>
        /// <param name="intCodeChannel">new code channel</param>
        /// <param name="bValue"></param>
        /// <returns></returns>
        private bool adjustCodeChannelActiveFlag(int intCodeSpreadLength, int intCodeChannel, bool bValue)
        {
            bool bReturn = true;

            this.ResetCodeChannelActiveFlag();

            int intPosition = 0;
            switch (intCodeSpreadLength)
            {
                case 0:
                    // A channel above 0 in row 0 gives positions from 16 upward, which
                    // SetCodeChannelActiveFlag drops.
                    intPosition = intCodeChannel * 16;
                    for (; intPosition < (intCodeChannel + 1) * 16; intPosition++)
                    {
                        this.SetCodeChannelActiveFlag(intPosition, bValue);
                    }
                    break;
                case 1:
                    intPosition = intCodeChannel * 8;
                    for (; intPosition < (intCodeChannel + 1) * 8; intPosition++)
                    {
                        this.SetCodeChannelActiveFlag(intPosition, bValue);
                    }
                    break;
                case 2:
                    intPosition = intCodeChannel * 4;
                    for (; intPosition < (intCodeChannel + 1) * 4; intPosition++)
                    {
                        this.SetCodeChannelActiveFlag(intPosition, bValue);
                    }
                    break;
                case 3:
                    intPosition = intCodeChannel * 2;
                    for (; intPosition < (intCodeChannel + 1) * 2; intPosition++)
                    {
                        this.SetCodeChannelActiveFlag(intPosition, bValue);
                    }
                    break;
                case 4:
                    intPosition = intCodeChannel;
                    for (; intPosition < (intCodeChannel + 1); intPosition++)
                    {
                        this.SetCodeChannelActiveFlag(intPosition, bValue);
                    }
                    break;
            }

            return bReturn;
        }

        /// <summary>
        /// if new code channel active status is true, then make all code channel active status false except the new one.
        /// if new code channel active status is false, then do nothing.
        /// </summary>
        /// <param name="intCodeSpreadLengthIndex"></param>
        /// <param name="intCodeChannel"></param>
        /// <param name="bValue"></param>
        /// <returns></returns>
        private bool DoSetNewCodeChannelActiveStatus(int intCodeSpreadLengthIndex, int intCodeChannel, bool bValue)
        {
            bool bReturn = true;

            if (!bValue)
            {
                m_codeChanStatusArray[16 * intCodeSpreadLengthIndex + intCodeChannel].Value = false;
            }
            else
            {
                bReturn = adjustCodeChannelActiveFlag(intCodeSpreadLengthIndex, intCodeChannel, bValue);
                if (bReturn)
                {
                    RefreshCodeChannelActiveStatusArray(intCodeSpreadLengthIndex, intCodeChannel);
                }
            }

            return bReturn;
        }
        #endregion

        private IIntParameter m_spreadCodeLength;
        private IIntParameter m_codeChannel;
        private IEnumParameter m_codeChannelState;
        private IBooleanParameter m_codeChanStatus;
        private IBooleanParameterArray m_codeChanStatusArray;

        /// <summary>
        /// One flag per channel at spread code length 16, the finest division.
        /// </summary>
        private bool[] m_bCodeChannelActiveFlag = new bool[16];
 
    }
}
