/*
 * Adds spurious-emission settings and results to the base serializer. The constructor fills
 * NameConversionTable, which maps data-dictionary keys to display labels, some of which come from
 * the softpanel resource catalog. The start and stop frequency labels are attached to the UI
 * arrays in BASIC mode and to the plain arrays otherwise. AddResults then stores result sets 1 to
 * 42 from the measurement's fetch data, each under its own number.
 */
using System;
using BriroDor.UI;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.SpuriousEmission
{
    public class SpuriousEmissionMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Source of the per-number fetch data read in AddResults.
        /// </summary>
        private SpuriousEmissionMeasurement m_spuriousEmissionMeasurement;

        public SpuriousEmissionMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName,
            string measName, SpuriousEmissionMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            m_spuriousEmissionMeasurement = theMeas;

            NameConversionTable.Add("YRefValue", Application.ResourceCatalog.SoftpanelResources.RefValue);
            NameConversionTable.Add("YScalePerDiv", Application.ResourceCatalog.SoftpanelResources.ScalePerDiv);
            NameConversionTable.Add(SpuriousEmissionNameStrings.AutoScaling, Application.ResourceCatalog.SoftpanelResources.AutoScaling);

            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStateArray, "Range State");
            // Only one pair of frequency arrays is labelled "Start Freq" and "Stop Freq": the UI
            // arrays in BASIC mode, the plain arrays in any other mode.
            if (theMeas.MeasurementMode == MeasMode.BASIC)
            {
                NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray, "Start Freq");
                NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray, "Stop Freq");
            }
            else
            {
                NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStartFrequencyArray, "Start Freq");
                NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStopFrequencyArray, "Stop Freq");
            }
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeResBwArray, Application.ResourceCatalog.SoftpanelResources.ResBw);
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeResBwModeArray, "Res BW Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RnageVideoBwArray, Application.ResourceCatalog.SoftpanelResources.VideoBw);
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeVideoBwModeArray, "Video BW Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeFilterTypeArray, Application.ResourceCatalog.SoftpanelResources.FilterType);
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStartLimitArray, "Abs Start Limit");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStopLimitArray, "Abs Stop Limit");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeLimitModeArray, "Abs Stop Limit Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangePeakExcursionArray, "Peak Excursn");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangePeakThresholdArray, "Pk Threshold");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeDetector1Array, "Detector 1");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeDetector2Array, "Detector 2");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeSweepTimeArray, "Sweep Time");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeSweepTimeModeArray, "Sweep Time Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangePointsArray, "Points");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangePointsModeArray, "Points Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeIfGainStateArray, "IF Gain State");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeIfGainAutoArray, "IF Gain Auto");
            // Scalar settings follow the per-range arrays; each key is added once, so a repeated
            // key would make the constructor fail if the table rejects duplicates like a
            // dictionary.
            NameConversionTable.Add(SpuriousEmissionNameStrings.MeasType, "Meas Type");
            NameConversionTable.Add(SpuriousEmissionNameStrings.ReportModeSelection, "Spurious Report Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.AutoSweepTimeRules, "Auto Sweep Time Rules");
            NameConversionTable.Add(SpuriousEmissionNameStrings.SweepTypeAuto, "Sweep Type");
        }

        protected override void  AddResults()
        {
            // Runs for 1 to 42 inclusive, 42 calls in all. Each number is both passed to
            // UpdateMeasReadFetchData and used as the result's number, and the returned data is
            // converted to an array before it is added.
            for (int i = 1; i <= 42; i++)
            {
                AddMeasResult(i, m_spuriousEmissionMeasurement.UpdateMeasReadFetchData(i).ToArray());
            }
        }
    }
}
