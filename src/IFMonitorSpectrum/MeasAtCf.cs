using static BriroDor.Names;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.GpsaEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// This class is the Meas At Cf class in the Emi library.
    /// </summary>
    public class MeasAtCf
    {
        /// <summary>
        /// MeasAtCfDelegate is a basic delegate for the MeasAtCf measurement action
        /// </summary>
        public delegate void DoMeasAtCfDelegate();

        private MonitorSpectrumMeasurement _monitorSpectrumMeas;
        private IDataDictionary _data;

        /// <summary>
        /// The constructor for the MeasAtCf class
        /// </summary>
        /// <param name="theMeas">
        /// The monitor spectrum measurement the MeasAtCf action runs on.
        /// </param>
        public MeasAtCf(IMeasurement theMeas)
        {
            // The cast gives null for any other measurement type, and the next line then throws.
            _monitorSpectrumMeas = theMeas as MonitorSpectrumMeasurement;
            _data = _monitorSpectrumMeas.DataDictionary;
        }

        /// <summary>
        /// Executes the MeasAtCf measurement.
        /// </summary>
        public void Execute()
        {
            ExecuteMeasAtCf();
        }

        /// <summary>
        /// Performs MeasAtCf measurement.
        /// </summary>
        public void ExecuteMeasAtCf()
        {
            _monitorSpectrumMeas.DoMeasAtCf();
            // Set only after DoMeasAtCf returns, so the SLISt command adds a result only after a
            // measurement has finished.
            _data.SafeGet<IBooleanParameter>(NameStrings.MeasAtCfReady).Value = true;
        }


    }
}
