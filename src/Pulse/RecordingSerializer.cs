/*
 * Saves the pulse measurement's captured I/Q recording to MATLAB, SDF, CSV, binary or HDF5 files,
 * and loads such files back as playback data. Every format derives from RecordingData, which
 * offers open/close, ReadHeaders for centre frequency, sample interval and segment tags, ReadData
 * that streams I/Q pairs through a callback, and Write that pulls everything from another
 * RecordingData. Export copies from MacData, a read-only view of the live acquisition that can be
 * trimmed to the playback window, into the format chosen by the file extension. Import copies any
 * supported file into a temporary binary file, then points the measurement at it by setting
 * data-dictionary parameters and restarting. Most Write methods call source.ReadHeaders before
 * source.ReadData, so header values and Tags are settled before samples flow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.SystemInternal;
using BriroDor.Types;
using Agilent.SAPhysics.IQPairs;

namespace BriroDor.Measurements.Pulse
{
    using AgtVsaAssetsLib;
    using AgtVsaDataLib;

    /// <summary>
    /// Export and import entry points for pulse recordings. One instance owns a single MacData
    /// source and remembers the temporary file produced by the last import until
    /// DeleteImportedDataFile clears it.
    /// </summary>
    internal class RecordingSerializer : DataSerializerBase
    {
        /// <summary>
        /// isPartialData selects playback export, where only the window currently shown is saved,
        /// as opposed to the whole recording; it is fixed for the serializer's lifetime through
        /// _macData.
        /// </summary>
        public RecordingSerializer(PulseMeasurement measurement, bool isPartialData = false)
        {
            _measurement = measurement;

            // The MacData is created once and reused, so DoExport only has to refresh its window
            // position and length before each export.
            _macData = new MacData(measurement) { IsPartialData = isPartialData };

            InitialDirectory = @"Pulse\data";
            // The default file name begins with "Playback" for window exports and "Recording" for
            // full ones.
            FilePrefix = isPartialData ? "Playback" : "Recording";
            FileNameFilter = "Recording Files (*.mat;*.sdf;*.csv)|*.mat;*.sdf;*.csv;*.bin";
            FileExtension = "mat, .sdf or .csv";
        }

        /// <summary>
        /// Case-insensitive: "C:\a\REC.MAT" gives ".mat" and is accepted; a path with no extension
        /// gives an empty string and is rejected.
        /// </summary>
        public override bool CheckFileExtension(string path)
        {
            var extension = Path.GetExtension(path).ToLower();
            switch (extension)
            {
                case ".mat":
                case ".sdf":
                case ".csv":
                case ".bin":
                case ".hdf":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes the MAC recording to path in the format implied by its extension. Continuous mode
        /// is switched off and any running measurement is allowed to finish first, so the captured
        /// data is not replaced while it is being copied.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            _measurement.ContinuousMode.Value = false;

            if (!_measurement.IsIdle())
                _measurement.WaitMeasureDone();

            // Window values are read only for partial exports; MacData converts them to sample
            // indexes with the MAC sample interval.
            if (_macData.IsPartialData)
            {
                _macData.WindowPosition = _measurement.DataDictionary.SafeGetValue<double>("CurrentPosition");
                _macData.WindowLength = _measurement.DataDictionary.SafeGetValue<double>("WindowLength");
            }

            try
            {
                // RecordingData.Create picks the writer from the extension; the source path is
                // empty because MacData.OpenRead ignores it.
                CopyData(_macData, string.Empty, RecordingData.Create(path), path);
            }
            catch (OverflowException)
            {
                // MacData.GetNumberOfSamples uses a checked int conversion, so a selection longer
                // than int.MaxValue samples ends up here; the partly written file is removed
                // before the error is reported.
                File.Delete(path);
                throw new Exception("Recorded data too long");
            }

            return true;
        }

        /// <summary>
        /// Loads a recording from path, copies it into a private temporary binary file and switches
        /// the measurement to play that file. The measurement parameters are updated only after the
        /// copy succeeds, then the measurement is aborted and restarted to pick up the new data.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            _measurement.DataDictionary.SafeGet<IBooleanParameter>("Continuous Mode").Value = false;

            // The reader type comes from the extension; anything other than .mat, .sdf, .bin or
            // .hdf is read as CSV.
            var sourceData = RecordingData.Create(path);
            // Defaults taken from the current setup, used when the file does not carry its own
            // values. A CSV file stores neither, and its ReadHeaders needs SampleInterval to turn
            // trigger times in seconds into samples. At 10 MHz SampleRate this gives 1e-7 s.
            sourceData.SampleInterval = 1.0 / _measurement.DataDictionary.SafeGetValue<double>("SampleRate");
            sourceData.CenterFrequency = _measurement.DataDictionary.SafeGetValue<double>("Center Frequency");

            // The temporary file name is made once and reused by later imports until
            // DeleteImportedDataFile resets it; Path.GetTempFileName also creates the empty file.
            if (string.IsNullOrEmpty(_importedDataFilename))
                _importedDataFilename = Path.GetTempFileName();

            // The copy is written while holding the Mac's recording-file lock, so other code that
            // takes the same lock is kept out while the temporary file is rewritten.
            lock (_measurement.Mac.RecordingFileLockObject)
            {
                // IsImporting only changes the progress text to "Recalling".
                var destinationData = new BinaryFile() { IsImporting = true };
                CopyData(sourceData, path, destinationData, _importedDataFilename);
            }

            // From here on the values read during the copy are pushed into the measurement.
            // CenterFrequency and SampleInterval keep the file's values if it had them, otherwise
            // the defaults set above.
            _measurement.DataDictionary.SafeGet<IEnumParameter>("DataSource").Value = DataSourceGeneralPurpose.FileData;
            _measurement.DataDictionary.SafeGet<IStringParameter>("RecordingFilename").Value = _importedDataFilename;
            _measurement.DataDictionary.SafeGet<IDoubleParameter>("Center Frequency").Value = sourceData.CenterFrequency;
            _measurement.DataDictionary.SafeGet<IDoubleParameter>("SampleRate").Value = 1.0 / sourceData.SampleInterval;

            // A tag list with at least one entry means a segmented (gated) capture; gating is
            // turned on exactly in that case.
            var hasTag = sourceData.Tags != null && sourceData.Tags.Length > 0;
            _measurement.DataDictionary.SafeGet<IBooleanParameter>("GateState").Value = hasTag;
            double playEndTime;
            if (hasTag)
            {
                var lastTag = sourceData.Tags.Last();
                // The end of playback is the last segment's trigger time plus its length, in
                // samples, scaled to seconds. For example TriggerTime 1000, StartSample 5000,
                // EndSample 5999 and a 1e-6 s interval give (1000 + 999) * 1e-6 = 1.999 ms.
                playEndTime = (lastTag.TriggerTime + lastTag.EndSample - lastTag.StartSample) * sourceData.SampleInterval;
                _measurement.DataDictionary.SafeGet<IDoubleParameter>("GateEndTIme").Value = playEndTime;
            }
            else
            {
                // GetNumberOfSamples runs after CopyData has closed the source; formats that
                // cached NumberOfReadSamples during ReadData return that count without rereading
                // the file.
                var recordLength = sourceData.GetNumberOfSamples() * sourceData.SampleInterval;
                playEndTime = recordLength;
                _measurement.DataDictionary.SafeGet<IDoubleParameter>("RecordLength").Value = recordLength;
            }

            // The playback view starts at zero and spans the whole recording over ten divisions,
            // so a 2 ms recording gets 0.2 ms per division.
            _measurement.DataDictionary.SafeGet<IDoubleParameter>("PlaybackStop").Value = playEndTime;
            _measurement.DataDictionary.SafeGet<IDoubleParameter>("PlaybackXRefValue").Value = 0;
            _measurement.DataDictionary.SafeGet<IDoubleParameter>("PlaybackXScalePerDiv").Value = playEndTime / 10.0;

            // Results of any long-pulse analysis belonged to the previous data source, so the flag
            // is cleared and every list in the result array is emptied.
            _measurement.DataDictionary.SafeGet<IBooleanParameter>("IsLongPulseTableAvailable").Value = false;
            var longPulseTable = _measurement.DataDictionary.SafeGet<SAListParameterArray<float>>("LongPulseTableResultArray");
            foreach (SAListParameter<float> data in longPulseTable)
                data.Value = new SAListValue<float>(new float[] { });

            // Restart so the measurement runs on the newly selected file data.
            _measurement.AbortAndRestart(true);

            return true;
        }

        /// <summary>
        /// Opens source for reading and destination for writing, then lets the destination pull
        /// headers and samples from the source. Both are closed in the finally block even when
        /// opening or writing throws; every Close here accepts being called on an object that never
        /// opened.
        /// </summary>
        protected void CopyData(RecordingData source, string sourcePath, RecordingData destination, string destinationPath)
        {
            try
            {
                source.OpenRead(sourcePath);
                destination.OpenWrite(destinationPath);
                destination.Write(source);
            }
            finally
            {
                destination.Close();
                source.Close();
            }
        }

        /// <summary>
        /// Deletes the temporary file from the last import, if any. A failed delete is logged
        /// rather than thrown. The name is always cleared, so the next import creates a fresh
        /// temporary file.
        /// </summary>
        public void DeleteImportedDataFile()
        {
            if (File.Exists(_importedDataFilename))
            {
                try { File.Delete(_importedDataFilename); }
                catch (Exception e) { MessageLogger.Instance.PublishException(e); }
            }
            _importedDataFilename = string.Empty;
        }

        protected PulseMeasurement Measurement
        {
            get { return _measurement; }
        }

        /// <summary>
        /// Common shape of every recording source and destination. Callers open, call ReadHeaders,
        /// then ReadData; ReadData hands each sample to the callback as an (I, Q) pair of floats in
        /// recording order. Header properties and Tags are plain stored values except where a
        /// subclass overrides them.
        /// </summary>
        protected abstract class RecordingData
        {
            public abstract void OpenRead(string path);
            public abstract void OpenWrite(string path);
            public abstract void Close();
            public abstract void ReadHeaders();
            public abstract void ReadData(Action<float, float> readAction);
            public abstract void Write(RecordingData source);

            /// <summary>
            /// Chooses the format from the extension. CSV is the fallback for any unrecognised
            /// extension.
            /// </summary>
            public static RecordingData Create(string path)
            {
                switch (Path.GetExtension(path).ToLower())
                {
                    case ".mat":
                        return new MatlabFile();
                    case ".sdf":
                        return new SdfFile();
                    case ".bin":
                        return new BinaryFile();
                    case ".hdf":
                        return new Hdf5File();
                    default:
                        return new CsvFile();
                }
            }

            public virtual bool CanRead
            {
                get { return true; }
            }

            public virtual bool CanWrite
            {
                get { return true; }
            }

            /// <summary>
            /// Returns the count cached by the last ReadData, or otherwise makes a full ReadData
            /// pass just to count pairs, which reads the entire recording.
            /// </summary>
            public virtual int GetNumberOfSamples()
            {
                if (NumberOfReadSamples > 0)
                    return NumberOfReadSamples;

                int count = 0;
                ReadData((i, q) => count++);

                return count;
            }

            public virtual double CenterFrequency { get; set; }

            public virtual double SampleInterval { get; set; }

            /// <summary>
            /// Time from segment start to trigger, in seconds, with a negative value meaning the
            /// segment starts before its trigger; only MacData supplies a value, so other formats
            /// report 0.
            /// </summary>
            public virtual double SegmentPreTrigger { get; protected set; }

            /// <summary>
            /// One entry per captured segment: StartSample and EndSample are inclusive indexes into
            /// the sample stream, TriggerTime is measured in samples. Null or empty means an
            /// ungated recording.
            /// </summary>
            public virtual SegmentedCaptureTagBuffer[] Tags { get; protected set; }

            /// <summary>
            /// Set by ReadData implementations; zero means no count is cached yet.
            /// </summary>
            protected int NumberOfReadSamples { get; set; }

            public bool IsImporting { get; set; }

            /// <summary>
            /// Total each writer expects to write, used only as the denominator of the progress
            /// percentage.
            /// </summary>
            protected int NumberOfSamplesToWrite { get; set; }

            /// <summary>
            /// Posts "Saving... (n % complete)" or "Recalling..." while writing. Passing 1 resets
            /// the schedule, so each new write shows a message at once; afterwards a message is
            /// posted at most about every 2000 ms of Environment.TickCount.
            /// </summary>
            protected void ReportWriteProgress(int numberOfWrittenSamples)
            {
                // Update progress after writing the first sample, then every two seconds.
                if (numberOfWrittenSamples == 1)
                    _nextProgressUpdateTickCount = long.MinValue;

                int tickCount = Environment.TickCount;
                // Environment.TickCount turns negative once it wraps; the second condition treats
                // a wrap past a positive scheduled time as due.
                if (tickCount > _nextProgressUpdateTickCount || (0 < _nextProgressUpdateTickCount && tickCount < 0))
                {
                    var message = new StringBuilder();
                    message.Append(IsImporting ? "Recalling" : "Saving");
                    message.Append("... (");
                    // "P0" formats the fraction as a whole percentage, for example 250 of 1000
                    // samples gives "25 %" in the current culture.
                    message.Append((numberOfWrittenSamples / (double)NumberOfSamplesToWrite).ToString("P0"));
                    message.Append(" complete)");

                    _messageService.PostPopupAdvisoryMsg(message.ToString());

                    _nextProgressUpdateTickCount = tickCount + 2000; // update every 2 second
                }
            }

            private IMessageService _messageService = InstrumentServiceProvider.GetService<IMessageService>();
            private long _nextProgressUpdateTickCount;
        }

        // Represents recording which is stored on MAC.
        private class MacData : RecordingData
        {
            public MacData(PulseMeasurement measurement)
            {
                _measurement = measurement;
            }

            /// <summary>
            /// When true, samples, sample count and tags are cut to the playback window given by
            /// WindowPosition and WindowLength, both in seconds from the start of the recording.
            /// </summary>
            public bool IsPartialData { get; set; }
            public double WindowPosition { get; set; }
            public double WindowLength { get; set; }

            /// <summary>
            /// MacData can only act as a source: every setter, OpenWrite and Write throw.
            /// </summary>
            public override bool CanWrite
            {
                get { return false; }
            }

            public override double CenterFrequency
            {
                // Header values come straight from the Mac each time, so they always reflect the
                // current acquisition.
                get { return ((MacIQMeasBase)_measurement.Mac).CenterFrequency; }
                set { throw new InvalidOperationException(); }
            }

            public override double SampleInterval
            {
                get { return ((MacIQMeasBase)_measurement.Mac).SampleInterval; }
                set { throw new InvalidOperationException(); }
            }

            public override double SegmentPreTrigger
            {
                // The Mac gate-start trigger delay with its sign reversed.
                get { return -_measurement.Mac.GateStartTriggerDelay; }
                protected set { throw new InvalidOperationException(); }
            }

            public override SegmentedCaptureTagBuffer[] Tags
            {
                // Computed on each access, trimmed and rebased when IsPartialData is set.
                get { return GetTags(); }
                protected set { throw new InvalidOperationException(); }
            }

            /// <summary>
            /// Nothing to open or close: data is pulled from the Mac on demand.
            /// </summary>
            public override void Close()
            {
            }

            public override void OpenRead(string path)
            {
            }

            public override void OpenWrite(string path)
            {
                throw new InvalidOperationException();
            }

            /// <summary>
            /// In partial mode the whole Mac recording is still streamed, but only samples whose
            /// index falls within the inclusive start/stop range reach readAction. If the recording
            /// runs out before stopSampleIndex, zero pairs are appended so the output count equals
            /// GetNumberOfSamples. For example start 100, stop 199 and only 150 stored samples give
            /// 50 real pairs plus 50 zero pairs.
            /// </summary>
            public override void ReadData(Action<float, float> readAction)
            {
                if (IsPartialData)
                {
                    long startSampleIndex, stopSampleIndex;
                    GetStartStopSampleIndexes(out startSampleIndex, out stopSampleIndex);

                    long sampleIndex = 0;
                    long outputSampleCount = 0;
                    _measurement.Mac.ReadAllData((i, q) =>
                        {
                            if (startSampleIndex <= sampleIndex && sampleIndex <= stopSampleIndex)
                            {
                                readAction.Invoke(i, q);
                                ++outputSampleCount;
                            }
                            ++sampleIndex;
                        });

                    // Inclusive range, hence the + 1.
                    long expectedOutputSampleCount = (stopSampleIndex - startSampleIndex) + 1;
                    if (outputSampleCount < expectedOutputSampleCount)
                    {
                        int padding = (int)(expectedOutputSampleCount - outputSampleCount);
                        for (int i = 0; i < padding; ++i)
                            readAction.Invoke(0, 0);
                    }
                }
                else
                {
                    // Full export forwards every stored sample without filtering.
                    _measurement.Mac.ReadAllData(readAction);
                }
            }

            public override void ReadHeaders()
            {
            }

            public override void Write(RecordingData source)
            {
                throw new InvalidOperationException();
            }

            /// <summary>
            /// Inclusive length of the selected range, so stop 999 and start 0 give 1000; values
            /// beyond int range raise OverflowException, which DoExport handles.
            /// </summary>
            public override int GetNumberOfSamples()
            {
                long startIndex, stopIndex;
                GetStartStopSampleIndexes(out startIndex, out stopIndex);

                return checked((int)(stopIndex - startIndex + 1));
            }

            /// <summary>
            /// Chooses the sample range to export. Gated data uses segment boundaries: the segments
            /// overlapping the playback window when partial, or first start to last end otherwise.
            /// Ungated data uses the window converted to samples when partial, or 0 to RecordPoints
            /// - 1 otherwise.
            /// </summary>
            private void GetStartStopSampleIndexes(out long startIndex, out long stopIndex)
            {
                // Tags are considered only when the Mac reports a gated capture.
                var tags = _measurement.Mac.IsGatedCapture ? _measurement.Mac.GateInfo : null;

                if (IsPartialData)
                {
                    if (tags != null && tags.Length > 0)
                    {
                        int startSegmentIndex, stopSegmentIndex;
                        // Throws when no segment overlaps the playback window.
                        if (!TryGetPlaybackStartStopSegmentIndexes(out startSegmentIndex, out stopSegmentIndex, tags))
                            throw new Exception("Segment not found");

                        startIndex = tags[startSegmentIndex].StartSample;
                        stopIndex = tags[stopSegmentIndex].EndSample;
                    }
                    else
                    {
                        startIndex = GetPlaybackStartTimeInSamples();
                        stopIndex = GetPlaybackStopTimeInSamples();
                    }
                }
                else
                {
                    if (tags != null && tags.Length > 0)
                    {
                        startIndex = tags.First().StartSample;
                        stopIndex = tags.Last().EndSample;
                    }
                    else
                    {
                        startIndex = 0;
                        stopIndex = _measurement.Mac.RecordPoints - 1;
                    }
                }
            }

            private SegmentedCaptureTagBuffer[] GetTags()
            {
                if (!_measurement.Mac.IsGatedCapture)
                    return null;

                var tags = _measurement.Mac.GateInfo;
                if (tags == null)
                    return null;

                if (IsPartialData)
                {
                    int startSegmentIndex, stopSegmentIndex;
                    if (!TryGetPlaybackStartStopSegmentIndexes(out startSegmentIndex, out stopSegmentIndex, tags))
                        throw new Exception("Segment not found");

                    // Selected segments are shifted so the first one starts at sample 0, matching
                    // the trimmed stream from ReadData. Segments at 3000..3999 and 5000..5999
                    // become 0..999 and 2000..2999; trigger times are kept unchanged.
                    var startSampleIndex = tags[startSegmentIndex].StartSample;
                    var convertedTags = new List<SegmentedCaptureTagBuffer>();
                    for (int i = startSegmentIndex; i <= stopSegmentIndex; ++i)
                    {
                        var tag = new SegmentedCaptureTagBuffer()
                        {
                            TriggerTime = tags[i].TriggerTime,
                            StartSample = tags[i].StartSample - startSampleIndex,
                            EndSample = tags[i].EndSample - startSampleIndex,
                        };
                        convertedTags.Add(tag);
                    }
                    return convertedTags.ToArray();
                }
                else
                {
                    // The Mac's own array is handed out as is.
                    return tags;
                }
            }

            /// <summary>
            /// Finds the first and last segments that overlap the playback window, all in sample
            /// units. A segment's start is its trigger time minus the pre-trigger in samples, and
            /// its end is that plus EndSample - StartSample. Start is the first segment ending at
            /// or after the window start; stop is the last segment starting at or before the window
            /// end. Returns false, with both indexes -1 or with start after stop, when no segment
            /// qualifies.
            /// </summary>
            private bool TryGetPlaybackStartStopSegmentIndexes(out int startIndex, out int stopIndex, SegmentedCaptureTagBuffer[] tags)
            {
                var playbackStart = GetPlaybackStartTimeInSamples();
                var playbackStop = GetPlaybackStopTimeInSamples();
                // Converts the pre-trigger time to samples, truncating toward zero.
                var segmentPreTrigger = (long)(SegmentPreTrigger / SampleInterval);

                int? startIndex1 = null;
                int? stopIndex1 = null;
                for (int i = 0; i < tags.Length; ++i)
                {
                    // Example: window 0..5000 samples, zero pre-trigger, segment 0 with trigger
                    // 1000 and length 500 spans 1000..1500, segment 1 starts at 6000; start = 0 (0
                    // ≤ 1500), stop = 0 because 6000 > 5000.
                    var triggerTime = tags[i].TriggerTime - segmentPreTrigger;
                    var stopTime = triggerTime + (tags[i].EndSample - tags[i].StartSample);

                    // start index
                    if (playbackStart <= stopTime && startIndex1 == null)
                        startIndex1 = i;

                    // stop index
                    if (triggerTime <= playbackStop)
                        stopIndex1 = i;
                }

                if (startIndex1 != null && stopIndex1 != null)
                {
                    startIndex = startIndex1.Value;
                    stopIndex = stopIndex1.Value;
                    // A window falling entirely in a gap between segments can give start after
                    // stop, which counts as not found.
                    return (startIndex <= stopIndex);
                }

                startIndex = stopIndex = -1;
                return false;
            }

            /// <summary>
            /// Truncating conversion: WindowPosition 1.5e-3 s at 1e-6 s per sample gives sample
            /// 1500.
            /// </summary>
            private long GetPlaybackStartTimeInSamples()
            {
                return (long)(WindowPosition / SampleInterval);
            }

            private long GetPlaybackStopTimeInSamples()
            {
                // End of the window in samples, also truncated: position 1.5e-3 s plus length 1e-3
                // s at 1e-6 s gives 2500.
                return (long)((WindowPosition + WindowLength) / SampleInterval);
            }

            private readonly PulseMeasurement _measurement;
        }

        /// <summary>
        /// Text format: an optional "Segments, Count = N" line, N lines of "start, end,
        /// triggerTimeSeconds", then one "i, q" line per sample, all using invariant culture.
        /// </summary>
        private class CsvFile : RecordingData
        {
            public override void Close()
            {
                if (_writer != null)
                {
                    _writer.Close();
                    _writer = null;
                }
            }

            /// <summary>
            /// Only remembers the path; ReadHeaders and ReadData each open their own reader.
            /// </summary>
            public override void OpenRead(string path)
            {
                _readFilePath = path;
            }

            public override void OpenWrite(string path)
            {
                Close();
                _writer = new StreamWriter(path);
            }

            /// <summary>
            /// Streams samples from the file and caches the count. When the first line is a
            /// Segments header, it and the N segment lines are skipped; otherwise the first line is
            /// already a sample and is parsed before the loop.
            /// </summary>
            public override void ReadData(Action<float, float> readAction)
            {
                using (var reader = new StreamReader(_readFilePath))
                {
                    var line = reader.ReadLine();

                    // Returns -1 when the first line is not a Segments header, which makes the
                    // loop below do nothing.
                    int numberOfSegments = ReadNumberOfSegments(line);
                    for (int i = 0; i < numberOfSegments; ++i)
                    {
                        line = reader.ReadLine();
                        if (line == null)
                            break;
                    }

                    int sampleCount = 0;
                    if (numberOfSegments < 0)
                    {
                        ParseData(line, readAction);
                        ++sampleCount;
                    }

                    // Each remaining line yields exactly one pair, malformed or not, so the sample
                    // count equals the number of data lines.
                    while ((line = reader.ReadLine()) != null)
                    {
                        ParseData(line, readAction);
                        ++sampleCount;
                    }

                    NumberOfReadSamples = sampleCount;
                }
            }

            /// <summary>
            /// A line must be exactly two numbers separated by ", ". Anything else yields a NaN
            /// pair instead of being dropped, keeping later samples at their positions.
            /// </summary>
            private void ParseData(string line, Action<float, float> readAction)
            {
                float i, q;
                var elements = line.Split(new[] { ", " }, StringSplitOptions.None);
                if (elements.Length != 2 || !float.TryParse(elements[0], NumberStyles.Float, CultureInfo.InvariantCulture, out i) || !float.TryParse(elements[1], NumberStyles.Float, CultureInfo.InvariantCulture, out q))
                {
                    i = float.NaN;
                    q = float.NaN;
                }
                readAction.Invoke(i, q);
            }

            /// <summary>
            /// Reads the segment table only; a missing or malformed header gives an empty Tags
            /// array rather than null. Segment lines that fail to parse leave an all-zero tag in
            /// their slot.
            /// </summary>
            public override void ReadHeaders()
            {
                using (var reader = new StreamReader(_readFilePath))
                {
                    int numberOfSegments = Math.Max(0, ReadNumberOfSegments(reader.ReadLine()));
                    Tags = new SegmentedCaptureTagBuffer[numberOfSegments];

                    for(int i = 0; i < numberOfSegments; ++i)
                    {
                        var tag = new SegmentedCaptureTagBuffer();
                        Tags[i] = tag;

                        var line = reader.ReadLine();
                        if (line == null)
                            break;

                        // Splits on commas and spaces with empty entries removed, so "0, 999,
                        // 0.002" gives three fields.
                        var elements = line.Split(new [] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        int startSample, endSample;
                        double triggerTime;
                        if (elements.Length == 3 && int.TryParse(elements[0], out startSample) && int.TryParse(elements[1], out endSample) && double.TryParse(elements[2], NumberStyles.Float, CultureInfo.InvariantCulture, out triggerTime))
                        {
                            tag.StartSample = startSample;
                            tag.EndSample = endSample;
                            // Trigger time is stored in seconds and converted to samples with the
                            // current SampleInterval, so 0.002 s at 1e-6 s becomes 2000;
                            // SampleInterval must be set beforehand.
                            tag.TriggerTime = (long)(triggerTime / SampleInterval);
                        }
                    }
                }
            }

            /// <summary>
            /// Uses the last space-separated token of a line starting with "Segments": "Segments,
            /// Count = 3" gives 3. A missing line, a different first word or a non-numeric token
            /// gives -1.
            /// </summary>
            int ReadNumberOfSegments(string line)
            {
                if (line == null || !line.StartsWith("Segments"))
                    return -1;

                int value;
                return int.TryParse(line.Split(' ').Last(), out value) ? value : -1;
            }

            /// <summary>
            /// Writes the segment table when the source has tags, then every sample as one line.
            /// Trigger times go out in seconds to match what ReadHeaders expects.
            /// </summary>
            public override void Write(RecordingData source)
            {
                if (_writer == null)
                    throw new InvalidOperationException();

                source.ReadHeaders();

                if (source.Tags != null)
                {
                    _writer.WriteLine("Segments, Count = " + ConvertToString(source.Tags.Length));
                    foreach (var tag in source.Tags)
                    {
                        _writer.Write(ConvertToString(tag.StartSample));
                        _writer.Write(", ");
                        _writer.Write(ConvertToString(tag.EndSample));
                        _writer.Write(", ");
                        // Samples are converted to seconds and written as float, so very long
                        // times lose precision.
                        _writer.Write(ConvertToString((float)(tag.TriggerTime * source.SampleInterval)));
                        _writer.WriteLine();
                    }
                }

                var hasGate = (source.Tags != null && source.Tags.Length > 0);
                // For gated sources the expected total is the last segment's EndSample + 1;
                // otherwise it is the source's own count, which may mean an extra counting pass
                // over the source.
                NumberOfSamplesToWrite = hasGate ? source.Tags.Last().EndSample + 1 : source.GetNumberOfSamples();

                int sampleCount = 0;
                source.ReadData((i, q) =>
                {
                    _writer.WriteLine(ConvertToString(i) + ", " + ConvertToString(q));
                    ReportWriteProgress(++sampleCount);
                });
            }

            /// <summary>
            /// "D" writes plain digits with no grouping, independent of culture.
            /// </summary>
            private static string ConvertToString(int value)
            {
                return value.ToString("D", CultureInfo.InvariantCulture);
            }

            private static string ConvertToString(float value)
            {
                return value.ToString(CultureInfo.InvariantCulture);
            }

            private string _readFilePath;
            private StreamWriter _writer;
        }

        /// <summary>
        /// Binary layout read and written here: a 16-character title, an 8-byte length and two
        /// 24-byte items for centre frequency and sample interval, then a length-prefixed segment
        /// table of three 8-byte values per segment, then a byte-length prefix followed by float I,
        /// float Q per sample.
        /// </summary>
        private class BinaryFile : RecordingData
        {
            public override void Close()
            {
                if (_reader != null)
                {
                    _reader.Close();
                    _reader = null;
                }
                if (_writer != null)
                {
                    _writer.Close();
                    _writer = null;
                }
            }

            public override void OpenRead(string path)
            {
                Close();
                // Opening read or write closes any previous stream first, so one instance never
                // holds both.
                _reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read));
            }

            public override void OpenWrite(string path)
            {
                Close();
                _writer = new BinaryWriter(new FileStream(path, FileMode.Create));
            }

            /// <summary>
            /// Rewinds and skips all header sections on every call, so it can run after
            /// ReadHeaders. The length prefix counts bytes; dividing by 8 gives pairs of 4-byte
            /// floats, for example 8000 bytes give 1000 samples.
            /// </summary>
            public override void ReadData(Action<float, float> readAction)
            {
                if (_reader == null)
                    throw new InvalidOperationException();

                _reader.BaseStream.Seek(0, SeekOrigin.Begin);
                RecordingFileReader.SkipHeader(_reader);
                RecordingFileReader.SkipMiscItems(_reader);
                RecordingFileReader.SkipSegmentInfos(_reader);

                int sampleCount = 0;
                var size = _reader.ReadInt64() / 8;
                for (long i = 0; i < size; ++i)
                {
                    readAction.Invoke(_reader.ReadSingle(), _reader.ReadSingle());
                    ++sampleCount;
                }

                NumberOfReadSamples = sampleCount;
            }

            /// <summary>
            /// Misc items are looked up by name and only overwrite the current values when present,
            /// keeping any defaults set by the caller.
            /// </summary>
            public override void ReadHeaders()
            {
                if (_reader == null)
                    throw new InvalidOperationException();

                _reader.BaseStream.Seek(0, SeekOrigin.Begin);
                RecordingFileReader.SkipHeader(_reader);

                var miscItems = RecordingFileReader.ReadMiscItems(_reader);

                double centerFrequency;
                if (miscItems.TryGetValue("CenterFrequency", out centerFrequency))
                    CenterFrequency = centerFrequency;

                double sampleInterval;
                if (miscItems.TryGetValue("SampleInterval", out sampleInterval))
                    SampleInterval = sampleInterval;

                Tags = RecordingFileReader.ReadSegmentInfo(_reader);
            }

            /// <summary>
            /// Writes headers from the source, then streams the samples. Each item is a
            /// 16-character name followed by an 8-byte double, hence the 48-byte length for the two
            /// items.
            /// </summary>
            public override void Write(RecordingData source)
            {
                if (_writer == null)
                    throw new InvalidOperationException();

                source.ReadHeaders();
                // BinaryWriter writes the char array through its encoding; for these ASCII names
                // padded with NUL that is one byte per character.
                _writer.Write(CreateFixedLengthCharArray("XA Recording", 16));
                _writer.Write(48L);

                _writer.Write(CreateFixedLengthCharArray("CenterFrequency", 16));
                _writer.Write(source.CenterFrequency);

                _writer.Write(CreateFixedLengthCharArray("SampleInterval", 16));
                _writer.Write(source.SampleInterval);

                var hasGate = (source.Tags != null && source.Tags.Length > 0);
                var numberOfSegments = hasGate ? source.Tags.Length : 0;
                // Segment section length in bytes: three 8-byte values per segment, so 4 segments
                // give 96; ungated sources write 0 and no entries.
                _writer.Write(24L * numberOfSegments);

                for (int i = 0; i < numberOfSegments; ++i)
                {
                    _writer.Write((long)source.Tags[i].StartSample);
                    _writer.Write((long)source.Tags[i].EndSample);
                    _writer.Write(source.Tags[i].TriggerTime);
                }

                NumberOfSamplesToWrite = hasGate ? source.Tags.Last().EndSample + 1 : source.GetNumberOfSamples();
                // Byte length of the sample section, eight bytes per pair: 1000 samples give 8000,
                // which ReadData later divides back by 8.
                _writer.Write(8L * NumberOfSamplesToWrite);

                int sampleCount = 0;
                source.ReadData((i, q) =>
                {
                    _writer.Write(i);
                    _writer.Write(q);

                    ReportWriteProgress(++sampleCount);
                });
            }

            /// <summary>
            /// Pads with NUL characters or truncates to length: "SampleInterval" (14 chars) gets
            /// two NULs at 16; an empty source yields all NULs.
            /// </summary>
            private static char[] CreateFixedLengthCharArray(string source, int length)
            {
                var array = new char[length];
                var copyLength = Math.Min(source.Length, length);
                if (copyLength > 0)
                    Array.Copy(source.ToCharArray(), array, copyLength);

                return array;
            }

            private BinaryReader _reader;
            private BinaryWriter _writer;
        }

        /// <summary>
        /// MATLAB file holding CenterFrequency and SampleInterval doubles, an optional SegmentTable
        /// struct of per-segment arrays, and a Segments cell array with one complex double array
        /// per segment named seg0, seg1 and so on.
        /// </summary>
        private class MatlabFile : RecordingData
        {
            public override void Close()
            {
                if (_reader != null)
                {
                    _reader.Close();
                    _reader = null;
                }
                if (_writer != null)
                {
                    _writer.Close();
                    _writer = null;
                }
            }

            public override void OpenRead(string path)
            {
                Close();
                _reader = new MatlabFileReader();
                _reader.Open(path);
            }

            public override void OpenWrite(string path)
            {
                Close();
                _writer = new MatlabFileWriter();
                _writer.Open(path);
            }

            /// <summary>
            /// Streams only the Segments variable; the reader calls ComplexDataReadAction for every
            /// complex element, which is narrowed to float before being passed on. The callback is
            /// removed afterwards so later reads do not forward data.
            /// </summary>
            public override void ReadData(Action<float, float> action)
            {
                if (_reader == null)
                    throw new InvalidOperationException();

                int numberOfReadSamples = 0;
                _reader.ComplexDataReadAction = (i, q) =>
                {
                    ++numberOfReadSamples;
                    action.Invoke(Convert.ToSingle(i), Convert.ToSingle(q));
                };
                NumberOfReadSamples = numberOfReadSamples;

                _reader.ReadData(new[] { SegmentsName });

                _reader.ComplexDataReadAction = null;
            }

            /// <summary>
            /// Reads the variable size table first and rejects files lacking any of the three
            /// required variables. All variables except the bulk Segments data are then loaded and
            /// applied; a null result leaves the header values unchanged.
            /// </summary>
            public override void ReadHeaders()
            {
                if (_reader == null)
                    throw new InvalidOperationException();

                // includes sizes of name items.
                _sizeData = _reader.ReadSize();

                if (!_sizeData.Keys.Contains(CenterFrequencyName) || !_sizeData.Keys.Contains(SampleIntervalName) || !_sizeData.Keys.Contains(SegmentsName))
                    throw new InvalidDataException();

                var valueData = _reader.ReadData(_sizeData.Keys.Where(key => key != SegmentsName).ToArray());
                if (valueData == null)
                    return;

                if (valueData.ContainsKey(CenterFrequencyName))
                    CenterFrequency = (double)valueData[CenterFrequencyName];

                if (valueData.ContainsKey(SampleIntervalName))
                    SampleInterval = (double)valueData[SampleIntervalName];

                if (valueData.ContainsKey(SegmentTableName))
                    DeserializeTags((Dictionary<string, object>)valueData[SegmentTableName]);
            }

            /// <summary>
            /// SegmentTable arrives as a map from field name to an array with one value per
            /// segment. The segment count is taken from StartSample, and each writable
            /// SegmentedCaptureTagBuffer property whose name appears in the map is filled element
            /// by element via reflection.
            /// </summary>
            private void DeserializeTags(Dictionary<string, object> propertyValues)
            {
                var length = ((Array)propertyValues["StartSample"]).Length;    // peek length
                Tags = Enumerable.Range(0, length).Select(_ => new SegmentedCaptureTagBuffer()).ToArray();

                var properties = typeof(SegmentedCaptureTagBuffer).GetProperties();
                foreach(var property in properties)
                {
                    if (propertyValues.ContainsKey(property.Name) && property.CanWrite)
                    {
                        var propertyValue = (Array)propertyValues[property.Name];
                        for (int i = 0; i < length; ++ i)
                            property.SetValue(Tags[i], propertyValue.GetValue(i), null);
                    }
                }
            }

            /// <summary>
            /// Order of fallbacks: the count cached by ReadData, then the last segment's EndSample
            /// + 1, then a value computed from the size recorded for Segments; headers are read on
            /// demand if needed.
            /// </summary>
            public override int GetNumberOfSamples()
            {
                if (NumberOfReadSamples > 0)
                    return NumberOfReadSamples;

                if (_sizeData == null)
                    ReadHeaders();

                if (Tags != null && Tags.Length > 0)
                    return Tags.Last().EndSample + 1;

                return (int)((_sizeData[SegmentsName] - 120) / 16);
            }

            #region Matrix Lab

            /// <summary>
            /// Fails unless the source can be read. Header doubles and the segment table are
            /// written first, then a cell array whose arrays are started as the sample stream
            /// reaches each segment's StartSample.
            /// </summary>
            public override void Write(RecordingData source)
            {
                if (_writer == null)
                    throw new InvalidOperationException();

                if (!source.CanRead)
                    throw new ArgumentException();

                source.ReadHeaders();
                _writer.WriteDouble(CenterFrequencyName, source.CenterFrequency);
                _writer.WriteDouble(SampleIntervalName, source.SampleInterval);

                var isSegmentedCapture = source.Tags != null && source.Tags.Length > 0;
                if (isSegmentedCapture)
                    _writer.WriteStruct(SegmentTableName, source.Tags, true, false);

                // Ungated sources are written as a single array holding every sample.
                NumberOfSamplesToWrite = isSegmentedCapture ? source.Tags.Last().EndSample + 1 : source.GetNumberOfSamples();
                int numberOfSegments = isSegmentedCapture ? source.Tags.Length : 1;
                _writer.BeginMatlabCellArray(SegmentsName, numberOfSegments);

                int sampleIndex = 0;
                int segmentIndex = 0;
                // Sample index at which the next array begins; int.MaxValue means no further
                // segment, so the comparison below never matches.
                int nextSegmentStartIndex = (1 < numberOfSegments) ? source.Tags[1].StartSample : int.MaxValue;
                // The first array's length is Tags[0].EndSample + 1, covering every sample up to
                // the end of the first segment. With segments 0..99 and 100..199, seg0 gets 100
                // elements and seg1 starts when sampleIndex reaches 100.
                _writer.BeginComplexDoubleArray(SegmentPrefix + segmentIndex, isSegmentedCapture ? source.Tags[0].EndSample + 1 : NumberOfSamplesToWrite);

                source.ReadData((i, q) =>
                {
                    // sampleIndex still holds the 0-based index of the sample about to be written
                    // here; it is only incremented after the write below.
                    if (sampleIndex == nextSegmentStartIndex)
                    {
                        // Later arrays are sized to their own segment, EndSample - StartSample +
                        // 1, and the following boundary is then looked up.
                        _writer.BeginComplexDoubleArray(SegmentPrefix + (++segmentIndex), source.Tags[segmentIndex].EndSample - source.Tags[segmentIndex].StartSample + 1);
                        nextSegmentStartIndex = ((segmentIndex + 1) < numberOfSegments) ? source.Tags[segmentIndex + 1].StartSample : int.MaxValue;
                    }

                    _writer.WriteComplexDoubleArrayElement(i, q);
                    ReportWriteProgress(++sampleIndex);
                });

                _writer.EndMatlabCellArray();
            }

            private const string CenterFrequencyName = "CenterFrequency";
            private const string SampleIntervalName = "SampleInterval";
            private const string SegmentTableName = "SegmentTable";
            private const string SegmentsName = "Segments";
            private const string SegmentPrefix = "seg";

            private Dictionary<string, uint> _sizeData;

            private MatlabFileReader _reader;
            private MatlabFileWriter _writer;

            #endregion
        }

        /// <summary>
        /// SDF recordings hold equally long segments laid out back to back. Reading pairs an
        /// interleaved float stream into samples; writing pads every segment to the longest one.
        /// </summary>
        private class SdfFile : RecordingData
        {
            #region IO

            public override void Close()
            {
                if (_reader != null)
                {
                    _reader.Dispose();
                    _reader = null;
                }
                if (_writer != null)
                {
                    _writer.Dispose();
                    _writer = null;
                }
            }

            public override void OpenRead(string path)
            {
                Close();
                _reader = new SdfFileReader();
                _reader.Open(path);
            }

            public override void OpenWrite(string path)
            {
                Close();
                _writer = new SdfFileWriter();
                _writer.Open(path);
            }

            #endregion

            #region Read

            public override void ReadData(Action<float, float> readAction)
            {
                if (_reader == null)
                    throw new InvalidOperationException();

                int sampleIndex = 0;
                int numberOfValidSamples = _reader.NumberOfValidSamples;
                int numberOfReadSamples = 0;

                float? previousValue = null;

                _reader.ReadSingleData(_reader.CaptureTimeDataTitle, value =>
                {
                    if (previousValue != null)
                    {
                        if (sampleIndex < numberOfValidSamples)
                        {
                            ++numberOfReadSamples;
                            readAction.Invoke(previousValue.Value, value);
                        }
                        previousValue = null;
                        ++sampleIndex;
                    }
                    else
                    {
                        previousValue = value;
                    }
                });

                NumberOfReadSamples = numberOfReadSamples;
            }

            /// <summary>
            /// When SegmentLength is positive, each segment's trigger time in seconds is its "Seg
            /// Start Times" value plus its "Seg Trig Crtns" correction, and segments are assumed
            /// contiguous.
            /// </summary>
            public override void ReadHeaders()
            {
                if (_reader == null)
                    throw new InvalidOperationException();

                _reader.ReadHeaders();

                CenterFrequency = _reader.CenterFrequency;
                SampleInterval = _reader.SampleInterval;

                if (_reader.SegmentLength > 0)
                {
                    var triggerTimeList = new List<double>();
                    _reader.ReadDoubleData("Seg Start Times", value => triggerTimeList.Add(value));

                    int segmentIndex = 0;
                    // Corrections are added in order to the start times read above; there must be
                    // no more corrections than start times.
                    _reader.ReadSingleData("Seg Trig Crtns", value => { triggerTimeList[segmentIndex++] += value; });

                    int numberOfSegments = triggerTimeList.Count;
                    var segmentLength = (int)_reader.SegmentLength;
                    // Segment i spans i*L .. (i+1)*L - 1; with L = 1000 segment 2 covers
                    // 2000..2999. Trigger times are converted from seconds to samples by
                    // truncation.
                    Tags = Enumerable.Range(0, numberOfSegments).Select(i => new SegmentedCaptureTagBuffer()
                    {
                        StartSample = i * segmentLength,
                        EndSample = (i + 1) * segmentLength - 1,
                        TriggerTime = (long)(triggerTimeList[i] / SampleInterval),
                    }).ToArray();
                }
                else
                {
                    Tags = null;
                }

                // Lets GetNumberOfSamples avoid reading headers again.
                _headersRead = true;
            }

            /// <summary>
            /// Falls back to the reader's count of valid samples, reading headers first if needed.
            /// </summary>
            public override int GetNumberOfSamples()
            {
                if (NumberOfReadSamples > 0)
                    return NumberOfReadSamples;

                if (!_headersRead)
                    ReadHeaders();

                return _reader.NumberOfValidSamples;
            }
            
            #endregion
            
            #region Write

            /// <summary>
            /// Does not call source.ReadHeaders, so the source's header properties and Tags must
            /// already be valid, as they are for MacData. For gated sources every segment is padded
            /// to the longest one: lengths 100 and 80 give 2 × 100 = 200 samples to write.
            /// </summary>
            public override void Write(RecordingData source)
            {
                // -1 marks an ungated source; CreatePaddingInfos then returns no padding.
                var maxSegmentLength = -1;
                if (source.Tags != null && source.Tags.Length > 0)
                {
                    maxSegmentLength = source.Tags
                        .Select(tag => tag.EndSample - tag.StartSample + 1)
                        .Max();

                    NumberOfSamplesToWrite = maxSegmentLength * source.Tags.Length;
                }
                else
                {
                    NumberOfSamplesToWrite = source.GetNumberOfSamples();
                }

                WriteHeaders(source, NumberOfSamplesToWrite);
                WriteIQData(source, maxSegmentLength);
                WriteSegmentData(source);
            }

            private void WriteHeaders(RecordingData source, int numberOfSamples)
            {
                _writer.NumberOfSamples = numberOfSamples;
                // -1 flags an ungated recording; an empty tag array gives 0. WriteSegmentData
                // writes nothing for either.
                _writer.NumberOfSegments = (source.Tags != null) ? source.Tags.Length : -1;
                _writer.CenterFrequency = source.CenterFrequency;
                _writer.SampleInterval = source.SampleInterval;
                _writer.Timestamp = DateTime.Now;

                _writer.WriteHeaders();
            }

            /// <summary>
            /// Writes each sample as two floats and, right after the last sample of a short
            /// segment, inserts zero pairs up to maxSegmentLength. The writer finishes with
            /// WriteIQDataPadding.
            /// </summary>
            private void WriteIQData(RecordingData source, int maxSegmentLength)
            {
                // If a segment is shorter than maxSegmentLength, fill in the segment with 0 after the end of the actual data.
                var paddingInfos = CreatePaddingInfos(source.Tags, maxSegmentLength);
                int nextPaddingSampleNumber, nextNumberOfPaddingSamples;
                // The pending padding entry is kept in two locals so each sample needs only one
                // comparison.
                GetNextPadding(paddingInfos, out nextPaddingSampleNumber, out nextNumberOfPaddingSamples);

                int sampleCount = 0;
                source.ReadData((i, q) =>
                {
                    _writer.WriteIQData(i);
                    _writer.WriteIQData(q);

                    ReportWriteProgress(++sampleCount);

                    // sampleCount is the 1-based count after this sample, so it equals EndSample +
                    // 1 exactly when the segment's last sample has been written. For a segment
                    // 100..179 with length 100 to fill, 20 zero pairs follow sample 180.
                    if (sampleCount == nextPaddingSampleNumber)
                    {
                        for (int j = 0; j < nextNumberOfPaddingSamples; ++j)
                        {
                            _writer.WriteIQData(0.0f); // i
                            _writer.WriteIQData(0.0f); // q
                        }
                        // Entries are kept in tag order, so the head of the list is always the
                        // next boundary in the stream.
                        paddingInfos.RemoveAt(0);
                        GetNextPadding(paddingInfos, out nextPaddingSampleNumber, out nextNumberOfPaddingSamples);
                    }
                });

                _writer.WriteIQDataPadding();
            }

            /// <summary>
            /// Produces (sample count after which to pad, number of zero pairs) for each segment
            /// shorter than maxSegmentLength, in tag order. Segments already at full length add no
            /// entry.
            /// </summary>
            private static IList<Tuple<int, int>> CreatePaddingInfos(SegmentedCaptureTagBuffer[] tags, int maxSegmentLength)
            {
                var list = new List<Tuple<int, int>>();
                if (tags == null || tags.Length == 0)
                    return list;

                foreach (var tag in tags)
                {
                    // Example: maxSegmentLength 100 and tag 100..179 (80 samples) give the entry
                    // (180, 20).
                    var numberOfPaddingSamples = maxSegmentLength - (tag.EndSample - tag.StartSample + 1);
                    if (numberOfPaddingSamples > 0)
                        list.Add(new Tuple<int, int>(tag.EndSample + 1, numberOfPaddingSamples));
                }
                return list;
            }

            private static void GetNextPadding(IList<Tuple<int, int>> list, out int nextPaddingSampleNumber, out int nextNumberOfPaddingSamples)
            {
                if (list.Count > 0)
                {
                    nextPaddingSampleNumber = list[0].Item1;
                    nextNumberOfPaddingSamples = list[0].Item2;
                }
                else
                {
                    // -1 can never equal the 1-based sample count, so no padding happens once the
                    // list is empty.
                    nextPaddingSampleNumber = -1;
                    nextNumberOfPaddingSamples = 0;
                }
            }

            /// <summary>
            /// For each segment, writes its start time in seconds (trigger time in seconds minus
            /// SegmentPreTrigger), then two series of zeros of the same length.
            /// </summary>
            private void WriteSegmentData(RecordingData source)
            {
                if (_writer.NumberOfSegments <= 0)
                    return;

                // With a 1e-6 s interval, trigger 2000 samples and SegmentPreTrigger -1e-5 s, the
                // value is 0.002 + 0.00001 = 0.00201 s.
                _writer.WriteData(source.Tags.Select(tag => tag.TriggerTime * source.SampleInterval - source.SegmentPreTrigger));
                _writer.WriteData(Enumerable.Range(1, _writer.NumberOfSegments).Select(_ => 0.0f));
                _writer.WriteData(Enumerable.Range(1, _writer.NumberOfSegments).Select(_ => 0.0f));
            }

            #endregion

            private SdfFileReader _reader;
            private SdfFileWriter _writer;
            private bool _headersRead;
        }

        /// <summary>
        /// HDF5 recording stored as named keys: single-element NumberOfSamples, CenterFrequency and
        /// SampleInterval; StartSample, EndSample and TriggerTime arrays for gated data; and I/Q
        /// data split into blocks IQData0, IQData1 and so on.
        /// </summary>
        private class Hdf5File : RecordingData
        {
            #region IO

            /// <summary>
            /// Resets read and write state together, so one instance is either reading or writing.
            /// </summary>
            public override void Close()
            {
                if (_fileData != null)
                {
                    _fileData.FileClose();
                    _fileData = null;
                }
                _readState = null;
                _isOpendWrite = false;
                _writeFilePath = null;
            }

            public override void OpenRead(string path)
            {
                Close();
                CreateFileData();

                // The file is read into an IState in one call; from then on only _readState is
                // used. If the result is not an IState, ReadHeaders and ReadData throw
                // InvalidOperationException.
                _readState = _fileData.Read(path) as IState;
                _fileData = null;
            }

            /// <summary>
            /// Opens the file for writing; _isOpendWrite lets Write refuse to run without an open
            /// file.
            /// </summary>
            public override void OpenWrite(string path)
            {
                Close();
                CreateFileData();

                _fileData.FileOpen(path, true);
                _isOpendWrite = true;
                _writeFilePath = path;
            }

            private void CreateFileData()
            {
                using (new Context())
                {
                    _fileData = new VsaFileDataHdf5Class();
                }
            }

            #endregion

            #region Read

            /// <summary>
            /// Flattens the blocks in key order; each block holds interleaved I, Q floats, so a
            /// 16384-float block yields 8192 samples.
            /// </summary>
            public override void ReadData(Action<float, float> readAction)
            {
                if (_readState == null)
                    throw new InvalidOperationException();

                int numberOfReadSamples = 0;
                foreach (var data in GetIQDataArrays())
                {
                    var length = data.Length / 2;
                    for (int i = 0; i < length; ++i)
                    {
                        ++numberOfReadSamples;
                        readAction.Invoke(data[i * 2], data[i * 2 + 1]);
                    }
                }
                NumberOfReadSamples = numberOfReadSamples;
            }

            /// <summary>
            /// Yields IQData0, IQData1 and so on, stopping at the first missing key, so blocks must
            /// be numbered without gaps.
            /// </summary>
            private IEnumerable<float[]> GetIQDataArrays()
            {
                System.Diagnostics.Debug.Assert(_readState != null);

                int blockIndex = 0;
                string key;
                while (_readState.Exists(key = GetIQDataKey(blockIndex++)))
                {
                    yield return (float[])_readState[key];
                }
            }

            public override void ReadHeaders()
            {
                if (_readState == null)
                    throw new InvalidOperationException();

                if (_readState.Exists(CenterFrequencyKey))
                    CenterFrequency = (double)_readState[CenterFrequencyKey];

                if (_readState.Exists(SampleIntervalKey))
                    SampleInterval = (double)_readState[SampleIntervalKey];

                // The presence of StartSample marks gated data. The segment count is the shortest
                // of the three arrays, and trigger times in seconds are rounded to the nearest
                // sample: 0.002 s at 1e-6 s gives 2000.
                if (_readState.Exists(StartSampleKey))
                {
                    var startSampleData = (int[])_readState[StartSampleKey];
                    var endSampleData = (int[])_readState[EndSampleKey];
                    var triggerTimeData = (double[])_readState[TriggerTimeKey];

                    var segmentCount = Math.Min(startSampleData.Length, endSampleData.Length);
                    segmentCount = Math.Min(segmentCount, triggerTimeData.Length);
                    Tags = Enumerable.Range(0, segmentCount).Select(segmentIndex => new SegmentedCaptureTagBuffer()
                    {
                        StartSample = startSampleData[segmentIndex],
                        EndSample = endSampleData[segmentIndex],
                        TriggerTime = ConvertToSampleIndex(triggerTimeData[segmentIndex], SampleInterval),
                    }).ToArray();
                }
                else
                {
                    Tags = null;
                }
            }

            /// <summary>
            /// Without a cached count, reads every block only to sum their sample counts.
            /// </summary>
            public override int GetNumberOfSamples()
            {
                if (NumberOfReadSamples > 0)
                    return NumberOfReadSamples;

                return GetIQDataArrays().Select(data => data.Length / 2).Sum();
            }

            #endregion

            #region Write

            /// <summary>
            /// Requires an open writer and a readable source. Scalar headers are written first,
            /// tags only for gated sources, then the sample blocks.
            /// </summary>
            public override void Write(RecordingData source)
            {
                if (!_isOpendWrite)
                    throw new InvalidOperationException();

                if (!source.CanRead)
                    throw new ArgumentException();

                source.ReadHeaders();

                // Stores the source's total sample count, which may mean a full counting pass over
                // the source.
                WriteData(NumberOfSamplesKey, source.GetNumberOfSamples());
                WriteData(CenterFrequencyKey, source.CenterFrequency);
                WriteData(SampleIntervalKey, source.SampleInterval);

                var hasTags = source.Tags != null && source.Tags.Length > 0;
                if (hasTags)
                    WriteTags(source);

                WriteIQData(source, hasTags);
            }

            private void WriteTags(RecordingData source)
            {
                WriteData(StartSampleKey, source.Tags.Select(tag => tag.StartSample).ToArray());
                WriteData(EndSampleKey, source.Tags.Select(tag => tag.EndSample).ToArray());
                // Trigger times are stored in seconds and converted back to samples by
                // ReadHeaders.
                WriteData(TriggerTimeKey, source.Tags.Select(tag => ConvertToTime(tag.TriggerTime, source.SampleInterval)).ToArray());
            }

            /// <summary>
            /// Counted in floats, not samples: each block holds up to 8192 I/Q pairs.
            /// </summary>
            private const int BlockSize = 16384;
            /// <summary>
            /// Samples are buffered and written a block at a time. A block is flushed only when the
            /// next pair arrives, so 10000 samples give IQData0 with 16384 floats and IQData1 with
            /// 3616 floats.
            /// </summary>
            private void WriteIQData(RecordingData source, bool isSegmentedCapture)
            {
                NumberOfSamplesToWrite = isSegmentedCapture ? source.Tags.Last().EndSample + 1 : source.GetNumberOfSamples();

                int sampleIndex = 0;
                int blockIndex = 0;
                var blockIQData = new List<float>(BlockSize);
                source.ReadData((i, q) =>
                {
                    if (blockIQData.Count == BlockSize)
                    {
                        WriteData(GetIQDataKey(blockIndex), blockIQData.ToArray());
                        blockIQData.Clear();
                        ++blockIndex;
                    }

                    blockIQData.Add(i);
                    blockIQData.Add(q);

                    ReportWriteProgress(++sampleIndex);
                });

                // The last block is always written, even when empty, so IQData0 exists for an
                // empty recording.
                WriteData(GetIQDataKey(blockIndex), blockIQData.ToArray());
            }

            private static double ConvertToTime(long sampleIndex, double sampleInterval)
            {
                return sampleInterval * sampleIndex;
            }

            /// <summary>
            /// Rounds rather than truncates, so times converted from whole samples come back to the
            /// same sample index.
            /// </summary>
            private static long ConvertToSampleIndex(double time, double sampleInterval)
            {
                return (long)Math.Round(time / sampleInterval);
            }

            private void WriteData(string key, int value)
            {
                WriteData(key, new[] { value });
            }

            private void WriteData(string key, double value)
            {
                WriteData(key, new[] { value });
            }

            /// <summary>
            /// Writes one keyed array, with the VARIANT type derived from its element type. Null
            /// arrays are silently skipped.
            /// </summary>
            private void WriteData(string key, Array value, bool isComplex = false)
            {
                if (value == null)
                    return;

                // For example a double[] maps through TypeCode.Double to VT_R8 and an int[] to
                // VT_I4.
                var variantType = (short)GetVariantType(Type.GetTypeCode(value.GetType().GetElementType()));
                _fileData.WriteKey(key, false, variantType, value.Length, isComplex);
                _fileData.WriteData(value.Length, value);
            }

            /// <summary>
            /// Maps .NET type codes to VARIANT types; any type code not listed maps to VT_EMPTY.
            /// </summary>
            private static VarEnum GetVariantType(TypeCode typeCode)
            {
                switch (typeCode)
                {
                    case TypeCode.Empty: return VarEnum.VT_EMPTY;
                    case TypeCode.Int16: return VarEnum.VT_I2;
                    case TypeCode.Int32: return VarEnum.VT_I4;
                    case TypeCode.Single: return VarEnum.VT_R4;
                    case TypeCode.Double: return VarEnum.VT_R8;
                    case TypeCode.String: return VarEnum.VT_BSTR;
                    case TypeCode.Boolean: return VarEnum.VT_BOOL;

                    default: return VarEnum.VT_EMPTY;
                }
            }

            /// <summary>
            /// Block 0 gives "IQData0", block 12 gives "IQData12"; the reader relies on this same
            /// naming.
            /// </summary>
            private static string GetIQDataKey(int blockIndex)
            {
                return string.Format("{0}{1}", IQDataPrefix, blockIndex);
            }

            #endregion

            #region Key Names

            private const string NumberOfSamplesKey = "NumberOfSamples";
            private const string CenterFrequencyKey = "CenterFrequency";
            private const string SampleIntervalKey = "SampleInterval";

            private const string StartSampleKey = "StartSample";
            private const string EndSampleKey = "EndSample";
            private const string TriggerTimeKey = "TriggerTime";

            private const string IQDataPrefix = "IQData";

            #endregion

            /// <summary>
            /// Live file object; kept only while a write is open.
            /// </summary>
            private VsaFileDataHdf5Class _fileData;
            /// <summary>
            /// Whole file contents after OpenRead; null when not reading.
            /// </summary>
            private IState _readState;
            private bool _isOpendWrite;
            private string _writeFilePath;
        }

        private readonly PulseMeasurement _measurement;
        /// <summary>
        /// Source for every export; its window values are refreshed per export when IsPartialData
        /// is set.
        /// </summary>
        private readonly MacData _macData;

        /// <summary>
        /// Temporary file holding the last imported recording, or empty when none is active.
        /// </summary>
        private string _importedDataFilename;
    }
}
