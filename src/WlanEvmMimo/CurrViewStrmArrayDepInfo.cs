/*
 * Keeps a four-entry stream selection for the MIMO view in step with separate result arrays for
 * the FRMimo and EIMimo views. Every copy in either direction swaps entries 1 and 2, while entries
 * 0 and 3 keep their places. On a MIMO type change, or a radio standard change that crosses into
 * or out of the 80+80/160 group, Adjust first sets the upper limit on all twelve entries, then
 * writes default streams into the current array and both result arrays. On a view change it
 * reloads the current array from the selected view's result array, and FirstChange pushes values
 * the other way.
 */
using System;
using Common.DR;
using BriroDor.Measurements.WlanEvm;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class CurrViewStrmArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// These dependency types are given to the base, and Adjust compares Instigator with each
        /// of them to choose between resetting and reloading.
        /// </summary>
        private static Type[] sups = { typeof(WlanMimoTypeDepInfo), typeof(WlanMimoRadioStdDepInfo), typeof(WlanMimoViewSelectDepInfo) };
        private IEnumParameter m_radioStd = null;
        private IEnumParameter m_mimoType = null;        
        private IEnumParameter m_viewSelect = null;
        private IIntParameter m_selectedTrace = null;
        private IIntParameterArray m_FRStrmArray = null;
        private IIntParameterArray m_EIStrmArray = null;
        /// <summary>
        /// This is the same parameter handed to the base, kept so the mapping methods can index its
        /// four entries.
        /// </summary>
        private IIntParameterArray m_currViewStrmArray = null;

        public CurrViewStrmArrayDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_CurrViewStrmArray"), sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_mimoType = data.SafeGet<IEnumParameter>(NameStrings.MimoType);
            m_viewSelect = data.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
            m_FRStrmArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResStrmArray");
            m_EIStrmArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseStrmArray");
            m_selectedTrace = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
            m_currViewStrmArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_CurrViewStrmArray");
         }

        public override void FirstChange()
        {
            base.FirstChange();
            
            //keep sync (while we're not accessing controller for main queries)
            this.mapCurrStrmToResultArray();
        }

        //This functions goal is to control that a user cannot input a invalid pair of Channels/Streams.  
        public override void Adjust()
        {
            base.Adjust();

            WLANRadioStandard newVal = (WLANRadioStandard)m_radioStd.Value;
            WLANRadioStandard currVal = (WLANRadioStandard)m_radioStd.PreviousValue;

            // Exclusive-or on group membership: moving between AC_VHT_80_80 and AC_VHT_160 gives
            // false, while entering or leaving that pair gives true.
            bool bWasAnEighty = (isTwo80(newVal) && (!isTwo80(currVal))) || ((!isTwo80(newVal)) && isTwo80(currVal));

            if (Instigator is WlanMimoTypeDepInfo || (Instigator is WlanMimoRadioStdDepInfo && bWasAnEighty))
            {
                // The limit is set before the defaults, so, for example, the 80+80/160 Streams4
                // case allows 4 before entry 3 receives 4.
                this.changeViewStrmMaxValues();
                this.setDefaultStrmValues();
                return;
            }

            if (Instigator is WlanMimoViewSelectDepInfo)
            {
                // Each view's stream choice survives a switch because it is read back from that
                // view's own result array.
                this.mapResultArrayToCurrStrm();
            }
        }

        /// <summary>
        /// Writes the current entries into the active view's result array with positions 1 and 2
        /// exchanged, so current [1,2,1,2] becomes [1,1,2,2]. Views other than FRMimo and EIMimo
        /// change nothing.
        /// </summary>
        private void mapCurrStrmToResultArray()
        {
            if ((ViewSelect)m_viewSelect.Value == ViewSelect.FRMimo)
            {
                m_FRStrmArray[0].Value = m_currViewStrmArray[0].Value;
                m_FRStrmArray[1].Value = m_currViewStrmArray[2].Value;
                m_FRStrmArray[2].Value = m_currViewStrmArray[1].Value;

                m_FRStrmArray[3].Value = m_currViewStrmArray[3].Value;
                
                return;
            }

            if ((ViewSelect)m_viewSelect.Value == ViewSelect.EIMimo)
            {
                m_EIStrmArray[0].Value = m_currViewStrmArray[0].Value;
                m_EIStrmArray[1].Value = m_currViewStrmArray[2].Value;
                m_EIStrmArray[2].Value = m_currViewStrmArray[1].Value;
                m_EIStrmArray[3].Value = m_currViewStrmArray[3].Value;
            }
        }

        /// <summary>
        /// Matches only AC_VHT_80_80 and AC_VHT_160. Adjust applies it to both the new and the
        /// previous enum value.
        /// </summary>
        private bool isTwo80(WLANRadioStandard radioStd)
        {
            if ((radioStd == (WLANRadioStandard)WLANRadioStandard.AC_VHT_80_80)||(radioStd == (WLANRadioStandard)WLANRadioStandard.AC_VHT_160))
            {
                return true;
            }

            return false;
        }

        private void changeViewStrmMaxValues()
        {
            int numStreams = 2;
            // Outside the 80+80/160 group GetChannelStreamNumber supplies the limit. Inside it,
            // Streams1, Streams2 and Streams4 give 1, 2 and 4, and other types stay at 2, so 80+80
            // with Streams3 is capped at 2.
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
            
            // One limit is applied across the current array and both result arrays, so values
            // copied between them face the same bound.
            for (int i = 0; i < 4; i++)
            {
                m_currViewStrmArray[i].MaxValue = numStreams;
                m_FRStrmArray[i].MaxValue = numStreams;
                m_EIStrmArray[i].MaxValue = numStreams;
            }

        }

        /// <summary>
        /// Chooses defaults by standard group and MIMO type, then stores them in both result arrays
        /// so either view starts from the same selection.
        /// </summary>
        private void setDefaultStrmValues()
        {
            if (!Utilities.IsTwo80(m_radioStd))
            {      
                switch ((WlanMimoType)m_mimoType.Value)
                {
                    case WlanMimoType.Streams2:
                    case WlanMimoType.M_Streams2:
                    case WlanMimoType.M_Mc_Streams2:
                    // Since default falls into this branch, unlisted types receive the two-stream
                    // pattern [1,2,1,2].
                    default:
                        m_currViewStrmArray[0].Value = 1;
                        m_currViewStrmArray[1].Value = 2;
                        m_currViewStrmArray[2].Value = 1;
                        m_currViewStrmArray[3].Value = 2;
                        break;
                    // Streams3 gets [1,3,2,1], which the swap below stores as [1,2,3,1].
                    case WlanMimoType.Streams3:
                        m_currViewStrmArray[0].Value = 1;
                        m_currViewStrmArray[1].Value = 3;
                        m_currViewStrmArray[2].Value = 2;
                        m_currViewStrmArray[3].Value = 1;
                        break;
                    case WlanMimoType.Streams4:
                    case WlanMimoType.M_Streams4:
                    case WlanMimoType.M_Mc_Streams4:
                        m_currViewStrmArray[0].Value = 1;
                        m_currViewStrmArray[1].Value = 3;
                        m_currViewStrmArray[2].Value = 2;
                        m_currViewStrmArray[3].Value = 4;
                        break;
                }
            }
            else
            {
                // In the 80+80/160 group, Streams1 fills every entry with 1 to match its limit of
                // 1. Streams2, Streams3 and unlisted types share [1,1,2,2].
                switch ((WlanMimoType)m_mimoType.Value)
                {
                    case WlanMimoType.Streams1:
                        m_currViewStrmArray[0].Value = 1;
                        m_currViewStrmArray[1].Value = 1;
                        m_currViewStrmArray[2].Value = 1;
                        m_currViewStrmArray[3].Value = 1;
                        break;
                    case WlanMimoType.Streams2:
                    case WlanMimoType.Streams3:
                    default:
                        m_currViewStrmArray[0].Value = 1;
                        m_currViewStrmArray[1].Value = 1;
                        m_currViewStrmArray[2].Value = 2;
                        m_currViewStrmArray[3].Value = 2;
                        break;
                    case WlanMimoType.Streams4:
                        m_currViewStrmArray[0].Value = 1;
                        m_currViewStrmArray[1].Value = 3;
                        m_currViewStrmArray[2].Value = 2;
                        m_currViewStrmArray[3].Value = 4;
                        break;
                }
            }

            // Applies the same 1/2 swap as mapCurrStrmToResultArray, so [1,3,2,4] is stored as
            // [1,2,3,4].
            m_FRStrmArray[0].Value = m_currViewStrmArray[0].Value;
            m_FRStrmArray[1].Value = m_currViewStrmArray[2].Value;
            m_FRStrmArray[2].Value = m_currViewStrmArray[1].Value;
            m_FRStrmArray[3].Value = m_currViewStrmArray[3].Value;

            m_EIStrmArray[0].Value = m_currViewStrmArray[0].Value;
            m_EIStrmArray[1].Value = m_currViewStrmArray[2].Value;
            m_EIStrmArray[2].Value = m_currViewStrmArray[1].Value;
            m_EIStrmArray[3].Value = m_currViewStrmArray[3].Value;
        }

        /// <summary>
        /// Inverse of mapCurrStrmToResultArray. The EI array is read only when EIMimo is selected,
        /// and any other non-FR view leaves the current array as it is.
        /// </summary>
        private void mapResultArrayToCurrStrm()
        {
            if ((ViewSelect)m_viewSelect.Value == ViewSelect.FRMimo)
            {
                m_currViewStrmArray[0].Value = m_FRStrmArray[0].Value;
                m_currViewStrmArray[1].Value = m_FRStrmArray[2].Value;
                m_currViewStrmArray[2].Value = m_FRStrmArray[1].Value;
                m_currViewStrmArray[3].Value = m_FRStrmArray[3].Value;

                return;
            }

            if ((ViewSelect)m_viewSelect.Value == ViewSelect.EIMimo)
            {
                m_currViewStrmArray[0].Value = m_EIStrmArray[0].Value;
                m_currViewStrmArray[1].Value = m_EIStrmArray[2].Value;
                m_currViewStrmArray[2].Value = m_EIStrmArray[1].Value;
                m_currViewStrmArray[3].Value = m_EIStrmArray[3].Value;
            }
        }
    }
}
