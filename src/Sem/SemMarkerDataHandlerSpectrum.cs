/*
 * Adapts spectrum marker handling for SEM. Center frequency and span are read from the
 * ViewCenterFreq and ViewSpan dictionary entries on every access, and a marker's Y value comes
 * from the delegate passed to the constructor.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Sem
{
    class SemMarkerDataHandlerSpectrum : MarkerDataHandlerSpectrum
    {
        private Func<double, double> _calcMarkerYPosition;

        public SemMarkerDataHandlerSpectrum(int markerCount, IDataDictionary dic, Func<double, double> calcMarkerYPosition)
            : base(markerCount, dic)
        {
            _calcMarkerYPosition = calcMarkerYPosition;
        }

        protected override Keysight.SA.Data.IDoubleParameter m_centerFrequency
        {
            get { return _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("ViewCenterFreq"); }
        }

        protected override Keysight.SA.Data.IDoubleParameter m_span
        {
            get { return _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("ViewSpan"); }
        }

        /// <summary>
        /// The trace is ignored: for a given xPos the result is whatever the delegate returns, and
        /// a null delegate throws NullReferenceException on the first call.
        /// </summary>
        protected override double CalcYValue(ListValue trace, double xPos)
        {
            return _calcMarkerYPosition(xPos);
        }
    }
}
