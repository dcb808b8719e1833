/*
 * Builds the MeasResult serializer for the ACPR measurement. The constructor fills
 * NameConversionTable, which maps data dictionary keys to display labels, and AddResults publishes
 * one result per SCPI trace. Some labels are SoftpanelResources strings and others are fixed
 * literals. The resource strings are read while the resource culture is temporarily switched to
 * the system application's first supported culture, and the earlier culture is restored once the
 * table is filled. Which carrier and offset keys get labels depends on the measurement mode of the
 * measurement passed in. The result data comes from that measurement's UpdateMeasReadFetchData,
 * called once for each trace index.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using System.Globalization;

using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// MeasResult serializer for Acpr meas
    /// </summary>
    public partial class AcprMeasResultSerializer : MeasResultSerializerBase
    {

        /// <summary>
        /// Pointer to AcprMeasurement
        /// </summary>
        protected AcprMeasurement m_acprMeasurement = null;

        /// <summary>
        /// MeasResultSerializer constructor
        /// </summary>
        /// <param name="measSyncObject">The object to use to synchronize measurement activities.</param>
        /// <param name="keys">The MeasResult keys supported by this measurement.</param>
        /// <param name="dic">The data dictionary to use to generate the  MeasResult.</param>
        /// <param name="appName">The name of the application. This is used by the
        /// infrastructure for various diagnostic and accounting purposes</param>
        /// <param name="measName">The name of the measurement. This is used
        /// to track where a MeasResult comes from in its journey through
        /// the infrastructure.</param>
        /// <param name="theMeas">Pointer to the AcprMeasurement</param>
        public AcprMeasResultSerializer(
            object measSyncObject,
            string[] keys,
            DataDictionary dic,
            string appName,
            string measName,
            AcprMeasurement theMeas
            )
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // Kept so AddResults can ask the measurement for its trace count and per-trace data.
            // The constructor also reads theMeas.MeasurementMode below, so a null theMeas fails
            // during construction.
            m_acprMeasurement = theMeas;

            // Saved before any resource lookup so it can be put back at the end of the
            // constructor. Culture is read and set through the SoftpanelResources type itself, so
            // any other code reading those resources sees the switched culture until it is
            // restored.
            CultureInfo currentCulture = SoftpanelResources.Culture;
            // If this lookup returns null, the culture is not switched and the labels are built in
            // whatever culture was already set.
            ISystemApplication global = InstrumentServiceProvider.GetService<ISystemApplication>();
            if (global != null)
            {
                // Only the first entry of SupportedCultures is used. The SoftpanelResources
                // properties read below then return strings for that culture instead of the
                // culture that was set before.
                SoftpanelResources.Culture = global.SupportedCultures[0];
            }

            #region Assign Key Name Conversions

            // These are in the parameter group
            NameConversionTable.Add("Span", SoftpanelResources.Span);
            // Each entry pairs a data dictionary key with its label. Entries taken from
            // SoftpanelResources follow the culture chosen above, while string literals such as
            // "Bar Graph" stay the same in every culture.
            NameConversionTable.Add("YRefValue", SoftpanelResources.RefValue);
            NameConversionTable.Add("YScalePerDiv", SoftpanelResources.ScalePerDiv);
            NameConversionTable.Add("YRefPosition", SoftpanelResources.ReferencePosition);
            NameConversionTable.Add("AcpAutoScaling", SoftpanelResources.AutoScaling);
            NameConversionTable.Add("AcpBarGraph", "Bar Graph");
            // These are On page 1, so are in the Meas State object
            NameConversionTable.Add("Detector Auto", "Detector Auto");
            NameConversionTable.Add("Detector", "Detector Selection");
            NameConversionTable.Add("Resolution Band Width", SoftpanelResources.ResBw);
            NameConversionTable.Add("Resolution Bandwidth Auto", "Res BW Mode");
            NameConversionTable.Add("Video Bandwidth", SoftpanelResources.VideoBw);
            NameConversionTable.Add("Video Bandwidth Auto", "Video BW Auto");
            NameConversionTable.Add("Resolution Bandwidth Shape", SoftpanelResources.FilterType);
            NameConversionTable.Add("AcpFilterBandwidth", "Filter BW");
            NameConversionTable.Add("AcpMeasurementMethod", "Meas Method");
            NameConversionTable.Add("AcpMeasurementType", "Meas Type");
            NameConversionTable.Add("AcpLimitTest", "Limit Test");
            NameConversionTable.Add("AcpOffsetMethod", "Offset Method");
            NameConversionTable.Add("AcpOffsetFilterAlpha", "Offset Filter Alpha");
            NameConversionTable.Add("AcpNoiseCorrection", "Noise Correction");


            // In SAMS mode only the BS carrier and offset keys get labels, and those labels have
            // no suffix. Any other mode labels both the BS and MS keys with "(BS)" and "(MS)"
            // suffixes. It also adds the carrier count, reference carrier, power reference and PSD
            // reference keys, which SAMS mode leaves out. For example, AcpOffsetFrequencyArray_BS
            // is labeled "Offset Freq" in SAMS mode but "Offset Freq (BS)" otherwise.
            if (theMeas.MeasurementMode == MeasMode.SAMS)
            {

                NameConversionTable.Add("AcpCarrierCouplingArrayBS", "Carrier Coupling");
                NameConversionTable.Add("AcpCarrierPowerPresentArrayBS", "Carrier Pwr Present");
                NameConversionTable.Add("AcpCarrierSpacingArray_BS", "Carrier Spacing");
                NameConversionTable.Add("AcpCarrierMeasurementNoiseBandwidthArray_BS", "Measurement Noise Bandwidth");
                // Method and Filter Alpha come from resources in SAMS mode, whereas their suffixed
                // counterparts in the other branch are fixed literals.
                NameConversionTable.Add("AcpCarrierMethodArray_BS", SoftpanelResources.Method);
                NameConversionTable.Add("AcpCarrierFilterAlphaArray_BS", SoftpanelResources.FilterAlpha);

                NameConversionTable.Add("AcpOffsetFrequencyArray_BS", "Offset Freq");
                NameConversionTable.Add("AcpOffsetFrequencyStateArrayBS", "Offset Freq State");
                NameConversionTable.Add("AcpOffsetIntegrationBandwidthArray_BS", "Offset Integ BW");
                NameConversionTable.Add("AcpOffsetResolutionBandwidthArrayUI_BS", "Offset Res BW");
                NameConversionTable.Add("AcpOffsetResolutionBandwidthModeArrayBS", "Offset Res BW Mode");
                NameConversionTable.Add("AcpOffsetVideoBandwidthArray_BS", "Offset Video BW");
                NameConversionTable.Add("AcpOffsetVideoBandwidthStateArrayBS", "Offset Video BW Mode");
                NameConversionTable.Add("AcpOffsetFilterTypeArrayBS", "Offset Filter Type");
                NameConversionTable.Add("AcpOffsetFilterBandwidthArrayBS", "Offset Filter BW");
                NameConversionTable.Add("AcpOffsetAbsoluteLimitArrayBS", "Offset Abs Limit");
                NameConversionTable.Add("AcpOffsetFailConditionArrayBS", "Offset Fail");
                NameConversionTable.Add("AcpOffsetCarrierRelativeLimitArrayBS", "Offset Rel Lim (Car)");
                NameConversionTable.Add("AcpOffsetPsdRelativeLimitArrayBS", "Offset Rel Lim (PSD)");

            }
            else
            {

                NameConversionTable.Add("AcpNumberOfCarriers", "Carriers");
                NameConversionTable.Add("AcpReferenceCarrierArray", "Ref Carrier");
                NameConversionTable.Add("AcpReferenceCarrierModeArray", "Ref Carrier Mode");
                NameConversionTable.Add("AcpReferenceCarrierFrequencyArray", "Ref Car Freq");
                NameConversionTable.Add("AcpReferenceCarrierFrequencyStateArray", "Ref Car Freq State");
                NameConversionTable.Add("AcpPowerReferenceArray", "Power Ref");
                NameConversionTable.Add("AcpPowerReferenceModeArray", "Power Ref State");
                NameConversionTable.Add("AcpPsdReferenceArray", "PSD Ref");

                // Each BS key below is followed by its MS counterpart, and the two labels differ
                // only in the trailing suffix.
                NameConversionTable.Add("AcpCarrierCouplingArrayBS", "Carrier Coupling (BS)");
                NameConversionTable.Add("AcpCarrierCouplingArrayMS", "Carrier Coupling (MS)");
                NameConversionTable.Add("AcpCarrierPowerPresentArrayBS", "Carrier Pwr Present (BS)");
                NameConversionTable.Add("AcpCarrierPowerPresentArrayMS", "Carrier Pwr Present (MS)");
                NameConversionTable.Add("AcpCarrierSpacingArray_BS", "Carrier Spacing (BS)");
                NameConversionTable.Add("AcpCarrierSpacingArray_MS", "Carrier Spacing (MS)");
                NameConversionTable.Add("AcpCarrierMeasurementNoiseBandwidthArray_BS", "Measurement Noise Bandwidth (BS)");
                NameConversionTable.Add("AcpCarrierMeasurementNoiseBandwidthArray_MS", "Measurement Noise Bandwidth (MS)");
                NameConversionTable.Add("AcpCarrierMethodArray_BS", "Method (BS)");
                NameConversionTable.Add("AcpCarrierMethodArray_MS", "Method (MS)");
                NameConversionTable.Add("AcpCarrierFilterAlphaArray_BS", "Filter Alpha (BS)");
                NameConversionTable.Add("AcpCarrierFilterAlphaArray_MS", "Filter Alpha (MS)");

                NameConversionTable.Add("AcpOffsetFrequencyArray_BS", "Offset Freq (BS)");
                NameConversionTable.Add("AcpOffsetFrequencyArray_MS", "Offset Freq (MS)");
                NameConversionTable.Add("AcpOffsetFrequencyStateArrayBS", "Offset Freq State (BS)");
                NameConversionTable.Add("AcpOffsetFrequencyStateArrayMS", "Offset Freq State (MS)");
                NameConversionTable.Add("AcpOffsetIntegrationBandwidthArray_BS", "Offset Integ BW (BS)");
                NameConversionTable.Add("AcpOffsetIntegrationBandwidthArray_MS", "Offset Integ BW (MS)");
                NameConversionTable.Add("AcpOffsetResolutionBandwidthArrayUI_BS", "Offset Res BW (BS)");
                NameConversionTable.Add("AcpOffsetResolutionBandwidthArrayUI_MS", "Offset Res BW (MS)");
                NameConversionTable.Add("AcpOffsetResolutionBandwidthModeArrayBS", "Offset Res BW Mode (BS)");
                NameConversionTable.Add("AcpOffsetResolutionBandwidthModeArrayMS", "Offset Res BW Mode (MS)");
                NameConversionTable.Add("AcpOffsetVideoBandwidthArray_BS", "Offset Video BW (BS)");
                NameConversionTable.Add("AcpOffsetVideoBandwidthArray_MS", "Offset Video BW (MS)");
                NameConversionTable.Add("AcpOffsetVideoBandwidthStateArrayBS", "Offset Video BW Mode (BS)");
                NameConversionTable.Add("AcpOffsetVideoBandwidthStateArrayMS", "Offset Video BW Mode (MS)");
                NameConversionTable.Add("AcpOffsetFilterTypeArrayBS", "Offset Filter Type (BS)");
                NameConversionTable.Add("AcpOffsetFilterTypeArrayMS", "Offset Filter Type (MS)");
                NameConversionTable.Add("AcpOffsetFilterBandwidthArrayBS", "Offset Filter BW (BS)");
                NameConversionTable.Add("AcpOffsetFilterBandwidthArrayMS", "Offset Filter BW (MS)");
                NameConversionTable.Add("AcpOffsetAbsoluteLimitArrayBS", "Offset Abs Limit (BS)");
                NameConversionTable.Add("AcpOffsetAbsoluteLimitArrayMS", "Offset Abs Limit (MS)");
                NameConversionTable.Add("AcpOffsetFailConditionArrayBS", "Offset Fail (BS)");
                NameConversionTable.Add("AcpOffsetFailConditionArrayMS", "Offset Fail (MS)");
                NameConversionTable.Add("AcpOffsetCarrierRelativeLimitArrayBS", "Offset Rel Lim (Car) (BS)");
                NameConversionTable.Add("AcpOffsetCarrierRelativeLimitArrayMS", "Offset Rel Lim (Car) (MS)");
                NameConversionTable.Add("AcpOffsetPsdRelativeLimitArrayBS", "Offset Rel Lim (PSD) (BS)");
                NameConversionTable.Add("AcpOffsetPsdRelativeLimitArrayMS", "Offset Rel Lim (PSD) (MS)");
            }

            // These are on page 2, in the Sweep Parameters object
            NameConversionTable.Add("TriggerSource", "Trigger Source");
            // The sweep keys are added in both modes, after the mode-dependent block.
            NameConversionTable.Add("Sweep Time", "Sweep Time");
            NameConversionTable.Add("Sweep Time Auto", "Sweep Time Auto");
            NameConversionTable.Add("AcpAutoSweepTimeRules", "Auto Sweep Time Rules"); 
            NameConversionTable.Add("Sweep Points", "Points");
            NameConversionTable.Add("FpowRbwMode", "Fast Power RBW Mode");
            NameConversionTable.Add("FpowIfGainOffset", "Fast Power IF Gain Offset");

            #endregion

            // Puts back the culture saved at the start, so later resource lookups elsewhere use it
            // again. This runs only once every step above has completed.
            SoftpanelResources.Culture = currentCulture;
        }

        /// <summary>
        /// Updates result data for publishing using the set of result keys supported by this measurement.<br></br>
        /// <b>Note</b> For each result key, call AddMeasResult with the given key,
        /// passing parameters in the following order:<br></br>
        ///           - key(int) - result key<br></br>
        ///           - measResultData - the result data.<br></br>
        /// </summary>
        protected override void AddResults()
        {
            // Result keys are one-based and run up to NumOfScpiTraces inclusive. With 3 traces,
            // keys 1, 2 and 3 are added; with 0 traces nothing is added.
            for (int index = 1; index <= m_acprMeasurement.NumOfScpiTraces; index++)
            {
                // Each call pairs the trace index, used as the result key, with the data the
                // measurement returns for that same index.
                AddMeasResult(index, m_acprMeasurement.UpdateMeasReadFetchData(index));
            }
        }

    }
}
