/*
 * Publishes complex-spectrum results under fixed indices 1 through 17 by reading arrays from a
 * ResultsGenerator and passing each to the base class's AddMeasResult. Initialize must supply the
 * generator before AddResults runs; the constructor only forwards its arguments to
 * MeasResultSerializerBase.
 */
using BriroDor.Application;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class ComplexSpectrumMeasResultSerializer : MeasResultSerializerBase
	{     
	    public ComplexSpectrumMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base (measSyncObject, keys, dic, appName, measName)
	    {
	    }

        /// <summary>
        /// Stores the generator that AddResults reads; until this runs, _ResultsGenerator is null
        /// and AddResults throws NullReferenceException on its first property read.
        /// </summary>
        public void Initialize(ResultsGenerator resultsGenerator)
        {
            _ResultsGenerator = resultsGenerator;
        }

        /// <summary>
        /// Reads each generator property at call time, so every call publishes whatever arrays the
        /// generator holds at that moment.
        /// </summary>
        protected override void AddResults()
        {
            var singleIndexResults = _ResultsGenerator.ScpiIndex1Results;
            var indexIQdataMagSqrLog = _ResultsGenerator.IQdataMagSqrLog;
            var indexIQdataVolts = _ResultsGenerator.IQdataVolts;
            var indexFFTdataMagSqrLog = _ResultsGenerator.FftData_MagSqrLog;
            var indexAveragedIQ = _ResultsGenerator.AveragedIQTrace;
            // Indices 6 and 8 have no generator source and are published as a one-element array
            // holding 0.0.
            var indexAveragedIQComplex = new double[] { 0.0 };
            var indexAveragedFFT = _ResultsGenerator.AveragedFftTrace_dBm;
            var indexAveragedFFTComplex = new double[] { 0.0 };
            var indexWindowData = _ResultsGenerator.WindowData;
            var indexCarrierFM = _ResultsGenerator.Phase_Rad;
            var indexFFTdataMagSqr = _ResultsGenerator.FftData_MagSqr;
            var indexAveragedFFTmagSqr = _ResultsGenerator.AveragedFftTrace_MagSqr;
            var magPhaseResults = _ResultsGenerator.ScpiIndex13Results;
            var IQDelta = _ResultsGenerator.IQDeltaDbTrace;
            var RelPhase = _ResultsGenerator.IQRelativePhaseTrace;
            var AvgIQDelta = _ResultsGenerator.AvgIQDeltaDbTrace;
            var AvgRelPhase = _ResultsGenerator.AvgIQRelativePhaseTrace;

            // The first argument is the result index, so the number decides which data a client
            // reads at that index.
            AddMeasResult(1, singleIndexResults);
            AddMeasResult(2, indexIQdataMagSqrLog);
            AddMeasResult(3, indexIQdataVolts);
            AddMeasResult(4, indexFFTdataMagSqrLog);
            AddMeasResult(5, indexAveragedIQ);
            AddMeasResult(6, indexAveragedIQComplex);
            AddMeasResult(7, indexAveragedFFT);
            AddMeasResult(8, indexAveragedFFTComplex);
            AddMeasResult(9, indexWindowData);
            AddMeasResult(10, indexCarrierFM);
            AddMeasResult(11, indexFFTdataMagSqr);
            AddMeasResult(12, indexAveragedFFTmagSqr);
            AddMeasResult(13, magPhaseResults);
            AddMeasResult(14, IQDelta);
            AddMeasResult(15, RelPhase);
            AddMeasResult(16, AvgIQDelta);
            AddMeasResult(17, AvgRelPhase);
        }

        private ResultsGenerator _ResultsGenerator;
    }
}
