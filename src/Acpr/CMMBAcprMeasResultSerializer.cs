/*
 * Adapts the ACPR result serializer for CMMB by editing the name conversion table it inherits. The
 * constructor passes every argument to the base unchanged. It then removes a list of Acp* keys,
 * adds back only the BS variants with shorter display labels, and finally adds four X-axis label
 * entries. As a result, the MS arrays, the carrier count, and the reference carrier, power
 * reference and PSD reference arrays have no entry in the table, while each BS array keeps one
 * under its new label.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
namespace BriroDor.Measurements.Acpr
{
	/// <summary>
	/// Only the constructor is overridden, so all serialization work is left to
	/// AcprMeasResultSerializer; this class changes nothing but the inherited table's contents.
	/// </summary>
	public class CMMBAcprMeasResultSerializer : AcprMeasResultSerializer
	{
        /// <summary>
        /// C# runs the base constructor before this body, so every Remove and Add below acts on the
        /// table as the base constructor left it.
        /// </summary>
        public CMMBAcprMeasResultSerializer(Object measSyncObject,
                                               string[] keys,
                                               DataDictionary dic,
                                               string appName,
                                               string measName,
                                               AcprMeasurement theMeas)
				: base(measSyncObject, keys, dic, appName, measName, theMeas)
		{
            // CMMB: remove "AcpNumberofCarriers", which is useless for CMMB.
            base.NameConversionTable.Remove("AcpNumberOfCarriers");
            // The reference carrier, power reference and PSD reference arrays removed from here
            // down to the PSD line are not added back below, so they drop out of the table for
            // CMMB.
            base.NameConversionTable.Remove("AcpReferenceCarrierArray");
            base.NameConversionTable.Remove("AcpReferenceCarrierModeArray");
            base.NameConversionTable.Remove("AcpReferenceCarrierFrequencyArray");
            base.NameConversionTable.Remove("AcpReferenceCarrierFrequencyStateArray");
            base.NameConversionTable.Remove("AcpPowerReferenceArray");
            base.NameConversionTable.Remove("AcpPowerReferenceModeArray");
            base.NameConversionTable.Remove("AcpPsdReferenceArray");
            // From here on, each array comes as a BS and MS pair; both halves are removed, and
            // only the BS half is added back in the block below.
            base.NameConversionTable.Remove("AcpCarrierCouplingArrayBS");
			base.NameConversionTable.Remove("AcpCarrierCouplingArrayMS");
            base.NameConversionTable.Remove("AcpCarrierPowerPresentArrayBS");
            base.NameConversionTable.Remove("AcpCarrierPowerPresentArrayMS");
			base.NameConversionTable.Remove("AcpCarrierSpacingArray_BS");
			base.NameConversionTable.Remove("AcpCarrierSpacingArray_MS");
			base.NameConversionTable.Remove("AcpCarrierMeasurementNoiseBandwidthArray_BS");
			base.NameConversionTable.Remove("AcpCarrierMeasurementNoiseBandwidthArray_MS");
			base.NameConversionTable.Remove("AcpCarrierMethodArray_BS");
			base.NameConversionTable.Remove("AcpCarrierMethodArray_MS");
			base.NameConversionTable.Remove("AcpCarrierFilterAlphaArray_BS");
			base.NameConversionTable.Remove("AcpCarrierFilterAlphaArray_MS");
            // The offset arrays follow the same BS/MS pairing as the carrier arrays above it.
            base.NameConversionTable.Remove("AcpOffsetFrequencyArray_BS");
            base.NameConversionTable.Remove("AcpOffsetFrequencyArray_MS");
            base.NameConversionTable.Remove("AcpOffsetFrequencyStateArrayBS");
            base.NameConversionTable.Remove("AcpOffsetFrequencyStateArrayMS");
            base.NameConversionTable.Remove("AcpOffsetIntegrationBandwidthArray_BS");
            base.NameConversionTable.Remove("AcpOffsetIntegrationBandwidthArray_MS");
            base.NameConversionTable.Remove("AcpOffsetResolutionBandwidthArrayUI_BS");
            base.NameConversionTable.Remove("AcpOffsetResolutionBandwidthArrayUI_MS");
            base.NameConversionTable.Remove("AcpOffsetResolutionBandwidthModeArrayBS");
            base.NameConversionTable.Remove("AcpOffsetResolutionBandwidthModeArrayMS");
            base.NameConversionTable.Remove("AcpOffsetVideoBandwidthArray_BS");
            base.NameConversionTable.Remove("AcpOffsetVideoBandwidthArray_MS");
            base.NameConversionTable.Remove("AcpOffsetVideoBandwidthStateArrayBS");
            base.NameConversionTable.Remove("AcpOffsetVideoBandwidthStateArrayMS");
            base.NameConversionTable.Remove("AcpOffsetFilterTypeArrayBS");
            base.NameConversionTable.Remove("AcpOffsetFilterTypeArrayMS");
            base.NameConversionTable.Remove("AcpOffsetFilterBandwidthArrayBS");
            base.NameConversionTable.Remove("AcpOffsetFilterBandwidthArrayMS");
            base.NameConversionTable.Remove("AcpOffsetAbsoluteLimitArrayBS");
            base.NameConversionTable.Remove("AcpOffsetAbsoluteLimitArrayMS");
            base.NameConversionTable.Remove("AcpOffsetFailConditionArrayBS");
            base.NameConversionTable.Remove("AcpOffsetFailConditionArrayMS");
            base.NameConversionTable.Remove("AcpOffsetCarrierRelativeLimitArrayBS");
            base.NameConversionTable.Remove("AcpOffsetCarrierRelativeLimitArrayMS");
            base.NameConversionTable.Remove("AcpOffsetPsdRelativeLimitArrayBS");
            base.NameConversionTable.Remove("AcpOffsetPsdRelativeLimitArrayMS");

            // Every key in this block was removed above first, so each Add inserts a key that is
            // absent from the table at that moment and gives it a shorter label than before; keep
            // each Add paired with its Remove.
            base.NameConversionTable.Add("AcpCarrierCouplingArrayBS", "Carrier Coupling");
            base.NameConversionTable.Add("AcpCarrierPowerPresentArrayBS", "Carrier Pwr Present");
            base.NameConversionTable.Add("AcpCarrierSpacingArray_BS", "Carrier Spacing");
            base.NameConversionTable.Add("AcpCarrierMeasurementNoiseBandwidthArray_BS", "Measurement Noise Bandwidth");
            base.NameConversionTable.Add("AcpCarrierMethodArray_BS", "Method");
            base.NameConversionTable.Add("AcpCarrierFilterAlphaArray_BS", "Filter Alpha");
            base.NameConversionTable.Add("AcpOffsetFrequencyArray_BS", "Offset Freq");
            base.NameConversionTable.Add("AcpOffsetFrequencyStateArrayBS", "Offset Freq State");
            base.NameConversionTable.Add("AcpOffsetIntegrationBandwidthArray_BS", "Offset Integ BW");
            base.NameConversionTable.Add("AcpOffsetResolutionBandwidthArrayUI_BS", "Offset Res BW");
            base.NameConversionTable.Add("AcpOffsetResolutionBandwidthModeArrayBS", "Offset Res BW Mode");
            base.NameConversionTable.Add("AcpOffsetVideoBandwidthArray_BS", "Offset Video BW");
            base.NameConversionTable.Add("AcpOffsetVideoBandwidthStateArrayBS", "Offset Video BW Mode");
            base.NameConversionTable.Add("AcpOffsetFilterTypeArrayBS", "Offset Filter Type");
            base.NameConversionTable.Add("AcpOffsetFilterBandwidthArrayBS", "Offset Filter BW");
            base.NameConversionTable.Add("AcpOffsetAbsoluteLimitArrayBS", "Offset Abs Limit");
            base.NameConversionTable.Add("AcpOffsetFailConditionArrayBS", "Offset Fail");
            base.NameConversionTable.Add("AcpOffsetCarrierRelativeLimitArrayBS", "Offset Rel Lim (Car)");
            // This is the last BS array re-added; the MS counterparts of all these keys stay
            // removed.
            base.NameConversionTable.Add("AcpOffsetPsdRelativeLimitArrayBS", "Offset Rel Lim (PSD)");
            // Add X-axis Label table for CMMB
            base.NameConversionTable.Add("First Adjacent Absolute Power" , "1st Adjacent Absolute Power");
            // This entry, the one above and the two below map spelled-out ordinal labels to the
            // "1st"/"2nd" form; unlike the Acp* keys they are not removed first, so they go into
            // the table on top of whatever the base constructor placed there.
            base.NameConversionTable.Add("First Adjacent Relative Power", "1st Adjacent Relative Power");
            base.NameConversionTable.Add("Second Adjacent Absolute Power", "2nd Adjacent Absolute Power");
            base.NameConversionTable.Add("Second Adjacent Relative Power", "2nd Adjacent Relative Power");
        }
	}
}
