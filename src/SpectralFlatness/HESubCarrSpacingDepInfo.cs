/*
 * Copies the HE subcarrier spacing of the selected 802.11ax radio standard into the shared HE
 * subcarrier spacing parameter. The radio standard parameter is fetched once in the constructor.
 * Adjust converts the standard to its SCPI name and uses it to build the name of the matching
 * per-standard parameter. For any other standard, Adjust does nothing.
 */
using System;
using BriroDor.Common;
using BriroDor.Vsa;
using BriroDor.Vsa.Measurement;
using BriroDor.Utils;
using BriroDor.UI;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// HESubCarrSpacing dependency information class.
    /// </summary>
    public class HESubCarrSpacingDepInfo : DataObjDepInfo
    {
        private EnumParameter m_RadioStd;

        /// <summary>
        /// The radio standard setup info and the four per-bandwidth ax HE spacing infos are passed
        /// to the base class as the infos this one depends on.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                 typeof(HESubCarrSpacing11ax20MDepInfo),
                                                 typeof(HESubCarrSpacing11ax40MDepInfo),
                                                 typeof(HESubCarrSpacing11ax80MDepInfo),
                                                 typeof(HESubCarrSpacing11ax160MDepInfo), };

        public HESubCarrSpacingDepInfo(IDataDictionary data) :
            base(data.SafeGet<FrequencyParameter>(NameStrings.HESubCarrierSpacing), data, m_superiors)
        {
            m_RadioStd = _data.SafeGet<EnumParameter>("WLANRadioStd");
        }

        public override void Adjust()
        {
            // A standard outside these five returns early, so the spacing keeps whatever value it
            // last held.
            if ((WLANRadioStandard)m_RadioStd.Value != WLANRadioStandard.Ax20M
                && (WLANRadioStandard)m_RadioStd.Value != WLANRadioStandard.Ax40M
                && (WLANRadioStandard)m_RadioStd.Value != WLANRadioStandard.Ax80M
                && (WLANRadioStandard)m_RadioStd.Value != WLANRadioStandard.Ax160M
                && (WLANRadioStandard)m_RadioStd.Value != WLANRadioStandard.Ax80M_80M)
                return;
            var measurementName = BriroDor.Utils.EnumUtils.GetScpiName((WLANRadioStandard)m_RadioStd.Value, null);
            // The key is "HESubCarrierSpacing" followed by the SCPI name, so each accepted
            // standard needs a parameter registered under exactly that composed name.
            _externalObj.Value = _data.SafeGet<FrequencyParameter>("HESubCarrierSpacing" + measurementName).Value;
        }
    }
}
