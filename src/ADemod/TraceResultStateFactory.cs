/*
 * Creates the list parameters that hold trace results for a demodulation measurement. The base set
 * has x and y arrays for the RF spectrum, the AF spectrum and the demod waveform, plus reference,
 * max, min and average demod traces. The node name adds more lists: AM adds a dBc/Hz AF spectrum,
 * PM adds degree-unit copies, and FMSTereo adds spectra and demod traces for the mono, stereo, L
 * and R channels. Every parameter gets a string key and a SaveRecallType of 0, meaning no save or
 * recall flag is set. Fields for nodes that don't match stay null.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    internal class TraceResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// X axes are lists of Double and Y values are lists of Single. Only the base set has X
        /// lists; the unit and channel variants below add Y lists only.
        /// </summary>
        private SAListParameter<double> _rfSpectrumX;
        private SAListParameter<double> _afSpectrumX;
        private SAListParameter<Single> _rfSpectrumY;
        private SAListParameter<Single> _afSpectrumY;
        private SAListParameter<double> _demodTraceX;
        private SAListParameter<Single> _demodTraceY;
        private SAListParameter<Single> _refDemodTraceY;
        private SAListParameter<Single> _demodMaxTraceY;
        private SAListParameter<Single> _demodMinTraceY;
        private SAListParameter<Single> _demodAvgTraceY;
        /// <summary>
        /// This list is created only for the AM node and stays null otherwise.
        /// </summary>
        private SAListParameter<Single> _afSpectrumYInDbcPerHz;
        /// <summary>
        /// These five lists are created only for the PM node.
        /// </summary>
        private SAListParameter<Single> _afSpectrumYInDeg;
        private SAListParameter<Single> _demodTraceYInDeg;
        private SAListParameter<Single> _demodMaxTraceYInDeg;
        private SAListParameter<Single> _demodMinTraceYInDeg;
        private SAListParameter<Single> _demodAvgTraceYInDeg;

        /// <summary>
        /// These are created only for the FMSTereo node. For each of the mono, stereo, L and R
        /// channels there is a spectrum plus current, max, min and average demod traces, 20 lists
        /// in all.
        /// </summary>
        private SAListParameter<Single> _monoSpectrumY;
        private SAListParameter<Single> _stereoSpectrumY;
        private SAListParameter<Single> _lSpectrumY;
        private SAListParameter<Single> _rSpectrumY;
        private SAListParameter<Single> _monoDemodTraceY;
        private SAListParameter<Single> _monoDemodMaxTraceY;
        private SAListParameter<Single> _monoDemodMinTraceY;
        private SAListParameter<Single> _monoDemodAvgTraceY;
        private SAListParameter<Single> _stereoDemodTraceY;
        private SAListParameter<Single> _stereoDemodMaxTraceY;
        private SAListParameter<Single> _stereoDemodMinTraceY;
        private SAListParameter<Single> _stereoDemodAvgTraceY;
        private SAListParameter<Single> _lDemodTraceY;
        private SAListParameter<Single> _lDemodMaxTraceY;
        private SAListParameter<Single> _lDemodMinTraceY;
        private SAListParameter<Single> _lDemodAvgTraceY;
        private SAListParameter<Single> _rDemodTraceY;
        private SAListParameter<Single> _rDemodMaxTraceY;
        private SAListParameter<Single> _rDemodMinTraceY;
        private SAListParameter<Single> _rDemodAvgTraceY;

        /// <summary>
        /// measNode picks which optional lists are made. The name passed to the base is the fixed
        /// string "TraceResultStateFactory", not prefixed by the node as in SpanStateFactory.
        /// </summary>
        public TraceResultStateFactory(IDataDictionary data, string measNode)
            : base("TraceResultStateFactory")
        {
            // Only Key and SaveRecallType are set on each list here; range, display name and
            // default value are left unset.
            _rfSpectrumX = new SAListParameter<Double>();
            _rfSpectrumX.Key = "RFSpectrumX";
            _rfSpectrumX.SaveRecallType = 0;

            _afSpectrumX = new SAListParameter<Double>();
            _afSpectrumX.Key = "AFSpectrumX";
            _afSpectrumX.SaveRecallType = 0;

            _rfSpectrumY = new SAListParameter<Single>();
            _rfSpectrumY.Key = "RFSpectrumY";
            _rfSpectrumY.SaveRecallType = 0;

            _afSpectrumY = new SAListParameter<Single>();
            _afSpectrumY.Key = "AFSpectrumY";
            _afSpectrumY.SaveRecallType = 0;

            // The demod waveform has one Double X list shared by its Y lists: current, reference,
            // max, min and average.
            _demodTraceX = new SAListParameter<Double>();
            _demodTraceX.Key = "DemodTraceX";
            _demodTraceX.SaveRecallType = 0;

            _demodTraceY = new SAListParameter<Single>();
            _demodTraceY.Key = "DemodTraceY";
            _demodTraceY.SaveRecallType = 0;

            _refDemodTraceY = new SAListParameter<Single>();
            _refDemodTraceY.Key = "RefDemodTraceY";
            _refDemodTraceY.SaveRecallType = 0;

            _demodMaxTraceY = new SAListParameter<Single>();
            _demodMaxTraceY.Key = "DemodMaxTraceY";
            _demodMaxTraceY.SaveRecallType = 0;

            _demodMinTraceY = new SAListParameter<Single>();
            _demodMinTraceY.Key = "DemodMinTraceY";
            _demodMinTraceY.SaveRecallType = 0;

            _demodAvgTraceY = new SAListParameter<Single>();
            _demodAvgTraceY.Key = "DemodAvgTraceY";
            _demodAvgTraceY.SaveRecallType = 0;

            // The checks below are exact, case-sensitive string matches. An FM node fails all
            // three and gets only the base lists.
            if (measNode == "AM")
            {
                _afSpectrumYInDbcPerHz = new SAListParameter<Single>();
                _afSpectrumYInDbcPerHz.Key = "AFSpectrumYInDbcPerHz";
                _afSpectrumYInDbcPerHz.SaveRecallType = 0;
            }

            // PM keeps the base lists and adds degree-unit duplicates of the AF spectrum and of
            // the current, max, min and average demod traces. The reference trace has no degree
            // version.
            if (measNode == "PM")
            {
                _afSpectrumYInDeg = new SAListParameter<Single>();
                _afSpectrumYInDeg.Key = "AFSpectrumYInDeg";
                _afSpectrumYInDeg.SaveRecallType = 0;

                _demodTraceYInDeg = new SAListParameter<Single>();
                _demodTraceYInDeg.Key = "DemodTraceYInDeg";
                _demodTraceYInDeg.SaveRecallType = 0;

                _demodMaxTraceYInDeg = new SAListParameter<Single>();
                _demodMaxTraceYInDeg.Key = "DemodMaxTraceYInDeg";
                _demodMaxTraceYInDeg.SaveRecallType = 0;

                _demodMinTraceYInDeg = new SAListParameter<Single>();
                _demodMinTraceYInDeg.Key = "DemodMinTraceYInDeg";
                _demodMinTraceYInDeg.SaveRecallType = 0;

                _demodAvgTraceYInDeg = new SAListParameter<Single>();
                _demodAvgTraceYInDeg.Key = "DemodAvgTraceYInDeg";
                _demodAvgTraceYInDeg.SaveRecallType = 0;
            }

            // The four channel spectra come first. Then each channel's current, max, min and
            // average demod traces follow in the order mono, stereo, L, R.
            if (measNode == "FMSTereo")
            {
                _monoSpectrumY = new SAListParameter<Single>();
                _monoSpectrumY.Key = "MonoSpectrumY";
                _monoSpectrumY.SaveRecallType = 0;

                _stereoSpectrumY = new SAListParameter<Single>();
                _stereoSpectrumY.Key = "StereoSpectrumY";
                _stereoSpectrumY.SaveRecallType = 0;

                _lSpectrumY = new SAListParameter<Single>();
                _lSpectrumY.Key = "LSpectrumY";
                _lSpectrumY.SaveRecallType = 0;

                _rSpectrumY = new SAListParameter<Single>();
                _rSpectrumY.Key = "RSpectrumY";
                _rSpectrumY.SaveRecallType = 0;

                _monoDemodTraceY = new SAListParameter<Single>();
                _monoDemodTraceY.Key = "MonoDemodTraceY";
                _monoDemodTraceY.SaveRecallType = 0;

                _monoDemodMaxTraceY = new SAListParameter<Single>();
                _monoDemodMaxTraceY.Key = "MonoDemodMaxTraceY";
                _monoDemodMaxTraceY.SaveRecallType = 0;

                _monoDemodMinTraceY = new SAListParameter<Single>();
                _monoDemodMinTraceY.Key = "MonoDemodMinTraceY";
                _monoDemodMinTraceY.SaveRecallType = 0;

                _monoDemodAvgTraceY = new SAListParameter<Single>();
                _monoDemodAvgTraceY.Key = "MonoDemodAvgTraceY";
                _monoDemodAvgTraceY.SaveRecallType = 0;

                _stereoDemodTraceY = new SAListParameter<Single>();
                _stereoDemodTraceY.Key = "StereoDemodTraceY";
                _stereoDemodTraceY.SaveRecallType = 0;

                _stereoDemodMaxTraceY = new SAListParameter<Single>();
                _stereoDemodMaxTraceY.Key = "StereoDemodMaxTraceY";
                _stereoDemodMaxTraceY.SaveRecallType = 0;

                _stereoDemodMinTraceY = new SAListParameter<Single>();
                _stereoDemodMinTraceY.Key = "StereoDemodMinTraceY";
                _stereoDemodMinTraceY.SaveRecallType = 0;

                _stereoDemodAvgTraceY = new SAListParameter<Single>();
                _stereoDemodAvgTraceY.Key = "StereoDemodAvgTraceY";
                _stereoDemodAvgTraceY.SaveRecallType = 0;

                // The L and R channels repeat the four-trace pattern used for mono and stereo.
                _lDemodTraceY = new SAListParameter<Single>();
                _lDemodTraceY.Key = "LDemodTraceY";
                _lDemodTraceY.SaveRecallType = 0;

                _lDemodMaxTraceY = new SAListParameter<Single>();
                _lDemodMaxTraceY.Key = "LDemodMaxTraceY";
                _lDemodMaxTraceY.SaveRecallType = 0;

                _lDemodMinTraceY = new SAListParameter<Single>();
                _lDemodMinTraceY.Key = "LDemodMinTraceY";
                _lDemodMinTraceY.SaveRecallType = 0;

                _lDemodAvgTraceY = new SAListParameter<Single>();
                _lDemodAvgTraceY.Key = "LDemodAvgTraceY";
                _lDemodAvgTraceY.SaveRecallType = 0;

                _rDemodTraceY = new SAListParameter<Single>();
                _rDemodTraceY.Key = "RDemodTraceY";
                _rDemodTraceY.SaveRecallType = 0;

                _rDemodMaxTraceY = new SAListParameter<Single>();
                _rDemodMaxTraceY.Key = "RDemodMaxTraceY";
                _rDemodMaxTraceY.SaveRecallType = 0;

                _rDemodMinTraceY = new SAListParameter<Single>();
                _rDemodMinTraceY.Key = "RDemodMinTraceY";
                _rDemodMinTraceY.SaveRecallType = 0;

                _rDemodAvgTraceY = new SAListParameter<Single>();
                _rDemodAvgTraceY.Key = "RDemodAvgTraceY";
                _rDemodAvgTraceY.SaveRecallType = 0;
            }
        }
    }
}
