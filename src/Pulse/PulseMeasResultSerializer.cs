/*
 * Gathers pulse measurement results and the instrument settings that go with them into a
 * serializer built on MeasResultSerializerBase. The constructor hands the base a key list, the
 * data dictionary and the application and measurement names. The key list is the pulse calculation
 * parameter names followed by fixed setting names such as attenuation, frequency and trigger
 * settings. When AddResults runs, it pulls each numbered result through the supplied fetch
 * delegate.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa;

namespace BriroDor.Measurements.Pulse
{
    internal class PulseMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Maps a result index to its list of values, and is invoked once per index in AddResults.
        /// </summary>
        private readonly Func<int, ListValue> _measReadFetchFunc;

        /// <summary>
        /// The data argument must really be a Keysight.SA.Data.DataDictionary, or the explicit cast
        /// throws InvalidCastException; GetKeys is evaluated as a base-constructor argument, before
        /// this body runs.
        /// </summary>
        public PulseMeasResultSerializer(IDataDictionary data, String appName, String measName, Func<int, ListValue> measReadFetchFunc) 
            : base(Keysight.SA.Data.DataObject.SyncRoot, GetKeys(), (Keysight.SA.Data.DataDictionary)data, appName, measName)
        {
            _measReadFetchFunc = measReadFetchFunc;
        }

        /// <summary>
        /// The key order is fixed: calculation parameter names come first, then the listed setting
        /// names, and duplicates are not removed.
        /// </summary>
        private static string[] GetKeys()
        {
            var keyList = new List<string>(PulseMeasurement.GetCalcParameterNames());
            keyList.AddRange(new[]
            {
                "Mechanical Atten",
                "Electrical Atten",
                "Electrical Atten State",
                "IQCommon_InfoBw",
                "Center Frequency",
                "SampleRate",
                "SpectrumDetectorType",
                "IFGain",
                "DemodPulseAcqExtraSmp",
                "DemodPulseAcqLen",
                "DemodPulseHistRangeSel",
                "TriggerSource",
                "Video Trigger Delay",
                "Video Trigger Delay State",
                "Video Trigger Level",
                "Video Trigger Slope",
                "Line Trigger Delay",
                "Line Trigger Delay State",
                "Line Trigger Level",
                "Line Trigger Slope",
                "External1 Trigger Delay",
                "External1 Trigger Delay State",
                "External1 Trigger Level",
                "External1 Trigger Slope",
                "External2 Trigger Delay",
                "External2 Trigger Delay State",
                "External2 Trigger Level",
                "External2 Trigger Slope",
                "RFBurst Trigger Delay",
                "RFBurst Trigger Delay State",
                "RFBurst Trigger Level Abs",
                "RFBurst Trigger Level Rel",
                "RFBurst Trigger Level Type",
                "RFBurst Trigger Slope",
                "Periodic Timer Offset",
                "Periodic Timer Period",
                "Periodic Timer Sync Source",
                "Periodic Timer Trigger Delay",
                "Periodic Timer Trigger Delay State",
                "Automatic Trigger Time",
                "Automatic Trigger Time State",
                "Trigger Holdoff",
                "Trigger Holdoff State"
            });
            return keyList.ToArray();
        }

        protected override void AddResults()
        {
            // The indices run from 1 to 19 inclusive, so there are 19 fetches, each stored under
            // the same index it was fetched with.
            for (var i = 1; i <= 19; i++)
            {
                this.AddMeasResult(i, _measReadFetchFunc.Invoke(i));
            }
        }
    }
}
