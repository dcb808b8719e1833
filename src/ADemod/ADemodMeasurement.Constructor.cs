/*
 * Builds and tears down an analog demodulation measurement and, for FM stereo, turns its latest
 * results into list values for remote read and fetch queries. The constructor sets the SCPI and
 * display names, records the demodulation type, marks the measurement as aborted and registers it
 * under IDemodMeasInfoProvider. PrepareResources sizes the limit-line buffers from Points,
 * prepares and binds the results for that point count and type, then hooks the MAC measurement's
 * Completed event and enables it. ReleaseResources undoes the results, the event hook and the
 * enabling, so the two are meant to be called in pairs. Dispose frees the auto-scale, MAC and IQ
 * acquisition objects. The FM stereo fetch method reads the results under two locks and either
 * packs metrics into a new array or interleaves X and Y arrays into one reused XYTrace buffer.
 */
using System.Collections;
using BriroDor.Measurements.Common;
using BriroDor.Vsa;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared.Utils;
using Keysight.Ccl.Api.UI;
using System.Diagnostics;
using BriroDor.GPSA;
using BriroDor.Graph.DrawEngine;
using BriroDor.Types;
using MeasType = BriroDor.Types.ADemodFunctions;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.MacUtilities;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.ADemod
{
    public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
    {

        /// <summary>
        /// Lock for the fetch path. It is the static SyncRoot exposed by DataObject rather than a
        /// private object, so holding it also excludes any other code in the process that locks
        /// DataObject.SyncRoot.
        /// </summary>
        private object _stateLock = Keysight.SA.Data.DataObject.SyncRoot;

        /// <summary>
        /// Six limit-line X segments, one for each index 0 to 5 used in PrepareResources. Each slot
        /// is filled by the factory passed to Initialize, and its storage is attached later by
        /// AllocSegment with Points - 2 elements.
        /// </summary>
        private ArraySegmentEx<double>[] _limitLineXArray = new ArraySegmentEx<double>[6].Initialize(() => { return new ArraySegmentEx<double>(); });
        /// <summary>
        /// Y counterpart of the limit-line X segments. It is allocated with the same Points - 2
        /// length so that X and Y stay index-aligned.
        /// </summary>
        private ArraySegmentEx<double>[] _limitLineYArray = new ArraySegmentEx<double>[6].Initialize(() => { return new ArraySegmentEx<double>(); });
        /// <summary>
        /// Display copies of the limit-line X values. Unlike the arrays above they are sized to the
        /// full Points, so 1001 points gives 1001 elements here and 999 above.
        /// </summary>
        private ArraySegmentEx<double>[] _limitLineXDisplayArray = new ArraySegmentEx<double>[6].Initialize(() => { return new ArraySegmentEx<double>(); });
        /// <summary>
        /// Y counterpart of the display X segments, also sized to Points.
        /// </summary>
        private ArraySegmentEx<double>[] _limitLineYDisplayArray = new ArraySegmentEx<double>[6].Initialize(() => { return new ArraySegmentEx<double>(); });

        private float[] _invalidArrayFloat = new float[] { -999 };

        /// <summary>
        /// demodType is stored for PrepareResources, which passes it to ADemodUtils and to the
        /// results. name becomes the SCPI name unchanged, while the display name may be replaced
        /// below.
        /// </summary>
        public ADemodMeasurement(DemodType demodType, string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // The SCPI name is always the raw name, even when the display name is substituted.
            base.ScpiName = name;
            // Exact, case-sensitive string comparisons choose the display name. "PM" is shown with
            // the Greek phi, "FMSTereo" gets a longer label, and any other name is shown as given.
            if (name == "PM")
            {
                base.DisplayName = "ΦM";
            }
            else if (name == "FMSTereo")
            {
                this.DisplayName = "FM Stereo/RDS";
            }
            else
            {
                base.DisplayName = name;
            }

            _demodType = demodType;

            // The measurement starts marked as aborted, before any acquisition has run.
            _isAborted = true;

            // Initialize runs before _messageService, _statusBits and _combinedStatusBits are
            // assigned in this constructor, so at that point those fields are not yet set by it.
            this.Initialize();
            // The message service is resolved once here from the instrument service provider, not
            // on each use.
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // There are two separate tables, one for status bits and one for the combined set.
            // ClearStatusBits is called on both prepare and release.
            _statusBits = new Hashtable();   // Instantiate hash table
            _combinedStatusBits = new Hashtable();   // Instantiate hash table

            // add measurement interfaces
            InterfaceDictionary.Add(typeof(IDemodMeasInfoProvider), this);
        }

        /// <summary>
        /// The owned auto-scale, MAC measurement and IQ acquisition objects are disposed only when
        /// disposing is true. On the finalizer path they are left alone, because they may already
        /// be finalized, but the references are still cleared below.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each member is null-checked. After a first Dispose the fields below are null, so
                // a repeat call disposes nothing here.
                if (_autoScale != null)
                {
                    _autoScale.Dispose();
                }
                if (_macMeas != null)
                {
                    _macMeas.Dispose();
                }
                if (_commonIqAcq != null)
                {
                    _commonIqAcq.Dispose();
                }
            }

            // PrepareResources and ReleaseResources use _macMeas directly, so neither may be
            // called after Dispose has cleared it.
            _autoScale = null;
            _macMeas = null;
            _commonIqAcq = null;

            // The base class is disposed last, after this class has released its own members.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs before the measurement runs, and the order of steps matters. The results are sized
        /// for the current Points and demodulation type before they are bound to the data
        /// dictionary. The MAC completion handler is attached and enabled only after the result
        /// buffers have been prepared.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            // All six limit-line slots are resized on every prepare from the current Points. For
            // example, Points = 401 gives 399-element data segments and 401-element display
            // segments.
            for (int i = 0; i < 6; i++)
            {
                AllocSegment<double>(_limitLineXArray[i], Points - 2);
                AllocSegment<double>(_limitLineYArray[i], Points - 2);
                AllocSegment<double>(_limitLineXDisplayArray[i], Points);
                AllocSegment<double>(_limitLineYDisplayArray[i], Points);
            }

            // ADemodUtils gets the type through a static call, so the setting it holds is not tied
            // to this instance. It is set again on every prepare, before the results are sized.
            ADemodUtils.SetDemodType(_demodType);
            // The results take the same Points as the limit lines, so every buffer prepared here
            // follows one point count.
            _results.PrepareResources(Points, _demodType);

            // Result references are cleared between sizing and binding. ReleaseResources clears
            // them again before the results are released.
            ClearResultsReference();

            // Binds the results to DataDictionary with the same Points and type used to size them
            // above, so the two calls must agree.
            _results.Initialize(DataDictionary, Points, _demodType);

            // Subscribe before enabling so that no completion raised after enabling is missed.
            // Each += adds another handler, so every PrepareResources must be paired with a
            // ReleaseResources, which removes it.
            _macMeas.Completed += OnMacCompleted;
            _macMeas.Enabled = true;
            // The listener is turned on together with the MAC measurement, and ReleaseResources
            // turns both off.
            _listen.Active = true;

            // Status bits start empty for each prepared run.
            ClearStatusBits();

            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Undoes PrepareResources. The results are unbound and released, the MAC measurement is
        /// disabled and its completion handler removed, and the listener is turned off.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();

            // References are cleared before the results release their buffers, the reverse of the
            // prepare order, where sizing comes before clearing and binding.
            ClearResultsReference();
            _results.ReleaseResources();

            // Disable before unsubscribing, the reverse of the subscribe-then-enable order in
            // PrepareResources.
            _macMeas.Enabled = false;
            _macMeas.Completed -= OnMacCompleted;
            _listen.Active = false;

            // Status bits are emptied again so that nothing from the finished run carries over to
            // the next prepare.
            ClearStatusBits();
        }
        /// <summary>
        /// Returns the FM stereo result selected by index 0 to 27 as a list value. Indexes 1 and 27
        /// build a fresh metrics array, and every other valid index fills the shared XYTrace buffer
        /// with alternating X and Y values and wraps it. Any other index returns null, which
        /// callers must handle.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData_FMStereo(int index)
        {
            // Both locks are taken in the order _stateLock then _macMeas, so the copy is
            // consistent with any writer holding either lock. Other code that takes both should
            // use the same order to avoid deadlock.
            lock (_stateLock)
            {
                lock (_macMeas)
                {
                    switch (index)
                    {
                        // Case 0 is the only case that uses the RF spectrum axis and values. Every
                        // later trace case uses the demod time axis or the audio spectrum axis.
                        case 0:  //"TM1:XYTrace";
                            // Even slots take X and odd slots take Y, both read at index i / 2.
                            // For an XYTrace of length 6 the loop runs with i = 0, 2 and 4 and
                            // writes X[0], Y[0], X[1], Y[1], X[2], Y[2]. Each source array
                            // therefore needs at least XYTrace.Length / 2 entries.
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.RFSpectrumX[i / 2];
                                _results.XYTrace[i + 1] = _results.RFSpectrumY[i / 2];
                            }
                            // XYTrace is one buffer shared by all trace cases. Each call
                            // overwrites what the previous call wrote and then wraps it.
                            return _results.XYTrace.GetSAListValue<double>();
                        case 1:  //"Result Metrics 1"
                            // The position of each metric in this 81-element array is the output
                            // format. Slots 0 to 6 hold carrier and channel-relation figures, 7 to
                            // 16 MPX, 17 to 27 mono, 28 to 36 stereo, 37 to 48 left, 49 to 60
                            // right, 61 to 69 pilot and 70 to 80 RDS. Inserting a value shifts
                            // every later one.
                            double[] result1 = new double[81];
                            result1[0] = _results.Metrics.CenterFrequency;
                            result1[1] = _results.Metrics.CarrierPower;
                            result1[2] = _results.Metrics.CarrierFreqError;
                            result1[3] = _results.Metrics.StereoFreqErr;
                            result1[4] = _results.Metrics.StereoPhaseErr;
                            result1[5] = _results.Metrics.LeftToRightInDB;
                            result1[6] = _results.Metrics.MonoToStereoInDB;
                            result1[7] = _results.Metrics.MPXSINAD;
                            result1[8] = _results.Metrics.MPXDistortion;
                            // Each deviation group lists positive, negative and mid peak and RMS,
                            // then the same four as max-hold values. For MPX these are slots 9 to
                            // 12, then 13 to 16.
                            result1[9] = _results.Metrics.MPXDevPosPk;
                            result1[10] = _results.Metrics.MPXDevNegPk;
                            result1[11] = _results.Metrics.MPXDevMidPk;
                            result1[12] = _results.Metrics.MPXDevRMS;
                            result1[13] = _results.Metrics.MPXDevPosPkMaxhold;
                            result1[14] = _results.Metrics.MPXDevNegPkMaxhold;
                            result1[15] = _results.Metrics.MPXDevMidPkMaxhold;
                            result1[16] = _results.Metrics.MPXDevRMSMaxhold;
                            result1[17] = _results.Metrics.MonoModFreq;
                            result1[18] = _results.Metrics.MonoSINAD;
                            result1[19] = _results.Metrics.MonoDistortion;
                            result1[20] = _results.Metrics.MonoDevPosPk;
                            result1[21] = _results.Metrics.MonoDevNegPk;
                            result1[22] = _results.Metrics.MonoDevMidPk;
                            result1[23] = _results.Metrics.MonoDevRMS;
                            result1[24] = _results.Metrics.MonoDevPosPkMaxhold;
                            result1[25] = _results.Metrics.MonoDevNegPkMaxhold;
                            result1[26] = _results.Metrics.MonoDevMidPkMaxhold;
                            result1[27] = _results.Metrics.MonoDevRMSMaxhold;
                            result1[28] = _results.Metrics.StereoModFreq;
                            result1[29] = _results.Metrics.StereoDevPosPk;
                            result1[30] = _results.Metrics.StereoDevNegPk;
                            result1[31] = _results.Metrics.StereoDevMidPk;
                            result1[32] = _results.Metrics.StereoDevRMS;
                            result1[33] = _results.Metrics.StereoDevPosPkMaxhold;
                            result1[34] = _results.Metrics.StereoDevNegPkMaxhold;
                            result1[35] = _results.Metrics.StereoDevMidPkMaxhold;
                            result1[36] = _results.Metrics.StereoDevRMSMaxhold;
                            result1[37] = _results.Metrics.LeftModFreq;
                            result1[38] = _results.Metrics.LeftSINAD;
                            result1[39] = _results.Metrics.LeftDistortion;
                            // Only the left and right groups carry a THD value. That is why they
                            // are 12 slots long, while mono has 11 and stereo 9.
                            result1[40] = _results.Metrics.LeftTHD;
                            result1[41] = _results.Metrics.LeftDevPosPk;
                            result1[42] = _results.Metrics.LeftDevNegPk;
                            result1[43] = _results.Metrics.LeftDevMidPk;
                            result1[44] = _results.Metrics.LeftDevRMS;
                            result1[45] = _results.Metrics.LeftDevPosPkMaxhold;
                            result1[46] = _results.Metrics.LeftDevNegPkMaxhold;
                            result1[47] = _results.Metrics.LeftDevMidPkMaxhold;
                            result1[48] = _results.Metrics.LeftDevRMSMaxhold;
                            result1[49] = _results.Metrics.RightModFreq;
                            result1[50] = _results.Metrics.RightSINAD;
                            result1[51] = _results.Metrics.RightDistortion;
                            result1[52] = _results.Metrics.RightTHD;
                            result1[53] = _results.Metrics.RightDevPosPk;
                            result1[54] = _results.Metrics.RightDevNegPk;
                            result1[55] = _results.Metrics.RightDevMidPk;
                            result1[56] = _results.Metrics.RightDevRMS;
                            result1[57] = _results.Metrics.RightDevPosPkMaxhold;
                            result1[58] = _results.Metrics.RightDevNegPkMaxhold;
                            result1[59] = _results.Metrics.RightDevMidPkMaxhold;
                            result1[60] = _results.Metrics.RightDevRMSMaxhold;
                            result1[61] = _results.Metrics.PilotModFreq;
                            result1[62] = _results.Metrics.PilotDevPosPk;
                            result1[63] = _results.Metrics.PilotDevNegPk;
                            result1[64] = _results.Metrics.PilotDevMidPk;
                            result1[65] = _results.Metrics.PilotDevRMS;
                            result1[66] = _results.Metrics.PilotDevPosPkMaxhold;
                            result1[67] = _results.Metrics.PilotDevNegPkMaxhold;
                            result1[68] = _results.Metrics.PilotDevMidPkMaxhold;
                            result1[69] = _results.Metrics.PilotDevRMSMaxhold;
                            result1[70] = _results.Metrics.RDSDevPosPk;
                            result1[71] = _results.Metrics.RDSDevNegPk;
                            result1[72] = _results.Metrics.RDSDevMidPk;
                            result1[73] = _results.Metrics.RDSDevRMS;
                            result1[74] = _results.Metrics.RDSDevPosPkMaxhold;
                            result1[75] = _results.Metrics.RDSDevNegPkMaxhold;
                            result1[76] = _results.Metrics.RDSDevMidPkMaxhold;
                            result1[77] = _results.Metrics.RDSDevRMSMaxhold;
                            // The RDS group ends with the error and total block counts, stored as
                            // doubles, followed by BLER.
                            result1[78] = _results.Metrics.RDSErrBlockCount;
                            result1[79] = _results.Metrics.RDSTotalBlockCount;
                            result1[80] = _results.Metrics.RDSBLER;
                            // A new array is allocated on every call, so unlike the trace cases,
                            // later calls do not overwrite the returned metrics.
                            return new SAListValue<double>(result1);
                        case 2:  //"TM3:XYTrace FM Demod Metrics", //Measured Trace FM Demodulation vs Time
                            // Cases 2, 7, 12, 17 and 22 share one pattern. With averaging off,
                            // every Y is the single value MaxTraceValue, giving a flat line. With
                            // averaging on, Y comes from the per-point min-trace array of that
                            // signal.
                            if (!_results.AverageState)
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    // X comes from DemodTraceX in every time-domain case,
                                    // whichever Y source is chosen.
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    // MaxTraceValue is one scalar copied into every Y slot, so the
                                    // trace has XYTrace.Length / 2 identical Y values.
                                    _results.XYTrace[i + 1] = _results.MaxTraceValue;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.DemodMinTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Cases 3, 8, 13, 18 and 23 mirror the group above. With averaging off
                        // they give a flat MinTraceValue line, and with averaging on they read the
                        // per-point max-trace array.
                        case 3:  //"TM4:XYTrace FM Demod Metrics", //Measured Trace FM Demodulation vs Time
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.DemodMaxTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Cases 4, 9, 14, 19 and 24 read the current trace directly and do not
                        // depend on AverageState.
                        case 4:  //"TM2:XYTrace", //Measured FM Demodulation Trace vs Time
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                _results.XYTrace[i + 1] = _results.DemodTraceY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Cases 5, 10, 15, 20 and 25 give a flat MinTraceValue line when averaging
                        // is off. When it is on, they read the per-point averaged trace.
                        case 5:  //"TM5:XYTrace", //Time Domain Average Hold Band
                            if (!_results.AverageState)
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.DemodAvgTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Spectrum cases 6, 11, 16, 21 and 26 take X from AFSpectrumX instead of
                        // DemodTraceX, and only their Y arrays differ.
                        case 6:  //"TM6:XYTrace: FMDemodulation Spectrum"
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.AFSpectrumX[i / 2];
                                _results.XYTrace[i + 1] = _results.AFSpectrumY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Cases 7 to 11 repeat the layout of cases 2 to 6 for the mono signal,
                        // using the Mono arrays.
                        case 7:  //"TM7:XYTrace"
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MaxTraceValue;
                                }
                            }
                            else
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MonoDemodMinTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 8:  //"TM8:XYTrace"
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MonoDemodMaxTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 9:  //"TM9:XYTrace", //Mono Time Data
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                _results.XYTrace[i + 1] = _results.MonoDemodTraceY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 10:  //"TM10:XYTrace", //Mono Time Data AvgHold
                            if (!_results.AverageState)
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MonoDemodAvgTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 11:  //TM11:XYTrace", //Mono Spectrum
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.AFSpectrumX[i / 2];
                                _results.XYTrace[i + 1] = _results.MonoSpectrumY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Cases 12 to 16 repeat the same layout for the stereo signal, using the
                        // Stereo arrays.
                        case 12:  //"TM12:XYTrace"
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MaxTraceValue;
                                }
                            }
                            else
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.StereoDemodMinTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 13:  //"TM13:XYTrace"
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.StereoDemodMaxTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 14:  //"TM14:XYTrace"
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                _results.XYTrace[i + 1] = _results.StereoDemodTraceY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 15:  //"TM15:XYTrace"
                            if (!_results.AverageState)
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.StereoDemodAvgTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 16: //"TM16:XYTrace", //Stereo Spectrum
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.AFSpectrumX[i / 2];
                                _results.XYTrace[i + 1] = _results.StereoSpectrumY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Cases 17 to 21 repeat the layout for the left channel, reading the
                        // L-prefixed arrays.
                        case 17:     //"TM17:XYTrace", //Left Demodulation vs Time
                            if (!_results.AverageState)
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MaxTraceValue;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.LDemodMinTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 18: //"TM18:XYTrace", //Left Demodulation vs Time
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.LDemodMaxTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 19:  //"TM19:XYTrace", //Left Demodulation vs Time
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                _results.XYTrace[i + 1] = _results.LDemodTraceY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 20:  //"TM20:XYTrace", //Left Demodulation vs Time
                            if (!_results.AverageState)
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.LDemodAvgTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 21:  //"TM21:XYTrace", //Left Spectrum
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.AFSpectrumX[i / 2];
                                _results.XYTrace[i + 1] = _results.LSpectrumY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Cases 22 to 26 repeat the layout for the right channel, reading the
                        // R-prefixed arrays.
                        case 22: //"TM22:XYTrace", //Right Demodulation vs Time
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MaxTraceValue;
                                }
                            }
                            else
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.RDemodMinTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 23:  //"TM23:XYTrace", //Right Demodulation vs Time
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.RDemodMaxTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 24:  //"TM24:XYTrace", //Right Demodulation vs Time
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                _results.XYTrace[i + 1] = _results.RDemodTraceY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 25:  //"TM25:XYTrace", //Right Demodulation vs Time
                            if (!_results.AverageState)
                            {

                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.MinTraceValue;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _results.XYTrace.Length; i += 2)
                                {
                                    _results.XYTrace[i] = _results.DemodTraceX[i / 2];
                                    _results.XYTrace[i + 1] = _results.RDemodAvgTraceY[i / 2];
                                }
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        case 26:  //"TM26:XYTrace"
                            for (int i = 0; i < _results.XYTrace.Length; i += 2)
                            {
                                _results.XYTrace[i] = _results.AFSpectrumX[i / 2];
                                _results.XYTrace[i + 1] = _results.RSpectrumY[i / 2];
                            }
                            return _results.XYTrace.GetSAListValue<double>();
                        // Result Metrics 2 holds seven triples of RMS deviation, ratio and
                        // reference, in the order MPX, mono, stereo, left, right, pilot and RDS.
                        // Signal k occupies slots 3k to 3k + 2, so pilot (k = 5) is slots 15 to
                        // 17.
                        case 27:  //"Result Metrics 2"
                            double[] result2 = new double[21];
                            // These RMS values are the same properties found at slots 12, 23, 32,
                            // 44, 56, 65 and 73 of Result Metrics 1.
                            result2[0] = _results.Metrics.MPXDevRMS;
                            result2[1] = _results.Metrics.MPXDevRMSRatio;
                            result2[2] = _results.Metrics.MPXDevRMSRef;
                            result2[3] = _results.Metrics.MonoDevRMS;
                            result2[4] = _results.Metrics.MonoDevRMSRatio;
                            result2[5] = _results.Metrics.MonoDevRMSRef;
                            result2[6] = _results.Metrics.StereoDevRMS;
                            result2[7] = _results.Metrics.StereoDevRMSRatio;
                            result2[8] = _results.Metrics.StereoDevRMSRef;
                            result2[9] = _results.Metrics.LeftDevRMS;
                            result2[10] = _results.Metrics.LeftDevRMSRatio;
                            result2[11] = _results.Metrics.LeftDevRMSRef;
                            result2[12] = _results.Metrics.RightDevRMS;
                            result2[13] = _results.Metrics.RightDevRMSRatio;
                            result2[14] = _results.Metrics.RightDevRMSRef;
                            result2[15] = _results.Metrics.PilotDevRMS;
                            result2[16] = _results.Metrics.PilotDevRMSRatio;
                            result2[17] = _results.Metrics.PilotDevRMSRef;
                            result2[18] = _results.Metrics.RDSDevRMS;
                            result2[19] = _results.Metrics.RDSDevRMSRatio;
                            result2[20] = _results.Metrics.RDSDevRMSRef;
                            return new SAListValue<double>(result2);
                        // Indexes outside 0 to 27, including negative ones, return null instead of
                        // throwing.
                        default:
                            return null;
                    }
                }
            }
        }
    }
}
