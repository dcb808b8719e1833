/*
 * Copies the first trace of the IF-mode measurement into buffers owned by the caller. The
 * constructor stores its collaborators and then looks up the per-MHz state and RBW parameters.
 * GetMacResults takes X values from the first user trace's output and Y values from the first
 * trace result, resizing the buffers only when their length differs. When per-MHz display is on,
 * it then rescales Y.
 */
using Agilent.Common.MemoryManager;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.MAC;
using Keysight.SA.Data;


namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class ResultsGenerator
    {
        #region Data Members

        private MonitorSpectrumMeasurement m_meas;
        private MonitorSpectrumIFMode m_MacMeas;
        private IDataDictionary m_data;
        private IMeasurementStatusBitsManager m_statusBitsManager;
        private ArrayManager<double> m_ArrayManagerDouble;
        private ArrayManager<float> m_ArrayManagerFloat;
        private IBooleanParameter _perMHzState;
        private IFrequencyParameter _rbw;

        // Particular Acq Max for "monitor mode"
        private int m_MaxAcqPoints = 4194304;
        #endregion
        #region Constructor
        public ResultsGenerator(MonitorSpectrumMeasurement meas, MonitorSpectrumIFMode macMeas, IDataDictionary data, IMeasurementStatusBitsManager statusBitsMgr, bool useExtGainBtsMs, int maxAcqPoints, ArrayManager<double> arrayManagerDouble, ArrayManager<float> arrayManagerFloat)
        {
            m_meas = meas;
            m_MacMeas = macMeas;
            m_data = data;
            m_statusBitsManager = statusBitsMgr;
            m_MaxAcqPoints = maxAcqPoints;
            m_ArrayManagerDouble = arrayManagerDouble;
            m_ArrayManagerFloat = arrayManagerFloat;
            // Must come after m_data is assigned, because it looks up parameters in that
            // dictionary.
            Initialize();
        }
        #endregion
        #region Initialize Function
        private void Initialize()
        {
            _perMHzState = m_data.SafeGet<IBooleanParameter>("PerMHzState");
            _rbw = m_data.SafeGet<IFrequencyParameter>(DC.NameStrings.IFRBW);

        }
        #endregion
        #region GetMacReults
        /// <summary>
        /// Returns with the buffers unchanged when either result is null or the point count is
        /// below 1.
        /// </summary>
        public void GetMacResults(ref ArraySegmentEx<double> traceX, ref ArraySegmentEx<float> traceY)
        {
            if ((m_MacMeas.UserTraces[0].Result == null) ||
                (m_MacMeas.TraceResults[0] == null))
            {
                return;
            }
            else
            {
                int numPoints = m_MacMeas.UserTraces[0].Result.NumPoints;
                if (numPoints < 1)
                    return;

                // Make sure our memory manager arrays are the right size
                if ((traceX.Length != numPoints) || (traceY.Length != numPoints))
                {
                    traceX.Resize(numPoints);
                    traceY.Resize(numPoints);
                }

                UserTrace firstUserTrace = m_MacMeas.UserTraces[0];
                ITimePlots firstUserResult = firstUserTrace.Output;
                for (int i = 0; i < numPoints; i++)
                {
                    traceX[i] = firstUserResult.X[i];
                    // The trace result is narrowed to float to fit the display buffer.
                    traceY[i] = (float)m_MacMeas.TraceResults[0][i];
                }

                if (_perMHzState.Value == true)
                {
                    // Converts the first numPoints Y values, starting at position 0, using the
                    // current RBW.
                    PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value, traceY, numPoints, 0) ;
                }
            }
        }
        #endregion
        public void ClearTrace(int i)
        {
        }

        public void ClearTraces()
        {
        }

        #region Public functions
        public void PrepareResources()
        {
            ClearTraces();
        }

        public void ReleaseResources()
        {
            ClearTraces();
        }
        #endregion
    }
}
