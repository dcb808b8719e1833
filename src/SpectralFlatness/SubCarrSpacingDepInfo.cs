/*
 * Copies the subcarrier spacing of the selected WLAN radio standard into the shared
 * SubcarrierSpacing parameter. The superiors are the radio standard setup info and the
 * per-standard spacing infos for 11ag, DSSS-OFDM, n, ac, ax, HE ax, ah, p and af. Adjust converts
 * the standard to its SCPI name, builds "SubCarrierSpacing" plus that name, and copies that
 * parameter's value. Under OFDMAuto nothing is copied, so the previous spacing remains.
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
    /// SubCarrSpacing dependency information class.
    /// </summary>
    public class SubCarrSpacingDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_RadioStd;

        /// <summary>
        /// Each listed type is passed to the base constructor as a superior. A per-standard spacing
        /// info left out of this list is not among the infos this one depends on.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                 typeof(SubCarrSpacing11agDepInfo),
                                                 typeof(SubCarrSpacingDsssOfdmDepInfo),
                                                 typeof(SubCarrSpacing11n20MDepInfo),                                                 
                                                 typeof(SubCarrSpacing11n40MDepInfo),
                                                 typeof(SubCarrSpacing11ac20MDepInfo),
                                                 typeof(SubCarrSpacing11ac40MDepInfo),
                                                 typeof(SubCarrSpacing11ac80MDepInfo),
                                                 typeof(SubCarrSpacing11ac160MDepInfo),
                                                 typeof(SubCarrSpacing11ax20MDepInfo),
                                                 typeof(SubCarrSpacing11ax40MDepInfo),
                                                 typeof(SubCarrSpacing11ax80MDepInfo),
                                                 typeof(SubCarrSpacing11ax160MDepInfo),
                                                 typeof(HESubCarrSpacing11ax20MDepInfo),
                                                 typeof(HESubCarrSpacing11ax40MDepInfo),
                                                 typeof(HESubCarrSpacing11ax80MDepInfo),
                                                 typeof(HESubCarrSpacing11ax160MDepInfo),
                                                 typeof(SubCarrSpacing11ah1MDepInfo),
                                                 typeof(SubCarrSpacing11ah2MDepInfo),
                                                 typeof(SubCarrSpacing11ah4MDepInfo),
                                                 typeof(SubCarrSpacing11ah8MDepInfo),
                                                 typeof(SubCarrSpacing11ah16MDepInfo),
                                                 typeof(SubCarrSpacing11p10MDepInfo),
                                                 typeof(SubCarrSpacing11p5MDepInfo),
                                                 typeof(SubCarrSpacing11af6MDepInfo),
                                                 typeof(SubCarrSpacing11af7MDepInfo),
                                                 typeof(SubCarrSpacing11af8MDepInfo),
        };

        public SubCarrSpacingDepInfo(IDataDictionary data) :
            base(data.SafeGet<IFrequencyParameter>(NameStrings.SubcarrierSpacing), data, m_superiors)
        {
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void Adjust()
        {
            // Only OFDMAuto is skipped. Every other standard must have a parameter named by the
            // composed key below.
            if ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.OFDMAuto)
                return;
            var measurementName = BriroDor.Utils.EnumUtils.GetScpiName((WLANRadioStandard)m_RadioStd.Value, null);
            // The lookup key is the literal "SubCarrierSpacing" joined to the SCPI name of the
            // current standard, with no separator.
            _externalObj.Value = _data.SafeGet<IFrequencyParameter>("SubCarrierSpacing" + measurementName).Value;
        }
    }
}
