/*
 * Keeps the Midamble Shift Array in step with the scalar midamble shift and the per-time-slot max
 * user limits; the array is addressed as five rows of 16 code channels, one row per spread code
 * length. Adjust copies the scalar into the slot of the current length and channel, or into that
 * length's whole row when the code channel state is not Single, then clamps every slot to the
 * limit of the analysis time slot. ElementFirstChanged clamps only the slot that changed. Slot
 * numbers come from TdscdmaMidambleShiftDepInfo.GetArrayIndex, so both classes share one layout.
 */
using System;

using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaMidambleShiftArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Spread code lengths used to walk through every entry of the midamble shift array.
        /// </summary>
        private int[] m_spreadCodeLengthArray = { 1, 2, 4, 8, 16 };

        /// <summary>
        /// The array is cast directly to IParameterArray, so a missing or differently typed entry
        /// throws here; the static m_superiors list is handed to the base.
        /// </summary>
        public TdscdmaMidambleShiftArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info["Midamble Shift Array"], info, m_superiors)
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

        /// <summary>
        /// The base step runs before the scalar is copied in and the slots are clamped.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            doDepInfo();
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // A negative result means the analysis time slot has no limit here, and the changed
            // element is left as it is; clamping happens before the base is told of the change.
            int maxUser = GetMaxUser();
            if (maxUser >= 0)
            {
                // clamp the changed element to the max user of the analysis time slot
                this.AdjustValueByMaxUser(maxUser, indexThatChanged);
            }

            base.ElementFirstChanged(indexThatChanged);
        }

        private void doDepInfo()
        {
            int intCodeSpreadLength = m_spreadCodeLength.Value;
            int intCodeChannel = m_codeChannel.Value;
            // Single writes one slot; any other state fills all 16 channels of the current
            // length's row, e.g. length 4 fills indices 32 to 47.
            if ((Keysight.SA.TdscdmaPhysics.Definition.EnumCodeChannelState)m_codeChannelState.Value == Keysight.SA.TdscdmaPhysics.Definition.EnumCodeChannelState.Single)
            {
                // if in single code channel state
                int iIndex = TdscdmaMidambleShiftDepInfo.GetArrayIndex(intCodeSpreadLength, intCodeChannel);
                m_midambleShiftArray[iIndex].Value = this.m_midambleShift.Value;
            }
            else
            {
                // if in all code channel state
                for (int i = 0; i < 16; i++)
                {
                    int iIndex = TdscdmaMidambleShiftDepInfo.GetArrayIndex(intCodeSpreadLength, i);

                    m_midambleShiftArray[iIndex].Value = this.m_midambleShift.Value;
                }
            }

            // The clamp runs after the copy, so a scalar above the limit is stored and then
            // lowered in every slot it was copied to.
            AdjustValueByMaxUser();
        }

        /// <summary>
        /// Returns the max user value of the selected time slot, TS0 to TS6, and -1 for any other
        /// slot. A TS limit that is itself negative is treated the same as no limit by both
        /// callers.
        /// </summary>
        private int GetMaxUser()
        {
            /// <summary>
            /// scpi command : "CONF:TDSCDMA:MIDAMBLE:SHIFt:MAXuser"
            /// subparameter for:\TS0\TS1\TS2\TS3\TS4\TS5\TS6
            /// here, only handle the TS0\TS1\TS2\TS3\TS4\TS5\TS6
            /// </summary>
            int maxUserShift;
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
                default:
                    maxUserShift = -1;
                    break;
            }

            return maxUserShift;
        }

        private void AdjustValueByMaxUser()
        {
            int maxUserShift = GetMaxUser();
            if (maxUserShift < 0)
            {
                return;
            }

            // Lengths 1, 2, 4, 8 and 16 map to rows 0 to 4, so the nested loops visit indices 0 to
            // 79 once each.
            foreach (int intCodeSpreadLength in m_spreadCodeLengthArray)
            {
                for (int intCodeChannel = 0; intCodeChannel < 16; intCodeChannel++)
                {
                    // according to the mapping table in spread code length array, get the midamble shift index.
                    int iIndex = TdscdmaMidambleShiftDepInfo.GetArrayIndex(intCodeSpreadLength, intCodeChannel);
                    AdjustValueByMaxUser(maxUserShift, iIndex);
                }
            }
        }

        /// <summary>
        /// Only lowers a slot: with limit 3, a value of 6 becomes 3 while a value of 2 stays 2.
        /// </summary>
        private void AdjustValueByMaxUser(int maxUser, int index)
        {
            if (m_midambleShiftArray[index].Value > maxUser)
            {
                // if current midamble shift > maxUserShift, we need to adjust it to maxUserShift.
                m_midambleShiftArray[index].Value = maxUser;
            }
        }

        #region Delcare IDataObject parameters
        private IIntParameter m_midambleShift;
        private IIntParameter m_spreadCodeLength;
        private IIntParameter m_codeChannel;
        private IEnumParameter m_codeChannelState;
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

        /// <summary>
        /// Nine types are passed to the base constructor: the scalar midamble shift, the analysis
        /// time slot and the seven TS max user objects. The list is static so the constructor's
        /// base call can use it.
        /// </summary>
        private static Type[] m_superiors = {
                                           typeof(TdscdmaMidambleShiftDepInfo),
                                           typeof(TdscdmaAnalysisTimeSlotDepInfo),
                                           typeof(TdscdmaMaxUserTS0DepInfo),
                                           typeof(TdscdmaMaxUserTS1DepInfo),
                                           typeof(TdscdmaMaxUserTS2DepInfo),
                                           typeof(TdscdmaMaxUserTS3DepInfo),
                                           typeof(TdscdmaMaxUserTS4DepInfo),
                                           typeof(TdscdmaMaxUserTS5DepInfo),
                                           typeof(TdscdmaMaxUserTS6DepInfo),
                                       };

    }

}
