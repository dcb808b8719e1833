/*
 * Builds the frequency parameters for a CCDF-type measurement on top of SharedFreqStateFactory,
 * and the setup depends on the measurement mode. For any mode other than MeasMode.Ccdf, the base
 * constructor is handed an exclude list naming the center-frequency UI and frequency-offset
 * entries. The RF-input center frequency is then reset to 1 GHz. In every mode, a frequency
 * offset, if present, loses its StepProvider and RpgProvider. A center-frequency step, if present,
 * gets a 5 MHz default and a 100 Hz to 50 GHz range.
 */
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections;
using System.ComponentModel;

namespace BriroDor.Measurements.Ccdf
{
    [DesignerCategory("")]
    public class CcdfCenterFreqStateFactory : SharedFreqStateFactory
    {
        #region Public Methods

        public CcdfCenterFreqStateFactory(IDataDictionary data, IApplication parentApp,
                                        MeasMode measMode, bool supportExtMixing)
            : base(data, parentApp, BuildExcludeList(measMode), true, supportExtMixing)
        {
            if (measMode != MeasMode.Ccdf)
            {
                IFrequencyParameter centre = (IFrequencyParameter)_centerHW.GetFreqParm(SignalInput.RFInput);
                // 1 * 1000 * 1000 * 1000.0 is 1e9 Hz. Both default and value are set, so a preset
                // lands on the same 1 GHz.
                centre.DefaultValue = 1 * 1000 * 1000 * 1000.0;
                centre.Value = 1 * 1000 * 1000 * 1000.0;
            }

            // These fields are only adjusted when the base has filled them in.
            if (_freqOffset != null)
            {
                _freqOffset.StepProvider = null;
                _freqOffset.RpgProvider = null;
            }

            if (_cfStep != null)
            {
                _cfStep.DefaultValue = 5000000;
                _cfStep.MinValue = 100;
                _cfStep.MaxValue = 50 * 1000 * 1000 * 1000.0;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Keys are entry names and each maps to true. In Ccdf mode the table stays empty, so the
        /// base excludes nothing.
        /// </summary>
        private static Hashtable BuildExcludeList(MeasMode measMode)
        {
            Hashtable hashTable = new Hashtable();

            if (measMode != MeasMode.Ccdf)
            {
                hashTable.Add("Center Frequency UI", true);
                hashTable.Add("Frequency Offset", true);
            }

            return hashTable;
        }
        #endregion
    }
}
