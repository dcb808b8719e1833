/*
 * Writes audio measurement traces through TraceSerializerBase. It supplies display labels for the
 * stored keys and pulls the result array from a caller-supplied function each time results are
 * written. The constructor fills NameConversionTable so that result and setting keys are written
 * under their softpanel labels. Result keys get a "(RESULT) " prefix.
 */
using BriroDor.Application.ResourceCatalog;
using BriroDor.Serialize;
using Keysight.SA.Data;
using System;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Instrument.Shared;

namespace BriroDor.Measurements.Audio
{
    public class AudioTraceSerializer : TraceSerializerBase
    {
        /// <summary>
        /// This function is invoked inside AddResults, so the data written is whatever it returns
        /// at that moment, not a snapshot taken at construction.
        /// </summary>
        private Func<ArraySegmentEx<float>> _resultFunc;
        public AudioTraceSerializer(object measSyncRoot, string[] keys, DataDictionary data, string appName, string measName, Func<ArraySegmentEx<float>> resultFunc)
            : base(measSyncRoot, keys, data, appName, measName)
        {
            _resultFunc = resultFunc;

            NameConversionTable.Add("AudioFreq", "(RESULT) " + SoftpanelResources.AudioFrequency);
            NameConversionTable.Add("AudioLevel", "(RESULT) " + SoftpanelResources.AudioLevel);
            NameConversionTable.Add("AudioDist", "(RESULT) " + SoftpanelResources.AudioDistortion);
            NameConversionTable.Add("AudioSinad", "(RESULT) " + SoftpanelResources.AudioSinad);
            NameConversionTable.Add("LPFilter", SoftpanelResources.LowpassFilter);
            NameConversionTable.Add("HPFilter", SoftpanelResources.HighpassFilter);
            NameConversionTable.Add("BPFilter", SoftpanelResources.BandpassFilter);
            NameConversionTable.Add("Deemphasis", SoftpanelResources.DeEmphasis);
            NameConversionTable.Add("AudioRange", SoftpanelResources.AudioRange);
            NameConversionTable.Add("AudioInputRanging", SoftpanelResources.AudioInputRanging);
            NameConversionTable.Add("AudioDcPath", SoftpanelResources.AudioDcPath);
        }
        /// <summary>
        /// The path and index arguments are not used. The result is always added as result number
        /// 1.
        /// </summary>
        protected override void AddResults(string path, int index)
        {
                AddMeasResult(1, _resultFunc.Invoke());
        }

    }
}
