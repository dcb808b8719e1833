/*
 * Grades a finished measurement against per-radio-device limits and publishes the results. If the
 * MAC layer reports a failure, every item is marked Fail. Otherwise five items are checked in a
 * fixed order, writing Pass or Fail into slots 0 to 4 of m_PassFailArray: RMS EVM, peak EVM, rho,
 * peak CDE and frequency error. The overall verdict is then stored, its inverse goes to
 * m_calcClimitsFailResult when that exists, and the array is published as m_passFailVector.
 */
using System;

using BriroDor.Physics;
using BriroDor.Graph.DrawEngine;
using BriroDor.MacUtilities;
using Common = BriroDor.Measurements.Common;


using Agilent.TMFramework.InstrumentIO;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.Measurements.Common;
using BriroDor.Application;

using BriroDor.Utils;
using Keysight.SA.InstConfInterfaces;
using BriroDor.GpsaEngine;
using BriroDor.Types;


namespace BriroDor.Measurements.TdEvm
{
    /// <summary>
    /// Measurement tdEvm class.
    /// </summary>
    public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement
    {
        #region PassFail

        /// <summary>
        /// Writes slots 0 to 4 only, so m_PassFailArray must hold at least five entries; slots
        /// beyond that keep their earlier values.
        /// </summary>
        private void PassFail()
        {
            bool verdict = true;
            // The radio device value indexes every limit array, so each array needs an entry for
            // each device.
            int radioDevice = (int)m_radioDevice.Value;
            int pass = 0;
            bool overallVerdict = true;

            // A MAC failure bypasses all the limit checks below.
            verdict = m_macMeas.PassFail;
            if (!verdict)
            {
                // MAC has reported a FAIL
                m_passFail.Value = verdict;
                // Every slot is set to Fail here, including any past index 4.
                for (int i = 0; i < m_PassFailArray.Length; ++i)
                    m_PassFailArray[i] = (double)global::Common.PassFail.Fail;
                if (m_calcClimitsFailResult != null)
                    m_calcClimitsFailResult.Value = true;
                m_passFailVector.Value = new SAListValue<double>(m_PassFailArray);
                return;
            }

            // Item 0
            if (m_rmsEvmMax.Value > m_emsEvmArray[radioDevice].Value)
            {
                // Fail
                m_PassFailArray[pass] = (double)global::Common.PassFail.Fail;
                // Any failing item clears the overall verdict, and later passes never set it back.
                overallVerdict = false;
            }
            else
            {
                // Pass
                m_PassFailArray[pass] = (double)global::Common.PassFail.Pass;
            }
            ++pass;

            // Item 1
            if (m_peakEvmMax.Value > m_peakEvmArray[radioDevice].Value)
            {
                // Fail
                m_PassFailArray[pass] = (double)global::Common.PassFail.Fail;
                overallVerdict = false;
            }
            else
            {
                // Pass
                m_PassFailArray[pass] = (double)global::Common.PassFail.Pass;
            }
            ++pass;

            // Item 2
            if (m_rhoAvg.Value < m_rhoArray[radioDevice].Value ||
                m_rhoMax.Value < m_rhoArray[radioDevice].Value)
            {
                // Fail
                m_PassFailArray[pass] = (double)global::Common.PassFail.Fail;
                overallVerdict = false;
            }
            else
            {
                // Pass
                m_PassFailArray[pass] = (double)global::Common.PassFail.Pass;
            }
            ++pass;

            // Item 3
            if (m_peakCdeMax.Value > m_peakCdeArray[radioDevice].Value)
            {
                // Fail
                m_PassFailArray[pass] = (double)global::Common.PassFail.Fail;
                overallVerdict = false;
            }
            else
            {
                // Pass
                m_PassFailArray[pass] = (double)global::Common.PassFail.Pass;
            }
            ++pass;

            // Item 4
            SupportedInputParameter inputs = _dataDictionary["SupportedInputs"] as SupportedInputParameter;
            // When the BBIQ input is active, the item passes with no frequency check and the
            // overall verdict is unchanged.
            if (inputs != null && inputs.SupportsBBIQ &&
                IoUtils.InputPortValue == SignalInput.BBIQ)
            {
                // Frequency error is not checked on the BBIQ input
                m_PassFailArray[pass] = (double)global::Common.PassFail.Pass;
            }
            else if (Math.Abs(m_freqErrorAvg.Value) * 1e6 / m_centerFreq.Value > m_freqErrorArray[radioDevice].Value ||
                Math.Abs(m_freqErrorMax.Value) * 1e6 / m_centerFreq.Value > m_freqErrorArray[radioDevice].Value)
            {
                // Fail
                m_PassFailArray[pass] = (double)global::Common.PassFail.Fail;
                overallVerdict = false;
            }
            else
            {
                // Pass
                m_PassFailArray[pass] = (double)global::Common.PassFail.Pass;
            }

            // This is true only if every one of the five items passed.
            m_passFail.Value = overallVerdict;
            if (m_calcClimitsFailResult != null)
                m_calcClimitsFailResult.Value = !overallVerdict;
            m_passFailVector.Value = new SAListValue<double>(m_PassFailArray);
        }

        #endregion
    }
}
