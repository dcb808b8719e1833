/*
 * Keeps a four-entry segment selection for the currently shown MIMO view in step with two per-view
 * copies: one for the frequency response view and one for the equalizer impulse response view.
 * FirstChange pushes the current entries into the copy for the active view. Adjust acts on
 * whichever supporter started the change. A MIMO type change, or a radio standard change that
 * flips the two-segment state, reloads limits and defaults, while a view change pulls the saved
 * copy back into the current array. Entries 1 and 2 are swapped between the current array and each
 * copy in both directions, so a round trip keeps the original order.
 */
using System;
using BriroDor.Measurements.WlanEvm;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class CurrViewSegArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        /// <summary>
        /// Supporter types whose changes can start Adjust; each is tested against Instigator there.
        /// </summary>
        private static Type[] sups = new[] { typeof (WlanMimoTypeDepInfo), typeof (WlanMimoRadioStdDepInfo), typeof (WlanMimoViewSelectDepInfo) };

        private IEnumParameter m_radioStd;
        private IEnumParameter m_mimoType;
        private IEnumParameter m_viewSelect;

        private IIntParameter m_selectedTrace;
        private IIntParameterArray m_FRSegArray;
        private IIntParameterArray m_EISegArray;
        private IIntParameterArray m_currViewSegArray;

        /// <summary>
        /// The base is given the current view segment array as the object this class adjusts, plus
        /// the supporter list; the same array is also fetched into m_currViewSegArray for direct
        /// indexing.
        /// </summary>
        public CurrViewSegArrayDepInfo(IDataDictionary data) : base((IParameterArray) data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_CurrViewSegArray"), sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_mimoType = data.SafeGet<IEnumParameter>(NameStrings.MimoType);
            m_viewSelect = data.SafeGet<IEnumParameter>(Measurements.WlanEvm.NameStrings.ViewSelect);
            m_FRSegArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResSegArray");
            m_EISegArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseSegArray");
            m_selectedTrace = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
            m_currViewSegArray = data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_CurrViewSegArray");
        }

        // Overridden to get the map started
        public override void FirstChange()
        {
            base.FirstChange();
            // Runs after the base step so the active view's stored copy starts out matching what
            // the current array holds.
            mapCurrSegToResultArray();
        }

        // Overridden to reset the view segment array to default values when Mimo Type changes
        // If mimo view has been changed, reset the view segment array to what is stored in the mimo dependent arrays
        public override void Adjust()
        {
            base.Adjust();

            WLANRadioStandard currentRadioStd = (WLANRadioStandard)m_radioStd.Value;
            WLANRadioStandard previousRadioStd = (WLANRadioStandard)m_radioStd.PreviousValue;
            // True only when the two-segment state differs between the previous and new standard,
            // for example moving from IEEE80211ac160 to any other standard or back; a change
            // between two other standards gives false and leaves the segments alone.
            bool hasSegValuesChanged = (isTwo80(currentRadioStd) && !isTwo80(previousRadioStd)) ||
                                        (!isTwo80(currentRadioStd) && isTwo80(previousRadioStd));

            // A MIMO type change always resets the segments; a radio standard change resets them
            // only when hasSegValuesChanged is true.
            if ((Instigator is WlanMimoTypeDepInfo) || (Instigator is WlanMimoRadioStdDepInfo && hasSegValuesChanged))
            {
                // Limits are updated first, then the defaults are written; defaults include the
                // value 2 only in two-segment mode, which is also the only case where the maximum
                // becomes 2.
                changeViewSegMaxValues();
                setDefaultSegValues();
            }

            else if (Instigator is WlanMimoViewSelectDepInfo)
            {
                // A view change restores the selection saved for the newly selected view instead
                // of keeping the previous view's entries.
                mapResultArrayToCurrSeg();
            }
        }
     
        // Maps the current view segment array to either the Freq and EqImpulse segments corresponding to current view
        private void mapCurrSegToResultArray()
        {
            // Only the FRMimo and EIMimo views write a copy; any other view leaves both copies
            // untouched.
            if ((ViewSelect)m_viewSelect.Value == ViewSelect.FRMimo)
            {
                m_FRSegArray[0].Value = m_currViewSegArray[0].Value;
                // Entries 1 and 2 are swapped between the current array and the stored copy, while
                // entries 0 and 3 keep their places.
                m_FRSegArray[1].Value = m_currViewSegArray[2].Value;
                m_FRSegArray[2].Value = m_currViewSegArray[1].Value;
                m_FRSegArray[3].Value = m_currViewSegArray[3].Value;
            }
            else if ((ViewSelect)m_viewSelect.Value == ViewSelect.EIMimo)
            {
                m_EISegArray[0].Value = m_currViewSegArray[0].Value;
                m_EISegArray[1].Value = m_currViewSegArray[2].Value;
                m_EISegArray[2].Value = m_currViewSegArray[1].Value;
                m_EISegArray[3].Value = m_currViewSegArray[3].Value;
            }
        }

        // Checks if radio standard uses two 80 MHz segments
        private bool isTwo80(WLANRadioStandard radioStd)
        {
            // Only IEEE80211ac160 counts as two-segment here; every other standard returns false.
            if (radioStd == WLANRadioStandard.IEEE80211ac160)
                return true;

            return false;
        }

        // Updates the view segment max values
        private void changeViewSegMaxValues()
        {
            // The maximum segment number is 1 normally and 2 when the standard uses two segments;
            // the same limit goes to all three arrays at indices 0 to 3, so each must hold at
            // least four entries.
            int maxValue = 1;
            if (Utilities.IsTwo80(m_radioStd))
                maxValue = 2;

            for (int i = 0; i < 4; i++)
            {
                m_currViewSegArray[i].MaxValue = maxValue;
                m_FRSegArray[i].MaxValue = maxValue;
                m_EISegArray[i].MaxValue = maxValue;
            }
        }

        // Resets the segment view arrays to defaults
        private void setDefaultSegValues()
        {
            // Outside two-segment mode every entry is 1, the only segment available.
            if (!Utilities.IsTwo80(m_radioStd))
            {
                for (int i = 0; i < 4; i++)
                    m_currViewSegArray[i].Value = 1;
            }

            else
            {
                // In two-segment mode the defaults depend on MIMO type; any type not listed falls
                // to the default case, the same as the two CDD spatial types.
                switch ((WlanMimoType) m_mimoType.Value)
                {
                    case WlanMimoType.STBC2X2:
                        m_currViewSegArray[0].Value = 1;
                        m_currViewSegArray[1].Value = 1;
                        m_currViewSegArray[2].Value = 2;
                        m_currViewSegArray[3].Value = 1;
                        break;
                    case WlanMimoType.STBC2X1:
                        m_currViewSegArray[0].Value = 1;
                        m_currViewSegArray[1].Value = 1;
                        m_currViewSegArray[2].Value = 1;
                        m_currViewSegArray[3].Value = 1;
                        break;
                    case WlanMimoType.CDD2X2Spatial:
                    case WlanMimoType.CDD3X3Spatial:
                    default:
                        m_currViewSegArray[0].Value = 1;
                        m_currViewSegArray[1].Value = 2;
                        m_currViewSegArray[2].Value = 1;
                        m_currViewSegArray[3].Value = 2;
                        break;
                }
            }

            // Both per-view copies are reseeded from the new defaults with entries 1 and 2
            // swapped; for example CDD defaults [1,2,1,2] become [1,1,2,2] in each copy.
            m_FRSegArray[0].Value = m_currViewSegArray[0].Value;
            m_FRSegArray[1].Value = m_currViewSegArray[2].Value;
            m_FRSegArray[2].Value = m_currViewSegArray[1].Value;
            m_FRSegArray[3].Value = m_currViewSegArray[3].Value;

            m_EISegArray[0].Value = m_currViewSegArray[0].Value;
            m_EISegArray[1].Value = m_currViewSegArray[2].Value;
            m_EISegArray[2].Value = m_currViewSegArray[1].Value;
            m_EISegArray[3].Value = m_currViewSegArray[3].Value;
        }

        // Maps the array corresponding to current view to the array that contain information about the selected segments
        // If FRMimo selected map Freq resp array; else map EQ Impulse Resp array
        // This is done when the view changes
        private void mapResultArrayToCurrSeg()
        {
            // Any view other than FRMimo reads from the impulse response copy, whereas
            // mapCurrSegToResultArray writes nothing for other views.
            if ((ViewSelect)m_viewSelect.Value == ViewSelect.FRMimo)
            {
                m_currViewSegArray[0].Value = m_FRSegArray[0].Value;
                // Swaps entries 1 and 2 back, which reverses the mapping used when storing.
                m_currViewSegArray[1].Value = m_FRSegArray[2].Value;
                m_currViewSegArray[2].Value = m_FRSegArray[1].Value;
                m_currViewSegArray[3].Value = m_FRSegArray[3].Value;
            }
            else
            {
                m_currViewSegArray[0].Value = m_EISegArray[0].Value;
                m_currViewSegArray[1].Value = m_EISegArray[2].Value;
                m_currViewSegArray[2].Value = m_EISegArray[1].Value;
                m_currViewSegArray[3].Value = m_EISegArray[3].Value;
            }
        }
    }
}
