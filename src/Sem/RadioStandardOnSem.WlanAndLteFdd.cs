using System;
using System.Collections;
using System.Collections.Generic;

namespace BriroDor.Measurements.Sem
{
    public static partial class RadioStandardOnSem
    {
        #region Radio Standard Settings

        // The WLAN and FDD LTE mask tables are not part of this code. Until they are, each of those
        // presets starts from the None preset's settings: a copy per preset, so a change made to one
        // table leaves the others alone.
        static void InitializeStandardWlan()
        {
            // m_wlan80211aParams is the "already built" flag of the readers, so it is set last.
            if (m_wlan80211aParams != null)
                return;

            InitializeStandardNone();
            m_wlan80211p10MParams = CopyOfNoneParams();
            m_wlanETSI10MParams = CopyOfNoneParams();
            m_wlan80211p5MParams = CopyOfNoneParams();
            m_wlan80211p20MParams = CopyOfNoneParams();
            m_wlanOfdm10MParams = CopyOfNoneParams();
            m_wlanOfdm5MParams = CopyOfNoneParams();
            m_wlan80211bParams = CopyOfNoneParams();
            m_wlan80211n20MParams = CopyOfNoneParams();
            m_wlan80211n40MParams = CopyOfNoneParams();
            m_wlan80211ac20MParams = CopyOfNoneParams();
            m_wlan80211ac40MParams = CopyOfNoneParams();
            m_wlan80211ac80MParams = CopyOfNoneParams();
            m_wlan80211ac160MParams = CopyOfNoneParams();
            m_wlan80211ac80MPlus80MParams = CopyOfNoneParams();
            m_wlan80211ax20MParams = CopyOfNoneParams();
            m_wlan80211ax40MParams = CopyOfNoneParams();
            m_wlan80211ax80MParams = CopyOfNoneParams();
            m_wlan80211ax160MParams = CopyOfNoneParams();
            m_wlan80211ax80MPlus80MParams = CopyOfNoneParams();
            m_wlan80211ah1MParams = CopyOfNoneParams();
            m_wlan80211ah2MParams = CopyOfNoneParams();
            m_wlan80211ah4MParams = CopyOfNoneParams();
            m_wlan80211ah8MParams = CopyOfNoneParams();
            m_wlan80211ah16MParams = CopyOfNoneParams();
            m_wlan80211af6MParams = CopyOfNoneParams();
            m_wlan80211af7MParams = CopyOfNoneParams();
            m_wlan80211af8MParams = CopyOfNoneParams();
            m_wlan80211aParams = CopyOfNoneParams();
        }

        static void InitializeStandardLteFdd()
        {
            // The dictionary as a whole is the "already built" flag, and every LteStandards value
            // gets its entry, as GetStandardPresetTableFddLte requires.
            InitializeStandardNone();
            var presets = new Dictionary<BriroDor.Types.LteStandards, RadioStdDependentParams>();
            foreach (BriroDor.Types.LteStandards standard in Enum.GetValues(typeof(BriroDor.Types.LteStandards)))
                presets[standard] = CopyOfNoneParams();
            _radioStdForFddLte = presets;
        }

        static RadioStdDependentParams CopyOfNoneParams()
        {
            var copy = new RadioStdDependentParams();
            foreach (DictionaryEntry entry in m_noneParams.Table)
                copy.Table[entry.Key] = entry.Value is Array array ? array.Clone() : entry.Value;
            return copy;
        }

        #endregion
    }
}
