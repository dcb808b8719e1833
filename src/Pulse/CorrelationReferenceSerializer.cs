/*
 * Moves a pulse measurement's correlation reference between a recording file and the measurement's
 * data dictionary. Export and import both stop continuous mode, wait for any running measurement,
 * and then hand a source and a destination to CopyData. The nested ReferenceData makes the
 * dictionary's "CorrelationReference" float list look like a recording. That list stores
 * interleaved I/Q pairs, the sample interval is the reciprocal of "SampleRate", and the center
 * frequency comes from "Center Frequency". Its open, close and header calls do nothing, because
 * the data already lives in the dictionary.
 */
using System;
using System.Collections.Generic;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Agilent.SAPhysics.IQPairs;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Pulse
{
    internal class CorrelationReferenceSerializer : RecordingSerializer
    {
        readonly RecordingData _referenceData;

        public CorrelationReferenceSerializer(PulseMeasurement measurement)
            : base(measurement, false)
        {
            // The adapter keeps the measurement, so each read and write sees the live parameters
            // and not a snapshot.
            _referenceData = new ReferenceData(measurement);
        }

        protected override bool DoExport(string path, int index)
        {
            // Continuous mode is switched off first so no new acquisition starts; if one is
            // running, the wait lets it finish before the reference is touched.
            Measurement.ContinuousMode.Value = false;
            if (!Measurement.IsIdle())
                Measurement.WaitMeasureDone();
            // The reference side gets an empty path because its OpenRead and OpenWrite ignore the
            // path.
            CopyData(_referenceData, string.Empty, RecordingData.Create(path), path);
            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            Measurement.ContinuousMode.Value = false;
            if (!Measurement.IsIdle())
                Measurement.WaitMeasureDone();
            var data = RecordingData.Create(path);
            // The file takes its interval and frequency from the current settings; for example a
            // SampleRate of 10e6 gives an interval of 1e-7 s.
            data.SampleInterval = 1d/Measurement.DataDictionary.SafeGetValue<double>("SampleRate");
            data.CenterFrequency = Measurement.DataDictionary.SafeGetValue<double>("Center Frequency");
            CopyData(data, path, _referenceData, string.Empty);
            return true;
        }

        class ReferenceData : RecordingData
        {
            readonly PulseMeasurement _measurement;
            readonly IDataDictionary _data;

            public ReferenceData(PulseMeasurement measurement)
            {
                _measurement = measurement;
                _data = measurement.DataDictionary;
            }

            public override double CenterFrequency
            {
                get { return _data.SafeGetValue<double>("Center Frequency"); }
                set { _data.SafeGet<IDoubleParameter>("Center Frequency").Value = value; }
            }

            public override double SampleInterval
            {
                // The getter and setter invert each other: an interval of 1e-7 s is stored as a
                // rate of 10e6. A rate of zero yields an infinite interval.
                get { return 1d/_data.SafeGetValue<double>("SampleRate"); }
                set { _data.SafeGet<IDoubleParameter>("SampleRate").Value = 1d/value; }
            }

            /// <summary>
            /// The reference carries no pre-trigger and no tags, so the setters discard what they
            /// are given.
            /// </summary>
            public override double SegmentPreTrigger
            {
                get { return 0d; }
                protected set { }
            }

            public override SegmentedCaptureTagBuffer[] Tags
            {
                get { return null; }
                protected set { }
            }

            public override void Close()
            {
            }

            public override void OpenRead(string path)
            {
            }

            public override void OpenWrite(string path)
            {
            }

            public override void ReadData(Action<float, float> readAction)
            {
                var buffer = _data.SafeGet<NativeSingleListParameter>("CorrelationReference").Value;
                var length = buffer.Length/2;
                for (var i = 0; i < length; i++)
                {
                    readAction(buffer.At(i*2), buffer.At(i*2 + 1));
                }
            }

            public override void ReadHeaders()
            {
            }

            public override void Write(RecordingData source)
            {
                // Headers are read before the sample count is requested, and the count sizes the
                // buffer to twice the number of samples.
                source.ReadHeaders();
                NumberOfSamplesToWrite = source.GetNumberOfSamples();
                var corrTrace = _data.SafeGet<NativeSingleListParameter>("CorrelationReference");
                // The resize and fill happen under the setup lock, so others holding the same lock
                // never see a half-written buffer.
                lock(_measurement.Mac.BebopSetupLock())
                {
                    var buffer = corrTrace.Value.RefArray;
                    buffer.Resize(NumberOfSamplesToWrite * 2);
                    var sampleCount = 0;
                    source.ReadData((i, q) =>
                    {
                        buffer.At(sampleCount * 2, i);
                        buffer.At(sampleCount * 2 + 1, q);
                        // The pre-increment reports the count of samples already stored, so the
                        // first pair reports 1.
                        ReportWriteProgress(++sampleCount);
                    });
                    // A new value wrapping the filled buffer is assigned, so the result goes
                    // through the parameter's setter.
                    corrTrace.Value = new NativeSingleListValue(buffer);
                }
            }
        }
    }
}
