/*
 * Serializes results of the tuned RF level measurements and maps setting keys to softpanel display
 * names. The constructor fills NameConversionTable by measurement name. "TRFL" adds an IF
 * bandwidth entry, any other name adds the track-range and integration-bandwidth entries, and all
 * names add the common list. AddResults fetches the measurement's result list and stores its first
 * five values as floats under result 1.
 */
using Keysight.SA.Data;

using measSA = BriroDor.Application;
using measRes = BriroDor.Application.ResourceCatalog;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Trfl
{
    public class TrflMeasResultSerializer : measSA.MeasResultSerializerBase
    {
        TunedRfLvlBaseMeasurement _trflMeas;
        public TrflMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, measSA.IMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName) {
            // The cast yields null for any other measurement type. Because AddResults dereferences
            // _trflMeas, theMeas must be a TunedRfLvlBaseMeasurement.
            _trflMeas = theMeas as TunedRfLvlBaseMeasurement;
            // This is an exact, case-sensitive string match, so any other spelling takes the else
            // branch.
            if (measName == "TRFL")
            {
                NameConversionTable.Add("IfBandwidth", measRes.SoftpanelResources.IFBW);
            }
            else
            {
                NameConversionTable.Add("TrackRange", measRes.SoftpanelResources.TrackRange);
                NameConversionTable.Add("IntegBw", measRes.SoftpanelResources.IntegBw);
            }
            NameConversionTable.Add("AccuracyMode", measRes.SoftpanelResources.Accuracy);
            NameConversionTable.Add("RangeSwitchingMode", measRes.SoftpanelResources.RangeSwitching);
            NameConversionTable.Add("RangeHoldState", measRes.SoftpanelResources.RangeHold);
            NameConversionTable.Add("PowerSensorModelNumber", measRes.SoftpanelResources.PowerSensor);
            NameConversionTable.Add("CalFactor1", measRes.SoftpanelResources.CalFactor1);
            NameConversionTable.Add("CalFactor2", measRes.SoftpanelResources.CalFactor2);
            NameConversionTable.Add("CalFactor3", measRes.SoftpanelResources.CalFactor3);
            NameConversionTable.Add("SwitchingLevel2", measRes.SoftpanelResources.Range2SwitchingLevel);
            NameConversionTable.Add("SwitchingLevel3", measRes.SoftpanelResources.Range3SwitchingLevel);
            NameConversionTable.Add("MeasurementMode", measRes.SoftpanelResources.MeasurementMode);
            NameConversionTable.Add("DisplayMode", measRes.SoftpanelResources.DisplayMode);
            NameConversionTable.Add("DisplayUnit", measRes.SoftpanelResources.DisplayUnit);
            NameConversionTable.Add("RatioMode", measRes.SoftpanelResources.RatioMode);
        }

        protected override void AddResults() {
            // Indexing assumes the returned list holds at least five entries. Any entries beyond
            // the fifth are dropped.
            ListValue measRes = _trflMeas.UpdateMeasReadFetchData(1);
            float[] resFloat = new float[5];
            for (int i = 0; i < resFloat.Length; i++)
            {
                // Each value is narrowed to float, which can lose precision from double-sized
                // values.
                resFloat[i] = (float)measRes[i];
            }
            AddMeasResult(1, resFloat);
        }
    }
}
