/*
 * Keeps a four-entry channel selection for the MIMO view in step with two result arrays, one for
 * the FRMimo view and one for the EIMimo view. Every copy between the current array and a result
 * array swaps entries 1 and 2 and leaves entries 0 and 3 in place. The swap is its own inverse, so
 * copying out and back restores the original order. When the MIMO type changes, or the radio
 * standard moves into or out of the 80+80/160 group, Adjust resets the limits and the default
 * values. When the view selection changes, Adjust loads the current array from that view's result
 * array.
 */
using System;
using Common.DR;
using BriroDor.Measurements.WlanEvm;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class CurrViewChanArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// These dependency types are passed to the base, and Adjust tests Instigator against the
        /// same three types to pick its branch.
        /// </summary>
        private static Type[] sups = { typeof(WlanMimoTypeDepInfo), typeof(WlanMimoRadioStdDepInfo), typeof(WlanMimoViewSelectDepInfo) };
        private IEnumParameter m_radioStd = null;
        private IEnumParameter m_mimoType = null;
        private IEnumParameter m_viewSelect = null;
        private IIntParameter  m_selectedTrace = null;
        private IIntParameterArray m_FRChanArray = null;
        private IIntParameterArray m_EIChanArray = null;
        /// <summary>
        /// This is the same parameter the base receives, kept here so the mapping methods can read
        /// and write its four entries directly.
        /// </summary>
        private IIntParameterArray m_currViewChanArray = null;

        public CurrViewChanArrayDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_CurrViewChanArray"), sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_mimoType = data.SafeGet<IEnumParameter>(NameStrings.MimoType);
            m_viewSelect = data.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
            m_FRChanArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResChanArray");
            m_EIChanArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseChanArray");
            m_selectedTrace = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
            m_currViewChanArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_CurrViewChanArray");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            //keep sync (while we're not accessing controller for main queries)
            this.mapCurrChanToResultArray();
        }

        //This functions goal is to control that a user cannot input a invalid pair of Channels/Streams.  
        public override void Adjust()
        {
            base.Adjust();

            WLANRadioStandard newVal = (WLANRadioStandard)m_radioStd.Value;
            WLANRadioStandard currVal = (WLANRadioStandard)m_radioStd.PreviousValue;

            // True when exactly one of the two standards is AC_VHT_80_80 or AC_VHT_160. Going from
            // 80+80 to 160 gives true on both sides, so the result is false and nothing is reset.
            // Going from 160 to a standard outside the group gives true.
            bool bWasAnEighty = (isTwo80(newVal) && (!isTwo80(currVal))) || ((!isTwo80(newVal)) && isTwo80(currVal));

            if (Instigator is WlanMimoTypeDepInfo || (Instigator is WlanMimoRadioStdDepInfo && bWasAnEighty))
            {
                // Limits are set before defaults so the values written next meet the new MaxValue.
                // In the 80+80/160 group, for example, Streams4 raises the limit to 4 before entry
                // 3 is set to 4.
                this.changeViewChanMaxValues();
                this.setDefaultChanValues();
            }
            else if (Instigator is WlanMimoViewSelectDepInfo)
            {
                // Switching views reloads the current array from the newly selected view's result
                // array, so each view keeps its own selection.
                this.mapResultArrayToCurrChan();
            }
        }

        /// <summary>
        /// Copies the current array into the active view's result array with entries 1 and 2
        /// exchanged, so current [1,3,2,2] becomes [1,2,3,2]. A view other than FRMimo or EIMimo
        /// leaves both result arrays untouched.
        /// </summary>
        private void mapCurrChanToResultArray()
        {
            if ((ViewSelect)m_viewSelect.Value == ViewSelect.FRMimo)
            {
                m_FRChanArray[0].Value = m_currViewChanArray[0].Value;
                m_FRChanArray[1].Value = m_currViewChanArray[2].Value;
                m_FRChanArray[2].Value = m_currViewChanArray[1].Value;
                m_FRChanArray[3].Value = m_currViewChanArray[3].Value;

                return;
            }

            if ((ViewSelect)m_viewSelect.Value == ViewSelect.EIMimo)
            {
                m_EIChanArray[0].Value = m_currViewChanArray[0].Value;
                m_EIChanArray[1].Value = m_currViewChanArray[2].Value;
                m_EIChanArray[2].Value = m_currViewChanArray[1].Value;
                m_EIChanArray[3].Value = m_currViewChanArray[3].Value;
            }
        }

        /// <summary>
        /// True only for AC_VHT_80_80 and AC_VHT_160. It takes a plain enum value so Adjust can
        /// test both the new and the previous standard.
        /// </summary>
        private bool isTwo80(WLANRadioStandard radioStd)
        {
            if ((radioStd == (WLANRadioStandard)WLANRadioStandard.AC_VHT_80_80) || (radioStd == (WLANRadioStandard)WLANRadioStandard.AC_VHT_160))
            {
                return true;
            }

            return false;
        }

        private void changeViewChanMaxValues()
        {
            int numStreams = 2;
            // Outside the 80+80/160 group the limit comes from GetChannelStreamNumber. Inside it,
            // Streams1, Streams2 and Streams4 map to 1, 2 and 4, and any other type keeps the
            // starting value of 2.
            if (!Utilities.IsTwo80(m_radioStd))
            {
                numStreams = WlanEvmMimo.GetChannelStreamNumber(m_mimoType);
            }
            else 
            {
                if ((WlanMimoType)m_mimoType.Value == WlanMimoType.Streams2)
                {
                    numStreams = 2;
                }
                else if ((WlanMimoType)m_mimoType.Value == WlanMimoType.Streams1)
                {
                    numStreams = 1;
                }
                else if ((WlanMimoType)m_mimoType.Value == WlanMimoType.Streams4)
                { 
                    numStreams = 4;
                }
            }
            
            // The same limit goes on all four entries of the current array and of both result
            // arrays, so a value copied between them meets the same bound.
            for (int i = 0; i < 4; i++)
            {
                m_currViewChanArray[i].MaxValue = numStreams;
                m_FRChanArray[i].MaxValue = numStreams;
                m_EIChanArray[i].MaxValue = numStreams;
            }

        }

        /// <summary>
        /// Writes defaults chosen by standard group and MIMO type, then pushes them into both
        /// result arrays rather than only the active one, so a later view switch reads matching
        /// values.
        /// </summary>
        private void setDefaultChanValues()
        {
            if (!Utilities.IsTwo80(m_radioStd))
            {
                switch ((WlanMimoType)m_mimoType.Value)
                {
                    case WlanMimoType.Streams2:
                    case WlanMimoType.M_Streams2:
                    case WlanMimoType.M_Mc_Streams2:
                    // Because default shares this branch, any type not listed gets the two-channel
                    // pattern [1,1,2,2].
                    default:
                        m_currViewChanArray[0].Value = 1;
                        m_currViewChanArray[1].Value = 1;
                        m_currViewChanArray[2].Value = 2;
                        m_currViewChanArray[3].Value = 2;
                        break;
                    case WlanMimoType.Streams3:
                        m_currViewChanArray[0].Value = 1;
                        m_currViewChanArray[1].Value = 3;
                        m_currViewChanArray[2].Value = 2;
                        m_currViewChanArray[3].Value = 2;
                        break;
                    case WlanMimoType.Streams4:
                    case WlanMimoType.M_Streams4:
                    case WlanMimoType.M_Mc_Streams4:
                        m_currViewChanArray[0].Value = 1;
                        m_currViewChanArray[1].Value = 3;
                        m_currViewChanArray[2].Value = 2;
                        m_currViewChanArray[3].Value = 4;
                        break;
                }
            }
            else
            {
                // In the 80+80/160 group only Streams1 and Streams4 differ from [1,1,2,2].
                // Streams1 puts 1 in every entry, which matches its limit of 1.
                switch ((WlanMimoType)m_mimoType.Value)
                {
                    case WlanMimoType.Streams1:
                        m_currViewChanArray[0].Value = 1;
                        m_currViewChanArray[1].Value = 1;
                        m_currViewChanArray[2].Value = 1;
                        m_currViewChanArray[3].Value = 1;
                        break;
                    case WlanMimoType.Streams2:
                    case WlanMimoType.Streams3:
                    default:
                        m_currViewChanArray[0].Value = 1;
                        m_currViewChanArray[1].Value = 1;
                        m_currViewChanArray[2].Value = 2;
                        m_currViewChanArray[3].Value = 2;
                        break;
                    case WlanMimoType.Streams4:
                        m_currViewChanArray[0].Value = 1;
                        m_currViewChanArray[1].Value = 3;
                        m_currViewChanArray[2].Value = 2;
                        m_currViewChanArray[3].Value = 4;
                        break;
                }
            }

            // Uses the same 1/2 swap as mapCurrChanToResultArray, so [1,1,2,2] is stored as
            // [1,2,1,2] in both result arrays.
            m_FRChanArray[0].Value = m_currViewChanArray[0].Value;
            m_FRChanArray[1].Value = m_currViewChanArray[2].Value;
            m_FRChanArray[2].Value = m_currViewChanArray[1].Value;
            m_FRChanArray[3].Value = m_currViewChanArray[3].Value;

            m_EIChanArray[0].Value = m_currViewChanArray[0].Value;
            m_EIChanArray[1].Value = m_currViewChanArray[2].Value;
            m_EIChanArray[2].Value = m_currViewChanArray[1].Value;
            m_EIChanArray[3].Value = m_currViewChanArray[3].Value;
        }

        /// <summary>
        /// Inverse of mapCurrChanToResultArray. FRMimo reads the FR array, and every other view
        /// falls through to the EI array.
        /// </summary>
        private void mapResultArrayToCurrChan()
        {
            if ((ViewSelect)m_viewSelect.Value == ViewSelect.FRMimo)
            {
                m_currViewChanArray[0].Value = m_FRChanArray[0].Value;
                m_currViewChanArray[1].Value = m_FRChanArray[2].Value;
                m_currViewChanArray[2].Value = m_FRChanArray[1].Value;
                m_currViewChanArray[3].Value = m_FRChanArray[3].Value;

                return;
            }
            
            m_currViewChanArray[0].Value = m_EIChanArray[0].Value;
            m_currViewChanArray[1].Value = m_EIChanArray[2].Value;
            m_currViewChanArray[2].Value = m_EIChanArray[1].Value;
            m_currViewChanArray[3].Value = m_EIChanArray[3].Value;
        }
    }
}
