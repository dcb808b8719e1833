/*
 * Keeps the scalar Midamble Shift tied to the Midamble Shift Array entry for the current spread
 * code length and code channel, and holds it at or below the max user value of the analysis time
 * slot. FirstChange only clamps the scalar; Adjust first reloads it from the array slot and then
 * clamps. GetArrayIndex is public and static because TdscdmaMidambleShiftArrayDepInfo uses the
 * same slot layout to write the scalar back into the array.
 */
using System;

using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaMidambleShiftDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passes ten types to the base: spread code length, code channel, analysis time slot and
        /// the seven TS max user objects.
        /// </summary>
        public TdscdmaMidambleShiftDepInfo(IDataDictionary info)
            : base(info["Midamble Shift"], info,
            new Type[] { typeof(TdscdmaSpreadCodeLengthDepInfo),  typeof(TdscdmaCodeChannelDepInfo), typeof(TdscdmaAnalysisTimeSlotDepInfo), typeof(TdscdmaMaxUserTS0DepInfo), typeof(TdscdmaMaxUserTS1DepInfo), typeof(TdscdmaMaxUserTS2DepInfo), typeof(TdscdmaMaxUserTS3DepInfo), typeof(TdscdmaMaxUserTS4DepInfo), typeof(TdscdmaMaxUserTS5DepInfo), typeof(TdscdmaMaxUserTS6DepInfo) }
            )
        {
            m_spreadCodeLength = info["Spread Code Length"] as IIntParameter;
            m_codeChannel = info["Code Channel"] as IIntParameter;
            m_codeChannelState = info["Code Channel State"] as IEnumParameter;
            m_midambleShift = info["Midamble Shift"] as IIntParameter;
            m_midambleShiftArray = info["Midamble Shift Array"] as IIntParameterArray;
            
            m_analysisTimeSlot = (IEnumParameter)info["Analysis TimeSlot"];
            m_maxUserTS0 = info["TS 0"] as IIntParameter;
            m_maxUserTS1 = info["TS 1"] as IIntParameter;
            m_maxUserTS2 = info["TS 2"] as IIntParameter;
            m_maxUserTS3 = info["TS 3"] as IIntParameter;
            m_maxUserTS4 = info["TS 4"] as IIntParameter;
            m_maxUserTS5 = info["TS 5"] as IIntParameter;
            m_maxUserTS6 = info["TS 6"] as IIntParameter;
        }

        public override void FirstChange()
        {
            // No array write happens here; copying the scalar into the array is done by
            // TdscdmaMidambleShiftArrayDepInfo.
            this.AdjustValueByMaxUser();
        }

        public override void Adjust()
        {
            int intCodeSpreadLength = m_spreadCodeLength.Value;
            int intCodeChannel = m_codeChannel.Value;
            int iIndex = GetArrayIndex(intCodeSpreadLength, intCodeChannel);
            // The scalar is overwritten with the stored slot before clamping. The clamp below
            // changes only the scalar; the array class lowers its own slots with the same limit.
            m_midambleShift.Value = m_midambleShiftArray[iIndex].Value;
            AdjustValueByMaxUser();
        }

        /// <summary>
        /// Maps a spread code length and a code channel to the index in the midamble shift array.
        /// </summary>
        /// <param name="spreadCodeLength"></param>
        /// <param name="codeChannel"></param>
        public static int GetArrayIndex(int spreadCodeLength, int codeChannel)
        {
            // Row is 1, 2, 3 or 4 for lengths 2, 4, 8 and 16, and 0 for anything else, including
            // 1; the index is row * 16 + channel. Length 16, channel 3 gives 4 * 16 + 3 = 67. The
            // channel is not range-checked, so length 2 with channel 20 gives 36, a slot in row 2.
            int sixteenRow = 0;
            switch (spreadCodeLength)
            {
                case 2:
                    sixteenRow = 1;
                    break;
                case 4:
                    sixteenRow = 2;
                    break;
                case 8:
                    sixteenRow = 3;
                    break;
                case 16:
                    sixteenRow = 4;
                    break;
                default:
                    sixteenRow = 0;
                    break;
            }
            return sixteenRow * 16 + codeChannel;
        }

        private void AdjustValueByMaxUser()
        {
            /// <summary>
            /// scpi command : "CONF:TDSCDMA:MIDAMBLE:SHIFt:MAXuser"
            /// subparameter for:\TS0\TS1\TS2\TS3\TS4\TS5\TS6
            /// here, only handle the TS0\TS1\TS2\TS3\TS4\TS5\TS6
            /// </summary>
            int maxUserShift = 0;
            // Only TS0 to TS6 carry a limit. DwPTS, UpPTS and any other slot return without
            // touching the scalar, so the initial 0 is never used as a limit.
            switch ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)(m_analysisTimeSlot.Value))
            {
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS0:
                    maxUserShift = m_maxUserTS0.Value;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS1:
                    maxUserShift = m_maxUserTS1.Value;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS2:
                    maxUserShift = m_maxUserTS2.Value;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS3:
                    maxUserShift = m_maxUserTS3.Value;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS4:
                    maxUserShift = m_maxUserTS4.Value;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS5:
                    maxUserShift = m_maxUserTS5.Value;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS6:
                    maxUserShift = m_maxUserTS6.Value;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS: // DwPTS:no need to handle
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS: // UpPTS:no need to handle
                default:
                    return;
            }

            // Only lowers: with limit 5, a shift of 7 becomes 5 and a shift of 3 stays 3.
            if (m_midambleShift.Value > maxUserShift)
            {
                // if current midamble shift > maxUserShift, we need to adjust it to maxUserShift.
                m_midambleShift.Value = maxUserShift;
            }
        }

        #region Delcare IDataObject parameters
        private IIntParameter m_spreadCodeLength;
        private IIntParameter m_codeChannel;
        private IEnumParameter m_codeChannelState;
        private IIntParameter m_midambleShift;
        private IIntParameterArray m_midambleShiftArray;
        
        private IEnumParameter m_analysisTimeSlot; // TimeSlot
        private IIntParameter m_maxUserTS0;
        private IIntParameter m_maxUserTS1;
        private IIntParameter m_maxUserTS2;
        private IIntParameter m_maxUserTS3;
        private IIntParameter m_maxUserTS4;
        private IIntParameter m_maxUserTS5;
        private IIntParameter m_maxUserTS6;
        #endregion
    }
}
