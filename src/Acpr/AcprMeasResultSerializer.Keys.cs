/*
 * Extends the ACP result serializer with two things. The first is a table of extra name and value
 * settings, written as header lines before the parameter list. The second is a set of string
 * constants, each equal to the data dictionary key it names. Most keys come in BS and MS pairs
 * that differ only in their suffix. Some suffixes have an underscore and some do not, so a key
 * must be copied exactly as written.
 */
using System.Collections.Generic;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public partial class AcprMeasResultSerializer
    {
        // Settings written ahead of the parameter list, by display name, besides the keyed ones.
        public Dictionary<string, IParameter> AdditionalItemTable { get; } = new Dictionary<string, IParameter>();

        /// <summary>
        /// Writes one line for each table entry in the form name, comma, formatted value; for
        /// example, an entry "Mode" whose value is formatted as "ACP" gives "Mode,ACP". An empty
        /// table writes nothing.
        /// </summary>
        protected override void WritePreParamHeaders(System.IO.TextWriter tw)
        {
            // Lines appear in the dictionary's own enumeration order, and every stored parameter
            // must be non-null for FormattedValue to be read.
            foreach (KeyValuePair<string, IParameter> item in AdditionalItemTable)
                tw.WriteLine(item.Key + "," + item.Value.FormattedValue);
        }

        // Register keys of the ACP settings, each the data dictionary key it names.
        public const string cAcpCarrierCouplingArrayBS                   = "AcpCarrierCouplingArrayBS";
        /// <summary>
        /// MS counterpart of the key above; these names have no underscore before the suffix,
        /// unlike the alpha and bandwidth pairs below.
        /// </summary>
        public const string cAcpCarrierCouplingArrayMS                   = "AcpCarrierCouplingArrayMS";
        public const string cAcpCarrierFilterAlphaArray_BS               = "AcpCarrierFilterAlphaArray_BS";
        public const string cAcpCarrierFilterAlphaArray_MS               = "AcpCarrierFilterAlphaArray_MS";
        public const string cAcpCarrierMeasurementNoiseBandwidthArray_BS = "AcpCarrierMeasurementNoiseBandwidthArray_BS";
        public const string cAcpCarrierMeasurementNoiseBandwidthArray_MS = "AcpCarrierMeasurementNoiseBandwidthArray_MS";
        public const string cAcpCarrierMethodArray_BS                    = "AcpCarrierMethodArray_BS";
        public const string cAcpCarrierMethodArray_MS                    = "AcpCarrierMethodArray_MS";
        public const string cAcpCarrierPowerPresentArrayBS               = "AcpCarrierPowerPresentArrayBS";
        public const string cAcpCarrierPowerPresentArrayMS               = "AcpCarrierPowerPresentArrayMS";
        public const string cAcpCarrierSpacingArray_BS                   = "AcpCarrierSpacingArray_BS";
        public const string cAcpCarrierSpacingArray_MS                   = "AcpCarrierSpacingArray_MS";
        /// <summary>
        /// A single key with no BS or MS split.
        /// </summary>
        public const string cAcpNumberOfCarriers                         = "AcpNumberOfCarriers";
        public const string cAcpOffsetAbsoluteLimitArrayBS               = "AcpOffsetAbsoluteLimitArrayBS";
        public const string cAcpOffsetAbsoluteLimitArrayMS               = "AcpOffsetAbsoluteLimitArrayMS";
        public const string cAcpOffsetCarrierRelativeLimitArrayBS        = "AcpOffsetCarrierRelativeLimitArrayBS";
        public const string cAcpOffsetCarrierRelativeLimitArrayMS        = "AcpOffsetCarrierRelativeLimitArrayMS";
        public const string cAcpOffsetFailConditionArrayBS               = "AcpOffsetFailConditionArrayBS";
        public const string cAcpOffsetFailConditionArrayMS               = "AcpOffsetFailConditionArrayMS";
        public const string cAcpOffsetFilterBandwidthArrayBS             = "AcpOffsetFilterBandwidthArrayBS";
        public const string cAcpOffsetFilterBandwidthArrayMS             = "AcpOffsetFilterBandwidthArrayMS";
        public const string cAcpOffsetFilterTypeArrayBS                  = "AcpOffsetFilterTypeArrayBS";
        public const string cAcpOffsetFilterTypeArrayMS                  = "AcpOffsetFilterTypeArrayMS";
        /// <summary>
        /// This pair uses the underscore suffix form, while the frequency state pair just below
        /// does not.
        /// </summary>
        public const string cAcpOffsetFrequencyArray_BS                  = "AcpOffsetFrequencyArray_BS";
        public const string cAcpOffsetFrequencyArray_MS                  = "AcpOffsetFrequencyArray_MS";
        public const string cAcpOffsetFrequencyStateArrayBS              = "AcpOffsetFrequencyStateArrayBS";
        public const string cAcpOffsetFrequencyStateArrayMS              = "AcpOffsetFrequencyStateArrayMS";
        public const string cAcpOffsetIntegrationBandwidthArray_BS       = "AcpOffsetIntegrationBandwidthArray_BS";
        public const string cAcpOffsetIntegrationBandwidthArray_MS       = "AcpOffsetIntegrationBandwidthArray_MS";
        public const string cAcpOffsetPsdRelativeLimitArrayBS            = "AcpOffsetPsdRelativeLimitArrayBS";
        public const string cAcpOffsetPsdRelativeLimitArrayMS            = "AcpOffsetPsdRelativeLimitArrayMS";
        /// <summary>
        /// "UI" is part of the key string itself, so the exact spelling is needed.
        /// </summary>
        public const string cAcpOffsetResolutionBandwidthArrayUI_BS      = "AcpOffsetResolutionBandwidthArrayUI_BS";
        public const string cAcpOffsetResolutionBandwidthArrayUI_MS      = "AcpOffsetResolutionBandwidthArrayUI_MS";
        public const string cAcpOffsetResolutionBandwidthModeArrayBS     = "AcpOffsetResolutionBandwidthModeArrayBS";
        public const string cAcpOffsetResolutionBandwidthModeArrayMS     = "AcpOffsetResolutionBandwidthModeArrayMS";
        public const string cAcpOffsetVideoBandwidthArray_BS             = "AcpOffsetVideoBandwidthArray_BS";
        public const string cAcpOffsetVideoBandwidthArray_MS             = "AcpOffsetVideoBandwidthArray_MS";
        public const string cAcpOffsetVideoBandwidthStateArrayBS         = "AcpOffsetVideoBandwidthStateArrayBS";
        public const string cAcpOffsetVideoBandwidthStateArrayMS         = "AcpOffsetVideoBandwidthStateArrayMS";
        /// <summary>
        /// The reference keys have no BS or MS form. This key and the mode key below are also read
        /// as string literals during result processing, so a rename must be made in both places.
        /// </summary>
        public const string cAcpPowerReferenceArray                      = "AcpPowerReferenceArray";
        public const string cAcpPowerReferenceModeArray                  = "AcpPowerReferenceModeArray";
        public const string cAcpPsdReferenceArray                        = "AcpPsdReferenceArray";
        public const string cAcpReferenceCarrierArray                    = "AcpReferenceCarrierArray";
        public const string cAcpReferenceCarrierFrequencyArray           = "AcpReferenceCarrierFrequencyArray";
        public const string cAcpReferenceCarrierFrequencyStateArray      = "AcpReferenceCarrierFrequencyStateArray";
        public const string cAcpReferenceCarrierModeArray                = "AcpReferenceCarrierModeArray";
        /// <summary>
        /// These last keys are general settings outside the Acp prefix, such as the detector,
        /// trigger source and the y-axis scale.
        /// </summary>
        public const string cDetector                                    = "Detector";
        public const string cMechanicalAttenStepEnum                     = "MechanicalAttenStepEnum";
        public const string cTriggerSource                               = "TriggerSource";
        public const string cYRefPosition                                = "YRefPosition";
        public const string cYRefValue                                   = "YRefValue";
        public const string cYScalePerDiv                                = "YScalePerDiv";
    }
}
