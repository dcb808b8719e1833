/*
 * Result serializer that reuses the ACPR base serializer and changes only its NameConversionTable.
 * In the constructor it first removes a fixed set of carrier, reference and offset keys, covering
 * both the BS and MS variants. It then adds back only the BS carrier and offset keys, each paired
 * with a short name. The number-of-carriers, reference-carrier, power-reference and PSD-reference
 * keys, and every MS key, stay removed.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Common;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Adds no members besides the constructor. The sync object, keys, dictionary, names and
    /// measurement all go straight to the base.
    /// </summary>
    public class DVBTHAcprMeasResultSerializer : AcprMeasResultSerializer
    {
        #region constructor and resource
        
        /// <summary>
        /// The base constructor runs before this body, so the Remove calls act on the table as the
        /// base left it.
        /// </summary>
        public DVBTHAcprMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic,
                                        string appName, string measName, AcprMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName, theMeas)
        {
            // for better naming convention
            NameConversionTable.Remove("AcpNumberOfCarriers");
            // Reference and power-reference keys are removed here and not added back, so this
            // serializer keeps no conversion entry for them.
            NameConversionTable.Remove("AcpReferenceCarrierArray");
            NameConversionTable.Remove("AcpReferenceCarrierModeArray");
            NameConversionTable.Remove("AcpReferenceCarrierFrequencyArray");
            NameConversionTable.Remove("AcpReferenceCarrierFrequencyStateArray");
            NameConversionTable.Remove("AcpPowerReferenceArray");
            NameConversionTable.Remove("AcpPowerReferenceModeArray");
            NameConversionTable.Remove("AcpPsdReferenceArray");

            // Carrier keys come in BS and MS pairs. Only the BS key of each pair returns below.
            NameConversionTable.Remove("AcpCarrierCouplingArrayBS");
            NameConversionTable.Remove("AcpCarrierCouplingArrayMS");
            NameConversionTable.Remove("AcpCarrierPowerPresentArrayBS");
            NameConversionTable.Remove("AcpCarrierPowerPresentArrayMS");
            NameConversionTable.Remove("AcpCarrierSpacingArray_BS");
            NameConversionTable.Remove("AcpCarrierSpacingArray_MS");
            NameConversionTable.Remove("AcpCarrierMeasurementNoiseBandwidthArray_BS");
            NameConversionTable.Remove("AcpCarrierMeasurementNoiseBandwidthArray_MS");
            NameConversionTable.Remove("AcpCarrierMethodArray_BS");
            NameConversionTable.Remove("AcpCarrierMethodArray_MS");
            NameConversionTable.Remove("AcpCarrierFilterAlphaArray_BS");
            NameConversionTable.Remove("AcpCarrierFilterAlphaArray_MS");

            // Offset keys, again in BS and MS pairs. The BS set includes the absolute and
            // carrier-relative limit arrays that the DTMB couplings write.
            NameConversionTable.Remove("AcpOffsetFrequencyArray_BS");
            NameConversionTable.Remove("AcpOffsetFrequencyArray_MS");
            NameConversionTable.Remove("AcpOffsetFrequencyStateArrayBS");
            NameConversionTable.Remove("AcpOffsetFrequencyStateArrayMS");
            NameConversionTable.Remove("AcpOffsetIntegrationBandwidthArray_BS");
            NameConversionTable.Remove("AcpOffsetIntegrationBandwidthArray_MS");
            NameConversionTable.Remove("AcpOffsetResolutionBandwidthArrayUI_BS");
            NameConversionTable.Remove("AcpOffsetResolutionBandwidthArrayUI_MS");
            NameConversionTable.Remove("AcpOffsetResolutionBandwidthModeArrayBS");
            NameConversionTable.Remove("AcpOffsetResolutionBandwidthModeArrayMS");
            NameConversionTable.Remove("AcpOffsetVideoBandwidthArray_BS");
            NameConversionTable.Remove("AcpOffsetVideoBandwidthArray_MS");
            NameConversionTable.Remove("AcpOffsetVideoBandwidthStateArrayBS");
            NameConversionTable.Remove("AcpOffsetVideoBandwidthStateArrayMS");
            NameConversionTable.Remove("AcpOffsetFilterTypeArrayBS");
            NameConversionTable.Remove("AcpOffsetFilterTypeArrayMS");
            NameConversionTable.Remove("AcpOffsetFilterBandwidthArrayBS");
            NameConversionTable.Remove("AcpOffsetFilterBandwidthArrayMS");
            NameConversionTable.Remove("AcpOffsetAbsoluteLimitArrayBS");
            NameConversionTable.Remove("AcpOffsetAbsoluteLimitArrayMS");
            NameConversionTable.Remove("AcpOffsetFailConditionArrayBS");
            NameConversionTable.Remove("AcpOffsetFailConditionArrayMS");
            NameConversionTable.Remove("AcpOffsetCarrierRelativeLimitArrayBS");
            NameConversionTable.Remove("AcpOffsetCarrierRelativeLimitArrayMS");
            NameConversionTable.Remove("AcpOffsetPsdRelativeLimitArrayBS");
            NameConversionTable.Remove("AcpOffsetPsdRelativeLimitArrayMS");

            // Every key added from here on was removed above, so Add never meets a key that is
            // already present, whatever the base put in. The second argument is the name paired
            // with the key.
            NameConversionTable.Add("AcpCarrierCouplingArrayBS", "Carrier Coupling");
            NameConversionTable.Add("AcpCarrierPowerPresentArrayBS", "Carrier Pwr Present");
            NameConversionTable.Add("AcpCarrierSpacingArray_BS", "Carrier Spacing");
            NameConversionTable.Add("AcpCarrierMeasurementNoiseBandwidthArray_BS", "Measurement Noise Bandwidth");
            NameConversionTable.Add("AcpCarrierMethodArray_BS", "Method");
            NameConversionTable.Add("AcpCarrierFilterAlphaArray_BS", "Filter Alpha");

            // Offset keys are re-added with their paired names. Their MS counterparts get no
            // entry.
            NameConversionTable.Add("AcpOffsetFrequencyArray_BS", "Offset Freq");
            NameConversionTable.Add("AcpOffsetFrequencyStateArrayBS", "Offset Freq State");
            NameConversionTable.Add("AcpOffsetIntegrationBandwidthArray_BS", "Offset Integ BW");
            NameConversionTable.Add("AcpOffsetResolutionBandwidthArrayUI_BS", "Offset Res BW");
            NameConversionTable.Add("AcpOffsetResolutionBandwidthModeArrayBS", "Offset Res BW Mode");
            NameConversionTable.Add("AcpOffsetVideoBandwidthArray_BS", "Offset Video BW");
            // The video bandwidth state array is paired with a name ending in "Mode", not "State".
            NameConversionTable.Add("AcpOffsetVideoBandwidthStateArrayBS", "Offset Video BW Mode");
            NameConversionTable.Add("AcpOffsetFilterTypeArrayBS", "Offset Filter Type");
            NameConversionTable.Add("AcpOffsetFilterBandwidthArrayBS", "Offset Filter BW");
            NameConversionTable.Add("AcpOffsetAbsoluteLimitArrayBS", "Offset Abs Limit");
            NameConversionTable.Add("AcpOffsetFailConditionArrayBS", "Offset Fail");
            NameConversionTable.Add("AcpOffsetCarrierRelativeLimitArrayBS", "Offset Rel Lim (Car)");
            NameConversionTable.Add("AcpOffsetPsdRelativeLimitArrayBS", "Offset Rel Lim (PSD)");
        }
        #endregion
    }
}
