/*
 * Builds the RTSA metadata lists and exporters that write measurement results to comma-separated
 * text, and turns imported trace metadata back into spectrum settings. RtsaMetaDataCollection
 * reshapes the shared measurement list by key, and the trace, peak-table, spectrogram, density and
 * powergram lists each call the base Initialize first and then edit that result.
 * RtsaMeasResultSerializer builds one exporter per supported result type, then, under two locks,
 * picks one by the GpsaMeasResultType state value and fetches the matching result from the trace
 * adapter. Trace indexes below NUM_SPECTRUM_TRACES are numbered as spectrum traces and the rest
 * are renumbered from 1 as Pvt traces, in export headers, trace names and imported-name checks
 * alike.
 */
using System.Collections.Generic;
using System.Linq;

using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Metadata list for RTSA measurements, built by editing the generic measurement list entry by
    /// entry using its keys.
    /// </summary>
    public class RtsaMetaDataCollection : MeasMetaDataCollection
    {
        public RtsaMetaDataCollection(IDataDictionary data) : base(data)
        {
        }

        /// <summary>
        /// Each edit finds its position by key, so the order matters: an entry must already exist,
        /// under the key the edit uses, when a later step looks it up.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            Remove("Y Axis Units");
            // The index is taken before the insert, so Measurement Type lands directly in front of
            // Result Type.
            var index = IndexOf("Result Type");
            Insert(index, new MetaData("Measurement Type", "RtsaVirtualMeas", DataDictionary, false));
            // The replacement is keyed Acquisition Time, so the lookup two steps below depends on
            // this swap having run first.
            Replace("Sweep Time", new RtsaAcqTimeMetaData(DataDictionary));
            Replace("Swept If Gain", new MetaData("If Gain", "Swept IF Gain", DataDictionary, false));
            // Uses the Acquisition Time key created by the Replace above; run before it, this
            // lookup would not find the entry.
            Insert(IndexOf("Acquisition Time"), new MetaData("Pvt Number of Points", "PvtPoints", DataDictionary, false));
            // These entries are dropped for every RTSA list, including the trace, peak,
            // spectrogram, density and powergram lists derived from this one.
            RemoveRange(new[] { "VBW", "FFT If Gain", "FFT Width", "Sweep Type", "X Axis Scale" });
            // Moves both PreAmp entries together to the position currently held by Phase Noise
            // Optimization.
            MoveRange(IndexOf("Phase Noise Optimization")
                , new[] { "PreAmp State", "PreAmp Band" });
            // Moves External Gain to the position currently held by Attenuation.
            Move(IndexOf("Attenuation"), "External Gain");
            Add(new MetaData("X Axis Units", "Hz"));
            Add(new MetaData("Pvt X Axis Units", "Sec"));
            // Y Axis Units was removed at the start, so this puts the unit entry back at the end
            // of the list, after the X axis unit entries.
            Add(new YUnitMetaData(DataDictionary));
            // Switches RBW Filter to the RTSA filter-shape state key, which the import path maps
            // back through PhysicsTypeRules.MapUItoCommonFftWindow.
            Replace("RBW Filter", new MetaData("RBW Filter", "RtsaRBWShape", DataDictionary, false));
        }
    }

    /// <summary>
    /// Acquisition Time entry that reports whichever sweep time matches the current RTSA
    /// measurement type.
    /// </summary>
    public class RtsaAcqTimeMetaData : MetaData
    {
        #region Fields

        /// <summary>
        /// Read at export time so the choice between Pvt and normal sweep time follows the live
        /// measurement type.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter _measType;

        private Keysight.SA.Data.ITimeParameter _acqTime;

        private Keysight.SA.Data.ITimeParameter _pvtAcqTime;

        #endregion

        /// <summary>
        /// All three parameters are looked up once here and held until Dispose; 0.03 is passed
        /// straight to the base constructor.
        /// </summary>
        public RtsaAcqTimeMetaData(IDataDictionary stateContainer)
            : base("Acquisition Time", 0.03)
        {
            this._measType = stateContainer.SafeGet<Keysight.SA.Data.IEnumParameter>("RtsaVirtualMeas");
            this._acqTime = stateContainer.SafeGet<Keysight.SA.Data.ITimeParameter>("Sweep Time");
            this._pvtAcqTime = stateContainer.SafeGet<Keysight.SA.Data.ITimeParameter>("PvtSweepTime");
        }
        /// <summary>
        /// Always returns a one-element array and ignores indexes, so every requested trace gets
        /// the same acquisition time.
        /// </summary>
        protected override System.Array GetArrayValue(IEnumerable<int> indexes = null)
        {
            // The enum value is boxed before Equals, so the comparison is true only when the boxed
            // value matches RtsaVirtualMeas.Pvt.
            bool isPvtMeas = ((object)this._measType.Value).Equals(RtsaVirtualMeas.Pvt);
            // Pvt measurement uses PvtSweepTime; any other measurement type uses Sweep Time.
            return new double[1] { isPvtMeas ? this._pvtAcqTime.Value : this._acqTime.Value };
        }

        /// <summary>
        /// Drops the parameter references when disposing is true, before the base class disposes
        /// its own state.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _measType = null;
                _pvtAcqTime = null;
                _acqTime = null;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Encapsulates the functionality of exporting metadata for the Rtsa Marker Table
    /// </summary>
    public class RtsaMarkerTableExporter : MarkerTableExporter
    {
        public RtsaMarkerTableExporter(RtsaMetaDataCollection metaData)
            : base(metaData)
        {
        }
    }

    /// <summary>
    /// Encapsulates the functionality of exporting metadata for the Rtsa PeakTable
    /// </summary>
    public class RtsaPeakTableMetaData : RtsaMetaDataCollection
    {
        public RtsaPeakTableMetaData(IDataDictionary data) : base(data)
        {

        }

        /// <summary>
        /// Appends the peak search settings after all the RTSA measurement entries, in the order
        /// they should appear in the exported header.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            this.Add(new MetaData("Peak Threshold", "PeakThreshold", DataDictionary, false));
            this.Add(new MetaData("Peak Threshold State", "PeakThresholdOn", DataDictionary, false));
            this.Add(new MetaData("Peak Excursion", "PeakExcursion", DataDictionary, false));
            this.Add(new MetaData("Peak Excursion State", "PeakExcursionOn", DataDictionary, false));
            this.Add(new MetaData("Display Line", "DisplayLineValue", DataDictionary, false));
            // Peak Readout and Peak Sort pass true as the last argument, unlike the five entries
            // above.
            this.Add(new MetaData("Peak Readout", "PeakReadout", DataDictionary, true));
            this.Add(new MetaData("Peak Sort", "PeakSort", DataDictionary, true));
        }
    }

    /// <summary>
    /// Encapsulates the functionality of exporting PeakTable metadata
    /// </summary>
    public class RtsaPeakTableExporter : PeakTableExporter
    {
        public RtsaPeakTableExporter(RtsaPeakTableMetaData metaData) :
            base(metaData)
        {

        }
    }

    /// <summary>
    /// Encapsulates the functionality of exporting metadata for a Spectrogram Trace Result.
    /// </summary>
    public class RtsaSpectrogramMetaData : RtsaTraceMetaData
    {

        #region Constructors and Destructors

        public RtsaSpectrogramMetaData(IDataDictionary dictionary) : 
            base(dictionary)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Result Type is removed by RtsaTraceMetaData, so the spectrogram list adds it back here.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // Looked up after base.Initialize, so Result Type goes in front of the Measurement
            // Type entry inserted by RtsaMetaDataCollection.
            var index = this.IndexOf("Measurement Type");
            this.Insert(index, new MetaData("Result Type", "GpsaMeasResultType", this.DataDictionary, false));
        }

        #endregion

    }

    /// <summary>
    /// Encapsulates the functionality of exporting RTSA SpectrogramResults to a Microsoft Excel file.
    /// </summary>
    public class RtsaSpectrogramExporter : SpectrogramExporterBase
    {
        public RtsaSpectrogramExporter(RtsaSpectrogramMetaData metaData) : 
            base(metaData)
        {
        }

    }

    /// <summary>
    /// Encapsulates the functionality of exporting metadata for a Density Trace Result.
    /// </summary>
    public class RtsaDensityMetaData : RtsaTraceMetaData
    {

        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the RtsaDensityMetaData class.
        /// </summary>
        public RtsaDensityMetaData(IDataDictionary dictionary) : 
            base(dictionary)
        {

        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Restores Result Type in front of Measurement Type, as the spectrogram list does, then
        /// adds Scale Per Div.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            Insert(this.IndexOf("Measurement Type"), new MetaData("Result Type", "GpsaMeasResultType", this.DataDictionary, false));
            // The new entry's position is the index of the Ref Level key plus one.
            Insert(this.IndexOf("Ref Level") + 1, new MetaData("Scale Per Div", "YScalePerDiv", this.DataDictionary, false));
        }

        #endregion
    }

    /// <summary>
    /// Encapsulates the functionality of exporting Density Trace metadata.
    /// </summary>
    public class RtsaDensityExporter : DensityExporter
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the RtsaDensityExporter class.
        /// </summary>
        public RtsaDensityExporter(RtsaTraceMetaData metaData, BriroDor.GPSA.GpsaEngine engine) : 
            base(metaData, engine)
        {
        }

        #endregion
    }

    /// <summary>
    /// Encapsulates the functionality of exporting metadata for a Powergram Trace Result.
    /// </summary>
    public class RtsaPowergramMetadata : RtsaSpectrogramMetaData
    {

        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the RtsaPowergramMetadata class.
        /// </summary>
        public RtsaPowergramMetadata(IDataDictionary data) : 
            base(data)
        {

        }

        #endregion

    }

    /// <summary>
    /// Encapsulates the functionality of exporting RTSA PowergramResults to a Microsoft Excel file.
    /// </summary>
    public class RtsaPowergramExporter : RtsaSpectrogramExporter, ISpectrogramExporter
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the RtsaPowergramExporter class.
        /// </summary>
        public RtsaPowergramExporter(RtsaPowergramMetadata metadata) : 
            base(metadata)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the spectrogram header row with a time-labelled one; for XData {0.1, 0.2} it
        /// writes "Time (s),,0.1,0.2".
        /// </summary>
        protected override void ExportCommonData(SpectrogramResult spectrogramResult, StreamWriterEx sw)
        {
            sw.Write("Time (s),");

            for (int i = 0; i < spectrogramResult.XData.Length; i++)
            {
                // Invariant culture keeps the decimal point as '.', so the comma separator stays
                // unambiguous in any locale.
                sw.Write(string.Format(",{0}", spectrogramResult.XData[i].ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }

            sw.WriteLine();
        }

        #endregion
    }

    /// <summary>
    /// Chooses and runs the exporter for the current result type; only Marker, Peaks, Spectrogram,
    /// Density and Powergram can be exported.
    /// </summary>
    public class RtsaMeasResultSerializer : GpsaMeasResultSerializer
    {
        #region Fields

        /// <summary>
        /// Filled once in Initialize; any result type without an entry makes DoExport return false
        /// before touching the file.
        /// </summary>
        private readonly Dictionary<GpsaMeasResultType, MeasResultExporter> _measResultExporters = new Dictionary<GpsaMeasResultType, MeasResultExporter>();

        #endregion

        public RtsaMeasResultSerializer(object measSyncObj,
                                        Keysight.SA.Data.DataDictionary data,
                                        BriroDor.GPSA.GpsaEngine engine,
                                        UserTracesAdapter traceAdapter,
                                        string appName,
                                        string measName) :
            base(measSyncObj, data, engine, traceAdapter, appName, measName)
        {
        }

        /// <summary>
        /// Every exporter gets its own metadata instance over the same data dictionary, so they all
        /// read the same live state.
        /// </summary>
        protected override void Initialize(IDataDictionary data)
        {
            var measMetaData = new RtsaMetaDataCollection(data);
            var traceMetaData = new RtsaTraceMetaData(data);
            var peakTableMetaData = new RtsaPeakTableMetaData(data);
            var densityMetaData = new RtsaDensityMetaData(data);
            var spectroMetaData = new RtsaSpectrogramMetaData(data);
            var powergramMetaData = new RtsaPowergramMetadata(data);

            _measResultExporters.Add(GpsaMeasResultType.Marker, new RtsaMarkerTableExporter(measMetaData));
            _measResultExporters.Add(GpsaMeasResultType.Peaks, new RtsaPeakTableExporter(peakTableMetaData));
            _measResultExporters.Add(GpsaMeasResultType.Spectrogram, new RtsaSpectrogramExporter(spectroMetaData));
            _measResultExporters.Add(GpsaMeasResultType.Density, new RtsaDensityExporter(densityMetaData, _engine));
            // Powergram has its own key even though its exporter derives from the spectrogram
            // exporter, so the two are never confused in the lookup.
            _measResultExporters.Add(GpsaMeasResultType.Powergram, new RtsaPowergramExporter(powergramMetaData));
        }

        /// <summary>
        /// Returns false for an unsupported result type or an invalid path; otherwise returns the
        /// chosen exporter's result.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            //worker will wake up it acquisition is off
            System.Threading.Thread.Sleep(25);

            // Both locks are held for the whole export so the state and trace data cannot change
            // while it is written; code that takes both should take them in this same order.
            lock (_measSyncRoot)
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                // The stored enum value is cast straight to GpsaMeasResultType, so this key
                // decides which branch below runs.
                var resultType = (GpsaMeasResultType)this._dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("GpsaMeasResultType").Value;
                if (!this._measResultExporters.ContainsKey(resultType))
                {
                    return false;
                }

                var file = new System.IO.FileInfo(path);

                // The path is checked after the result type, so an unsupported type returns false
                // without the path being checked at all.
                if (!base.CheckValidPath(file.FullName))
                {
                    return false;
                }

                if (resultType == GpsaMeasResultType.Spectrogram)
                {

                    SpectrogramResult spectrogramResult;
                    // Fetches the spectrogram at index 0 and hands it to the typed ExportTo
                    // overload.
                    this._traceAdapter.GetSpectrogramResult(0, out spectrogramResult);

                    var exporter = this._measResultExporters[resultType] as RtsaSpectrogramExporter;
                    return exporter.ExportTo(file.FullName, spectrogramResult);
                }

                if (resultType == GpsaMeasResultType.Density)
                {
                    TraceResult[] traceResults = new TraceResult[0];
                    // new int[1] holds a single 0, so only trace index 0 is requested for the
                    // density export.
                    this._traceAdapter.GetTraceResult(new int[1], out traceResults);
                    var exporter = this._measResultExporters[resultType] as RtsaDensityExporter;
                    return exporter.ExportTo(file.FullName, traceResults);
                }

                if (resultType == GpsaMeasResultType.Powergram)
                {
                    SpectrogramResult powergramResult;
                    // Powergram data comes from a separate adapter call, and the exporter
                    // overrides the common header row.
                    this._traceAdapter.GetPowergramResult(6, out powergramResult);

                    var exporter = this._measResultExporters[resultType] as RtsaPowergramExporter;
                    return exporter.ExportTo(file.FullName, powergramResult);
                }

                //fake marker values if MME if off
                if (resultType == GpsaMeasResultType.Marker)
                {
                    // Marker Y values are refreshed in the dictionary before the generic export
                    // below reads them.
                    BriroDor.GPSA.MarkerTableUtil.TableYUpdateMarkerY(_dataDictionary, _engine);
                }

                // Marker and Peaks reach this line and use the path-only ExportTo of their
                // exporter.
                return this._measResultExporters[resultType].ExportTo(file.FullName);
            }
        }
        
    }

    /// <summary>
    /// Encapsulates the functionality of exporting metadata for an RTSA Trace
    /// </summary>
    public class RtsaTraceMetaData : RtsaMetaDataCollection
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the RtsaTraceMetaData class.
        /// </summary>
        public RtsaTraceMetaData(IDataDictionary data) : base(data)
        {

        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Initializes the RtsaTraceMetaData
        /// </summary>
        protected override void Initialize()
        {
            // Starts from the full RTSA measurement list, then drops entries that do not apply to
            // individual traces.
            base.Initialize();

            // Result Type and Ref Level stay out of the trace list; the three unit entries are
            // removed here and appended again below.
            this.RemoveRange(new[] { "Result Type", "Ref Level", "X Axis Units", "Y Axis Units", "Pvt X Axis Units" });
            // Segment goes first; 0 is passed as its value.
            this.Insert(0, new MetaData("Segment", 0));
            this.Add(new MetaData("X Axis Units", "Hz")); // introducing these two entries will display these units on the XAxisUnit dropdown menu 
            this.Add(new MetaData("Pvt X Axis Units", "Sec")); // of Export-Make File Header instead of the default 'Hz' and 'Time' entries
            this.Add(new YUnitMetaData(DataDictionary));
            // Appends a trace name column so each exported trace is labelled Spectrum Trace n or
            // Pvt Trace n.
            this.Add(new RtsaTraceNameMetaData(DataDictionary));
            // Values are import into trace metadata but not displayed in the import results daialog
            // per Gen team
            this.Add(new MetaData("Trace Type", ("Trace Type"), DataDictionary, false));
            // Detector and the trace math entries give values only for spectrum trace indexes; Pvt
            // columns are handled by the Pvt detector entry.
            this.Add(new RtsaSpectrumTraceMetaData("Detector", "Detector", DataDictionary));
            this.Add(new RtsaPvtDetectorMetaData(DataDictionary));
            this.Add(new RtsaSpectrumTraceMetaData("Trace Math", "TraceMathType", DataDictionary));
            this.Add(new RtsaSpectrumTraceMetaData("Trace Math Oper1", "TraceMathOp1", DataDictionary));
            this.Add(new RtsaSpectrumTraceMetaData("Trace Math Oper2", "TraceMathOp2", DataDictionary));
            this.Add(new RtsaSpectrumTraceMetaData("Trace Math Offset", "TraceMathOffset", DataDictionary));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Metadata entry that only returns values for spectrum traces, dropping Pvt trace indexes.
        /// </summary>
        private class RtsaSpectrumTraceMetaData : MetaData
        {
            #region Fields

            /// <summary>
            /// Captured once at construction; the (int) cast throws if the stored value is not a
            /// boxed int.
            /// </summary>
            private int _numOfSpectrumTraces;

            #endregion Fields

            public RtsaSpectrumTraceMetaData(string key, string stateKey, IDataDictionary stateContainer)
                : base(key, stateKey, stateContainer, false)
            {
                this._numOfSpectrumTraces = (int)stateContainer["NUM_SPECTRUM_TRACES"];
            }
            /// <summary>
            /// With null indexes it asks the base for indexes 0 to 5; otherwise it keeps only
            /// spectrum indexes, e.g. with 4 spectrum traces, {1, 4, 5} becomes {1}.
            /// </summary>
            protected override System.Array GetArrayValue(IEnumerable<int> indexes = null)
            {
                IEnumerable<int> limitedIndexes;
                if (indexes == null)
                {
                    limitedIndexes = Enumerable.Range(0, 6);
                }
                else
                {
                    limitedIndexes = indexes.Where(item => item < this._numOfSpectrumTraces);
                }

                return base.GetArrayValue(limitedIndexes);
            }
        }

        /// <summary>
        /// Determines the Trace Name of the currently selected Trace
        /// </summary>
        private class RtsaTraceNameMetaData : TraceNameMetaData
        {
            #region Fields

            /// <summary>
            /// Spectrum trace count, subtracted to renumber Pvt traces from 1.
            /// </summary>
            private int _numOfSpectrumTrace;
            private Keysight.SA.Data.IEnumParameterArray _resultType;
            #endregion

            #region Constructors and Destructors
            public RtsaTraceNameMetaData(IDataDictionary stateContainer)
                : base(stateContainer)
            {
                this._resultType = stateContainer.SafeGet<Keysight.SA.Data.IEnumParameterArray>("TraceResultType");
                this._numOfSpectrumTrace = (int)stateContainer["NUM_SPECTRUM_TRACES"];
            }

            /// <summary>
            /// With 4 spectrum traces, index 2 gives "Spectrum Trace 3" and a Pvt trace at index 5
            /// gives "Pvt Trace 2".
            /// </summary>
            protected override string GetTraceName(int traceIndex)
            {
                // The result type of this trace index decides the label, not the index range
                // itself.
                bool isPvt = ((object)this._resultType[traceIndex].Value).Equals(TraceResultType.Pvt);
                return
                    string.Format("{0} Trace {1}",
                                  isPvt ? "Pvt" : "Spectrum",
                                  isPvt ? traceIndex + 1 - this._numOfSpectrumTrace : traceIndex + 1);
            }
            #endregion
        }

        /// <summary>
        /// We have to custom implement this metadata so as to handle export Pvt detector value if the result type of the
        /// trace is spectrum.
        /// </summary>
        private class RtsaPvtDetectorMetaData : MetaData
        {
            #region Fields

            /// <summary>
            /// Indexes below this count are spectrum traces and get an empty Pvt detector cell.
            /// </summary>
            private int _numOfSpectrumTraces;

            private int _numOfTraces;

            #endregion Fields

            public RtsaPvtDetectorMetaData(IDataDictionary stateContainer)
                : base("Pvt Detector", "PvtDetector", stateContainer, false)
            {
                // Used only when Export gets null indexes, to write one column per trace.
                this._numOfTraces = (int)stateContainer["NUM_TRACES"];
                this._numOfSpectrumTraces = (int)stateContainer["NUM_SPECTRUM_TRACES"];
            }

            /// <summary>
            /// Writes the key, then one cell per column: empty for spectrum traces and the Pvt
            /// detector value for Pvt traces.
            /// </summary>
            public override void Export(int[] indexes, StreamWriterEx sw)
            {
                // The base is asked for values at the given indexes, but only the first element is
                // used for every Pvt column.
                var array = base.GetArrayValue(indexes);

                sw.Write(this.Key);
                var emptyValue = array.GetValue(0);

                // With indexes {0, 4} and 4 spectrum traces, the line is "Pvt Detector," followed
                // by an empty cell and then the detector value.
                var actualIndexes = indexes == null ? System.Linq.Enumerable.Range(0, this._numOfTraces) : indexes;
                int columnCount = actualIndexes.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    sw.Write(string.Format(",{0}", actualIndexes.ElementAt(i) < this._numOfSpectrumTraces ? string.Empty : emptyValue));
                }
                sw.WriteLine();
            }
        }

        #endregion
    }


    /// <summary>
    /// Encapsulates the functionality of importing meta data for an RTSA Trace
    /// </summary>
    public class RtsaTraceMetaDataResult : TraceMetaDataResult
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the RtsaTraceMetaDataResult class.
        /// </summary>
        public RtsaTraceMetaDataResult(int srcIndex, int traceIndex, IMetaDataCollection importedMetaData, IMetaDataCollection currentMetaData, IDataDictionary data)
            : base(srcIndex, traceIndex, importedMetaData, currentMetaData, data)
        {

        }
        #endregion

        /// <summary>
        /// Extends the base set of ignored keys with the per-trace detector and trace math entries.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            this.IgnoredKeys = this.IgnoredKeys.Concat(new[] { "Detector", "Pvt Detector", "Trace Math", "Trace Math Offset", "Trace Math Oper1", "Trace Math Oper2" }).ToArray();
        }

        /// <summary>
        /// Rebuilds spectrum settings from imported metadata; scalar settings come from value 0,
        /// and only Detector and Trace Name use the trace index.
        /// </summary>
        protected override SpectrumMetaData ToSpectrumMetaData(int index, IMetaDataCollection metaData, TraceResultType traceResultType)
        {
            SpectrumMetaData result = new SpectrumMetaData();
            // Each value is cast straight to its target type, so a missing key or a value of
            // another type fails the whole conversion.
            result.startFreq = (double)metaData["Start Frequency"].GetCurrentValue(0);
            result.stopFreq = (double)metaData["Stop Frequency"].GetCurrentValue(0);
            // Acquisition Time is the entry RtsaAcqTimeMetaData writes, so it holds the Pvt sweep
            // time when a Pvt measurement was exported.
            result.sweepTime = (double)metaData["Acquisition Time"].GetCurrentValue(0);
            result.sweepType = AcquisitionTech.Rtsa;
            result.averType = (AverageType)metaData["Average Type"].GetCurrentValue(0);
            result.rbw = (double)metaData["RBW"].GetCurrentValue(0);
            result.rbwFilterBW = (RbwFilterBw)metaData["RBW Filter BW"].GetCurrentValue(0);
            // RBW Filter holds the RTSA filter shape, which is mapped to the common FFT window
            // type.
            result.fftWindowType = PhysicsTypeRules.MapUItoCommonFftWindow((RtsaFilterType)metaData["RBW Filter"].GetCurrentValue(0));
            result.preampState = (bool)metaData["PreAmp State"].GetCurrentValue(0);
            result.preampBand = (PreampBand)metaData["PreAmp Band"].GetCurrentValue(0);
            result.triggerSource = (TriggerSource)metaData["Trigger Source"].GetCurrentValue(0);
            result.triggerDelay = (double)metaData["Trigger Delay"].GetCurrentValue(0);
            result.triggerLevel = (double)metaData["Trigger Level"].GetCurrentValue(0);
            result.triggerSlope = (Slope)metaData["Trigger Slope"].GetCurrentValue(0);
            result.phaseNoiseOpt = (PhaseNoiseOpt)metaData["Phase Noise Optimization"].GetCurrentValue(0);
            result.sweptIfGain = (LowHigh)metaData["If Gain"].GetCurrentValue(0);
            result.inputCoupling = (InputCoupling)metaData["RF Coupling"].GetCurrentValue(0);
            result.extRefFreq = (double)metaData["Ext Ref"].GetCurrentValue(0);
            result.extAmpGain = (double)metaData["External Gain"].GetCurrentValue(0);
            result.rflOffset = (double)metaData["Ref Level Offset"].GetCurrentValue(0);
            result.signalInput = (RFSignalInput)metaData["RF Calibrator"].GetCurrentValue(0);
            result.atten = (double)metaData["Attenuation"].GetCurrentValue(0);
            // A spectrum trace uses its own Detector value; a Pvt trace uses the single Pvt
            // Detector value; any other result type leaves detector unset.
            if (traceResultType == TraceResultType.Spectrum)
            {
                result.detector = (Detector)metaData["Detector"].GetCurrentValue(index);
            }
            else if (traceResultType == TraceResultType.Pvt)
            {
                result.detector = (Detector)metaData["Pvt Detector"].GetCurrentValue(0);
            }

            // The name read here is the one RtsaTraceNameMetaData produced at export time.
            string traceName = (string)metaData["Trace Name"].GetCurrentValue(index);
            result.forceTimeDomain = result.startFreq == result.stopFreq;
            // True when the trimmed trace name begins with "Pvt Trace", which is how Pvt traces
            // are labelled on export.
            result.forceTimeDomain = traceName.Trim().StartsWith("Pvt Trace");
            return result;
        }
    }


    #region RtsaTraceExporter

    /// <summary>
    /// Encapsulates the functionality of exporting RTSA TraceResults to a Microsoft Excel file
    /// </summary>
    public class RtsaTraceExporter : TraceExporterBase
    {
        /// <summary>
        /// Creates a new instance of the RtsaTraceExporter
        /// </summary>
        public RtsaTraceExporter(RtsaTraceMetaData metaDataDefinition) :
            base(metaDataDefinition)
        {
        }

        /// <summary>
        /// Writes the DATA line and then one column header row: the spectrum group first, then the
        /// Pvt group.
        /// </summary>
        protected override void ExportDataHeader(int[] whichTraces, StreamWriterEx sw)
        {
            int numSpectrumTraces = (int)DataDictionary["NUM_SPECTRUM_TRACES"];

            sw.WriteLine("DATA");

            var resultType = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("TraceResultType");

            // Both lists hold positions in whichTraces, not trace indexes, so whichTraces[index]
            // gives back the trace index.
            var spectrumIndexes = new System.Collections.Generic.List<int>();
            var pvtIndexes = new System.Collections.Generic.List<int>();
            // Traces of any other result type go in neither list and get no header column.
            for (int counter = 0; counter < whichTraces.Length; counter++)
            {
                var traceIndex = whichTraces[counter];
                var resType = (TraceResultType)resultType[traceIndex].Value;
                if (resType == TraceResultType.Spectrum)
                {
                    spectrumIndexes.Add(counter);
                }
                else if (resType == TraceResultType.Pvt)
                {
                    pvtIndexes.Add(counter);
                }
            }

            // For whichTraces {0, 1, 4} with 4 spectrum traces, the row is "Spectrum X,Spectrum
            // Trace 1 Y,Spectrum Trace 2 Y,Pvt X,Pvt Trace 1 Y".
            if (spectrumIndexes.Count > 0)
            {
                sw.Write(string.Format("{0} X", "Spectrum"));
                foreach (var index in spectrumIndexes)
                {
                    sw.Write(string.Format(",{0} {1} Y", "Spectrum Trace", whichTraces[index] + 1));
                }
                // The trailing comma separates the spectrum block from the Pvt block; with no Pvt
                // traces the row ends with it.
                sw.Write(',');
            }

            if (pvtIndexes.Count > 0)
            {
                sw.Write(string.Format("{0} X", "Pvt"));
                foreach (var index in pvtIndexes)
                {
                    // Pvt traces are numbered from 1 by subtracting the spectrum trace count, as
                    // in the trace names.
                    sw.Write(string.Format(",{0} {1} Y", "Pvt Trace", whichTraces[index] + 1 - numSpectrumTraces));
                }
            }

            sw.WriteLine();
        }

        /// <summary>
        /// Adjusts the specified TraceResult for the current X and Y Axis Scale settings.
        /// </summary>
        protected override void ExportData(TraceResult[] traceResults, StreamWriterEx sw)
        {
            // Collects the trace index of each result so its result type can be looked up.
            var selectedTraceNos = new int[traceResults.Length];
            for (int i = 0; i < selectedTraceNos.Length; i++)
            {
                selectedTraceNos[i] = traceResults[i].Index;
            }

            var resultType = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("TraceResultType");
            var spectrumIndexes = new List<int>();
            var pvtIndexes = new List<int>();
            var yUnit = (DataDictionary["Y Axis Unit"] as Keysight.SA.Data.IEnumParameter).Value;

            // Each trace's X and Y arrays are passed to AdjustTraceResult with the state
            // dictionary before any row is written.
            foreach (var traceResult in traceResults)
            {
                var xValues = traceResult.XValue;
                var yValues = traceResult.YValue;
                ImportExportCommon.AdjustTraceResult(DataDictionary, xValues, yValues);
            }

            // Splits the results into spectrum and Pvt groups by position in traceResults.
            for (int i = 0; i < selectedTraceNos.Length; i++)
            {
                var resType = (TraceResultType)resultType[selectedTraceNos[i]].Value;
                if (resType == TraceResultType.Spectrum)
                {
                    spectrumIndexes.Add(i);
                }
                else if (resType == TraceResultType.Pvt)
                {
                    pvtIndexes.Add(i);
                }
                else
                {
                    // Any trace type other than Spectrum or Pvt posts an error and stops with no
                    // data rows written.
                    var msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    if (msgService != null)
                    {
                        msgService.PostErrorMsg((System.Enum) Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict,
                            CommonResources.ExportDataFailed);
                    }
                    
                    return;
                }
            }

            // Each group uses the X values of its first trace as the shared X column.
            var spectrumXValues = spectrumIndexes.Count > 0 ? traceResults[spectrumIndexes[0]].XValue : null;
            var pvtXValues = pvtIndexes.Count > 0 ? traceResults[pvtIndexes[0]].XValue : null;
            // The point count is the smaller of the first trace's NumberOfPoints and its X array
            // length; it is 0 when the group is empty.
            var numOfSpecPoints = spectrumXValues != null ? System.Math.Min(
                traceResults[spectrumIndexes[0]].NumberOfPoints,
                spectrumXValues.Length) : 0;
            var numOfPvtPoints = pvtXValues != null ? System.Math.Min(
                traceResults[pvtIndexes[0]].NumberOfPoints,
                pvtXValues.Length) : 0;
            // Writes as many rows as the longer group; e.g. 801 spectrum points and 1001 Pvt
            // points give 1001 rows.
            var numOfRows = System.Math.Max(numOfSpecPoints, numOfPvtPoints);

            for (int row = 0; row < numOfRows; row++)
            {
                if (numOfSpecPoints > 0)
                {
                    // Spectrum cells come first and end with a comma, matching the header layout;
                    // past the end of the X data the cell is left empty.
                    sw.Write(string.Format("{0},{1},", GetXResult(row, spectrumXValues), GetYResult(row, traceResults, spectrumIndexes)));
                }

                if (numOfPvtPoints > 0)
                {
                    // Only called when the Pvt group is not empty, so GetYResult always gets at
                    // least one index.
                    sw.Write(string.Format("{0},{1}", GetXResult(row, pvtXValues), GetYResult(row, traceResults, pvtIndexes)));
                }

                sw.WriteLine();
            }
        }

        /// <summary>
        /// Gets the value of the X result
        /// </summary>
        private string GetXResult(int rowIndex, System.Collections.Generic.IList<double> xValues)
        {
            // Rows beyond this X array give an empty cell, so the shorter group keeps its columns
            // aligned with the header.
            if (rowIndex >= xValues.Count)
            {
                return string.Empty;
            }

            return xValues[rowIndex].ToString();
        }

        /// <summary>
        /// Gets the value of the Y result
        /// </summary>
        private string GetYResult(int rowIndex, TraceResult[] traceResults, IEnumerable<int> arrayIndexes)
        {
            // Builds ",y1,y2" for the listed traces, using an empty cell past the end of a trace's
            // Y data.
            var sb = new System.Text.StringBuilder();
            foreach (var i in arrayIndexes)
            {
                string value = rowIndex < traceResults[i].YValue.Length ? traceResults[i].YValue[rowIndex].ToString() : string.Empty;
                sb.Append(string.Format(",{0}", value));
            }

            // Drops the leading comma; callers only pass non-empty index lists, so there is always
            // one to remove.
            sb.Remove(0, 1);
            return sb.ToString();
        }
    }
    #endregion
}
