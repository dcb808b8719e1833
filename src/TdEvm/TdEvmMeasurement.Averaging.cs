/*
 * Turns each result of the latest analysis, read from m_macMeas, into the average and maximum
 * values the measurement publishes, and also handles acquisition, error and auto-couple events.
 * Average filters out readings that are infinite or NaN. With averaging on it folds each reading
 * into running m_tmp* fields through the Averaging helpers; with averaging off it copies the
 * reading straight in. It then writes the m_tmp* values into the result parameters, converting IQ
 * offset, gain imbalance and code-domain values to dB through TranslateVoltSqrToDb. The m_tmp*
 * fields keep their values between calls, so the averages build up from one call to the next.
 * OnMacCompleted and OnIqErrorReport take m_lock, and DoAutoCouple changes its two parameters
 * between DependencyResolver.DeferResolve and Resolve.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Vsa;
using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO;
using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;
using System;
using System.Diagnostics.CodeAnalysis;
using Keysight.SA.Data;
using Keysight.Dca.Hooks;

namespace BriroDor.Measurements.TdEvm
{
    /// <summary>
    /// 3GPP TD Evm Measurement
    /// </summary>
    public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IXAutoScalingRequester, IIQCaptureMeasurement
    {
        /// <summary>
        /// This function does the errors results avg/max
        /// </summary>
        private void Average()
        {
            //do errors average
            if ( _averageState.Value == true )// average is on
            {
                //get the average count
                int tmpAverageCount = _averageCounter.Value;

                //do rho avg/max
                if ( m_macMeas.GlobalRho != double.NegativeInfinity && m_macMeas.GlobalRho != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRho ) )
                {
                    // Negative infinity marks an average with no valid reading yet; the
                    // averaging-off branch stores it when a reading is invalid. Resetting it to 0
                    // here means the Scalar call starts from zero and not from that marker.
                    if ( m_tmpRhoAvg == double.NegativeInfinity )
                        m_tmpRhoAvg = 0;
                    // tmpAverageCount is read once at the top, so every quantity in this call is
                    // averaged with the same count.
                    m_tmpRhoAvg = Averaging.DoAverage( m_macMeas.GlobalRho, m_tmpRhoAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    // The maximum field is passed in as it stands, without the reset to 0 that the
                    // average field gets.
                    m_tmpRhoMax = Averaging.DoAverage( m_macMeas.GlobalRho, m_tmpRhoMax, tmpAverageCount, Averaging.AverageType.Maximum );
                }
                //do rmsEvm avg/max
                if ( m_macMeas.GlobalRmsEVM != double.NegativeInfinity && m_macMeas.GlobalRmsEVM != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRmsEVM ) )
                {
                    // A reading that is infinite or NaN skips the whole block. The held average
                    // and maximum then keep their earlier values and are not cleared.
                    if ( m_tmpRmsEvmAvg == double.NegativeInfinity )
                        m_tmpRmsEvmAvg = 0;
                    m_tmpRmsEvmAvg = Averaging.DoAverage( m_macMeas.GlobalRmsEVM, m_tmpRmsEvmAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpRmsEvmMax = Averaging.DoAverage( m_macMeas.GlobalRmsEVM, m_tmpRmsEvmMax, tmpAverageCount, Averaging.AverageType.Maximum );
                }
                //do peakEvm avg/max
                if ( m_macMeas.GlobalPeakEVM != double.NegativeInfinity && m_macMeas.GlobalPeakEVM != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalPeakEVM ) )
                {
                    // Peak EVM follows the same pattern: reset the average from the marker, then
                    // update the Scalar average and the Maximum value.
                    if ( m_tmpPeakEvmAvg == double.NegativeInfinity )
                        m_tmpPeakEvmAvg = 0;
                    m_tmpPeakEvmAvg = Averaging.DoAverage( m_macMeas.GlobalPeakEVM, m_tmpPeakEvmAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpPeakEvmMax = Averaging.DoAverage( m_macMeas.GlobalPeakEVM, m_tmpPeakEvmMax, tmpAverageCount, Averaging.AverageType.Maximum );
                }
                //do magErr avg/max
                if ( m_macMeas.GlobalRmsMagnitudeError != double.NegativeInfinity && m_macMeas.GlobalRmsMagnitudeError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRmsMagnitudeError ) )
                {
                    // RMS magnitude error follows the same reset-then-update steps as the
                    // quantities above.
                    if ( m_tmpMagErrorAvg == double.NegativeInfinity )
                        m_tmpMagErrorAvg = 0;
                    m_tmpMagErrorAvg = Averaging.DoAverage( m_macMeas.GlobalRmsMagnitudeError, m_tmpMagErrorAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    // RMS magnitude error uses DoAverage with Maximum here, while the peak
                    // magnitude error below uses DoAbsAverage with AbsMax.
                    m_tmpMagErrorMax = Averaging.DoAverage( m_macMeas.GlobalRmsMagnitudeError, m_tmpMagErrorMax, tmpAverageCount, Averaging.AverageType.Maximum );
                }
                //do peakMagErr avg/max
                if ( m_macMeas.GlobalPeakMagnitudeError != double.NegativeInfinity && m_macMeas.GlobalPeakMagnitudeError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalPeakMagnitudeError ) )
                {
                    // Peak magnitude error gets its average from the same marker reset.
                    if ( m_tmpPeakMagErrorAvg == double.NegativeInfinity )
                        m_tmpPeakMagErrorAvg = 0;
                    m_tmpPeakMagErrorAvg = Averaging.DoAverage( m_macMeas.GlobalPeakMagnitudeError, m_tmpPeakMagErrorAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    // DoAbsAverage with AbsMax is used for quantities that can carry a sign: peak
                    // magnitude error, peak phase error, frequency error, IQ offset, quadrature
                    // error, gain imbalance and time offset.
                    m_tmpPeakMagErrorMax = Averaging.DoAbsAverage( m_macMeas.GlobalPeakMagnitudeError, m_tmpPeakMagErrorMax, tmpAverageCount, Averaging.AverageType.AbsMax );
                }
                //do rmsPhaseErr avg/max
                if ( m_macMeas.GlobalRmsPhaseError != double.NegativeInfinity && m_macMeas.GlobalRmsPhaseError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRmsPhaseError ) )
                {
                    // RMS phase error is averaged like RMS EVM, with a Maximum update.
                    if ( m_tmpPhaseErrorAvg == double.NegativeInfinity )
                        m_tmpPhaseErrorAvg = 0;
                    m_tmpPhaseErrorAvg = Averaging.DoAverage( m_macMeas.GlobalRmsPhaseError, m_tmpPhaseErrorAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpPhaseErrorMax = Averaging.DoAverage( m_macMeas.GlobalRmsPhaseError, m_tmpPhaseErrorMax, tmpAverageCount, Averaging.AverageType.Maximum );
                }
                //do peakPhaseErr avg/max
                if ( m_macMeas.GlobalPeakPhaseError != double.NegativeInfinity && m_macMeas.GlobalPeakPhaseError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalPeakPhaseError ) )
                {
                    if ( m_tmpPeakPhaseErrorAvg == double.NegativeInfinity )
                        m_tmpPeakPhaseErrorAvg = 0;
                    m_tmpPeakPhaseErrorAvg = Averaging.DoAverage( m_macMeas.GlobalPeakPhaseError, m_tmpPeakPhaseErrorAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    // Peak phase error uses the AbsMax path, unlike the RMS phase error just
                    // above.
                    m_tmpPeakPhaseErrorMax = Averaging.DoAbsAverage( m_macMeas.GlobalPeakPhaseError, m_tmpPeakPhaseErrorMax, tmpAverageCount, Averaging.AverageType.AbsMax );
                }
                //do peakCde avg/max
                if ( m_macMeas.CalculatedPeakCdeValue != double.NegativeInfinity && m_macMeas.CalculatedPeakCdeValue != double.PositiveInfinity && false == double.IsNaN( m_macMeas.CalculatedPeakCdeValue ) )
                {
                    // Peak code domain error is averaged here, and the code position of its
                    // maximum is tracked as well.
                    if ( m_tmpPeakCdeAvg == double.NegativeInfinity )
                        m_tmpPeakCdeAvg = 0;
                    m_tmpPeakCdeAvg = Averaging.DoAverage( m_macMeas.CalculatedPeakCdeValue, m_tmpPeakCdeAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpPeakCdeMax = Averaging.DoAverage( m_macMeas.CalculatedPeakCdeValue, m_tmpPeakCdeMax, tmpAverageCount, Averaging.AverageType.Maximum );
                    // The position moves only when the returned maximum equals this reading
                    // exactly. For example, if the held maximum becomes 0.03 and this reading is
                    // 0.03, its code level and index are stored; if the held value stays an
                    // earlier 0.02, the stored position is left alone. A reading equal to an
                    // earlier maximum also moves the position to this reading.
                    if ( m_tmpPeakCdeMax == m_macMeas.CalculatedPeakCdeValue )
                    {
                        // The position is written only here, so when the maximum does not change,
                        // the position still names the reading that set the maximum.
                        m_tmpPeakCdePosCodeLength = m_macMeas.CalculatedPeakCdeCodeLevel;
                        m_tmpPeakCdePosCodeIndex = m_macMeas.CalculatedPeakCdeCodeIndex;
                    }
                }
                //do m_tmpPeakActiveCdeAvg/max
                if ( 
                    m_macMeas.CalculatedPeakActiveCdeValue != double.NegativeInfinity && 
                    m_macMeas.CalculatedPeakActiveCdeValue != double.PositiveInfinity && 
                    false == double.IsNaN( m_macMeas.CalculatedPeakActiveCdeValue ) )
                {
                    // Peak active code domain error uses the same average, maximum and position
                    // tracking as the peak code domain error above.
                    if ( m_tmpPeakActiveCdeAvg == double.NegativeInfinity )
                        m_tmpPeakActiveCdeAvg = 0;
                    m_tmpPeakActiveCdeAvg = Averaging.DoAverage( m_macMeas.CalculatedPeakActiveCdeValue, m_tmpPeakActiveCdeAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpPeakActiveCdeMax = Averaging.DoAverage( m_macMeas.CalculatedPeakActiveCdeValue, m_tmpPeakActiveCdeMax, tmpAverageCount, Averaging.AverageType.Maximum );
                    // The same exact-equality test ties the stored active code level and index to
                    // the reading that produced the current maximum.
                    if ( m_tmpPeakActiveCdeMax == m_macMeas.CalculatedPeakActiveCdeValue )
                    {
                        m_tmpPeakActiveCdePosCodeLength = m_macMeas.CalculatedPeakActiveCdeCodeLevel;
                        m_tmpPeakActiveCdePosCodeIndex = m_macMeas.CalculatedPeakActiveCdeCodeIndex;
                    }
                }
                //do freqErr avg/max
                if ( m_macMeas.GlobalRmsFrequencyError != double.NegativeInfinity && m_macMeas.GlobalRmsFrequencyError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRmsFrequencyError ) )
                {
                    // RMS frequency error is averaged with Scalar, but its maximum uses the AbsMax
                    // path.
                    if ( m_tmpFreqErrorAvg == double.NegativeInfinity )
                        m_tmpFreqErrorAvg = 0;
                    m_tmpFreqErrorAvg = Averaging.DoAverage( m_macMeas.GlobalRmsFrequencyError, m_tmpFreqErrorAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpFreqErrorMax = Averaging.DoAbsAverage( m_macMeas.GlobalRmsFrequencyError, m_tmpFreqErrorMax, tmpAverageCount, Averaging.AverageType.AbsMax );
                }
                //do iqOffset avg/max
                if ( m_macMeas.CalculatedGlobalIQOffset != double.NegativeInfinity && m_macMeas.CalculatedGlobalIQOffset != double.PositiveInfinity && false == double.IsNaN( m_macMeas.CalculatedGlobalIQOffset ) )
                {
                    // IQ offset is averaged in linear units here; the conversion to dB happens
                    // only when the results are published.
                    if ( m_tmpIqOffsetAvg == double.NegativeInfinity )
                        m_tmpIqOffsetAvg = 0;
                    m_tmpIqOffsetAvg = Averaging.DoAverage( m_macMeas.CalculatedGlobalIQOffset, m_tmpIqOffsetAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpIqOffsetMax = Averaging.DoAbsAverage( m_macMeas.CalculatedGlobalIQOffset, m_tmpIqOffsetMax, tmpAverageCount, Averaging.AverageType.AbsMax );
                }
                //do quadErr avg/max
                if ( m_macMeas.GlobalIqQuadratureSkewInDegs != float.NegativeInfinity && m_macMeas.GlobalIqQuadratureSkewInDegs != float.PositiveInfinity && false == float.IsNaN( m_macMeas.GlobalIqQuadratureSkewInDegs ) )
                {
                    // GlobalIqQuadratureSkewInDegs is a float, so it is checked against float
                    // infinities and float.IsNaN, then widened to double when it is stored.
                    if ( m_tmpQuadErrorAvg == double.NegativeInfinity )
                        m_tmpQuadErrorAvg = 0;
                    m_tmpQuadErrorAvg = Averaging.DoAverage( m_macMeas.GlobalIqQuadratureSkewInDegs, m_tmpQuadErrorAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpQuadErrorMax = Averaging.DoAbsAverage( m_macMeas.GlobalIqQuadratureSkewInDegs, m_tmpQuadErrorMax, tmpAverageCount, Averaging.AverageType.AbsMax );
                }
                //do gainImbalance avg/max
                if ( m_macMeas.CalculatedGlobalGainImb != double.NegativeInfinity && m_macMeas.CalculatedGlobalGainImb != double.PositiveInfinity && false == double.IsNaN( m_macMeas.CalculatedGlobalGainImb ) )
                {
                    // Gain imbalance is kept in linear units, like IQ offset, until it is
                    // published.
                    if ( m_tmpGainImbalanceAvg == double.NegativeInfinity )
                        m_tmpGainImbalanceAvg = 0;
                    m_tmpGainImbalanceAvg = Averaging.DoAverage( m_macMeas.CalculatedGlobalGainImb, m_tmpGainImbalanceAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpGainImbalanceMax = Averaging.DoAbsAverage( m_macMeas.CalculatedGlobalGainImb, m_tmpGainImbalanceMax, tmpAverageCount, Averaging.AverageType.AbsMax );
                }
                //do timeOffset avg/max
                if ( m_macMeas.CalculatedSlotTimeOffset != double.NegativeInfinity && m_macMeas.CalculatedSlotTimeOffset != double.PositiveInfinity && false == double.IsNaN( m_macMeas.CalculatedSlotTimeOffset ) )
                {
                    // Slot time offset is published as it is, with no dB conversion.
                    if ( m_tmpTimeOffsetAvg == double.NegativeInfinity )
                        m_tmpTimeOffsetAvg = 0;
                    m_tmpTimeOffsetAvg = Averaging.DoAverage( m_macMeas.CalculatedSlotTimeOffset, m_tmpTimeOffsetAvg, tmpAverageCount, Averaging.AverageType.Scalar );
                    m_tmpTimeOffsetMax = Averaging.DoAbsAverage( m_macMeas.CalculatedSlotTimeOffset, m_tmpTimeOffsetMax, tmpAverageCount, Averaging.AverageType.AbsMax );
                }
            }
            else// average off
            {
                //set rho avg/max
                if ( m_macMeas.GlobalRho != double.NegativeInfinity && m_macMeas.GlobalRho != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRho ) )
                {
                    // With averaging off, the current reading becomes both the average and the
                    // maximum, so nothing from earlier calls is carried forward.
                    m_tmpRhoAvg = m_macMeas.GlobalRho;
                    m_tmpRhoMax = m_macMeas.GlobalRho;
                }
                else
                {
                    // An invalid reading stores the negative-infinity marker in both fields. This
                    // is the value the averaging-on branch resets to 0 if averaging is switched on
                    // later.
                    m_tmpRhoAvg = double.NegativeInfinity;
                    m_tmpRhoMax = double.NegativeInfinity;
                }
                //set rmsEvm avg/max
                if ( m_macMeas.GlobalRmsEVM != double.NegativeInfinity && m_macMeas.GlobalRmsEVM != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRmsEVM ) )
                {
                    m_tmpRmsEvmAvg = m_macMeas.GlobalRmsEVM;
                    m_tmpRmsEvmMax = m_macMeas.GlobalRmsEVM;
                }
                else
                {
                    m_tmpRmsEvmAvg = double.NegativeInfinity;
                    m_tmpRmsEvmMax = double.NegativeInfinity;
                }
                //set peakEvm avg/max
                if ( m_macMeas.GlobalPeakEVM != double.NegativeInfinity && m_macMeas.GlobalPeakEVM != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalPeakEVM ) )
                {
                    m_tmpPeakEvmAvg = m_macMeas.GlobalPeakEVM;
                    m_tmpPeakEvmMax = m_macMeas.GlobalPeakEVM;
                }
                else
                {
                    m_tmpPeakEvmAvg = double.NegativeInfinity;
                    m_tmpPeakEvmMax = double.NegativeInfinity;
                }
                //set magErr avg/max
                if ( m_macMeas.GlobalRmsMagnitudeError != double.NegativeInfinity && m_macMeas.GlobalRmsMagnitudeError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRmsMagnitudeError ) )
                {
                    m_tmpMagErrorAvg = m_macMeas.GlobalRmsMagnitudeError;
                    m_tmpMagErrorMax = m_macMeas.GlobalRmsMagnitudeError;
                }
                else
                {
                    m_tmpMagErrorAvg = double.NegativeInfinity;
                    m_tmpMagErrorMax = double.NegativeInfinity;
                }
                //set peakMagErr avg/max
                if ( m_macMeas.GlobalPeakMagnitudeError != double.NegativeInfinity && m_macMeas.GlobalPeakMagnitudeError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalPeakMagnitudeError ) )
                {
                    m_tmpPeakMagErrorAvg = m_macMeas.GlobalPeakMagnitudeError;
                    m_tmpPeakMagErrorMax = m_macMeas.GlobalPeakMagnitudeError;
                }
                else
                {
                    m_tmpPeakMagErrorAvg = double.NegativeInfinity;
                    m_tmpPeakMagErrorMax = double.NegativeInfinity;
                }
                //set rmsPhaseErr avg/max
                if ( m_macMeas.GlobalRmsPhaseError != double.NegativeInfinity && m_macMeas.GlobalRmsPhaseError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRmsPhaseError ) )
                {
                    m_tmpPhaseErrorAvg = m_macMeas.GlobalRmsPhaseError;
                    m_tmpPhaseErrorMax = m_macMeas.GlobalRmsPhaseError;
                }
                else
                {
                    m_tmpPhaseErrorAvg = double.NegativeInfinity;
                    m_tmpPhaseErrorMax = double.NegativeInfinity;
                }
                //set peakPhaseErr avg/max
                if ( m_macMeas.GlobalPeakPhaseError != double.NegativeInfinity && m_macMeas.GlobalPeakPhaseError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalPeakPhaseError ) )
                {
                    m_tmpPeakPhaseErrorAvg = m_macMeas.GlobalPeakPhaseError;
                    m_tmpPeakPhaseErrorMax = m_macMeas.GlobalPeakPhaseError;
                }
                else
                {
                    m_tmpPeakPhaseErrorAvg = double.NegativeInfinity;
                    m_tmpPeakPhaseErrorMax = double.NegativeInfinity;
                }
                //set peakCde avg/max
                if ( m_macMeas.CalculatedPeakCdeValue != double.NegativeInfinity && m_macMeas.CalculatedPeakCdeValue != double.PositiveInfinity && false == double.IsNaN( m_macMeas.CalculatedPeakCdeValue ) )
                {
                    m_tmpPeakCdeAvg = m_macMeas.CalculatedPeakCdeValue;
                    m_tmpPeakCdeMax = m_macMeas.CalculatedPeakCdeValue;
                    // The code position comes straight from the current reading, because there is
                    // no earlier maximum to compare with.
                    m_tmpPeakCdePosCodeLength = m_macMeas.CalculatedPeakCdeCodeLevel;
                    m_tmpPeakCdePosCodeIndex = m_macMeas.CalculatedPeakCdeCodeIndex;
                }
                else
                {
                    m_tmpPeakCdeAvg = double.NegativeInfinity;
                    m_tmpPeakCdeMax = double.NegativeInfinity;
                    // With no valid reading, both position fields are set to 0 here. The timeslot
                    // branch below uses int.MinValue instead.
                    m_tmpPeakCdePosCodeLength = 0;
                    m_tmpPeakCdePosCodeIndex = 0;
                }
                //set m_tmpPeakActiveCdeAvg/max
                if ( 
                    m_macMeas.CalculatedPeakActiveCdeValue != double.NegativeInfinity && 
                    m_macMeas.CalculatedPeakActiveCdeValue != double.PositiveInfinity && 
                    false == double.IsNaN( m_macMeas.CalculatedPeakActiveCdeValue ) )
                {
                    m_tmpPeakActiveCdeAvg = m_macMeas.CalculatedPeakActiveCdeValue;
                    m_tmpPeakActiveCdeMax = m_macMeas.CalculatedPeakActiveCdeValue;
                    m_tmpPeakActiveCdePosCodeLength = m_macMeas.CalculatedPeakActiveCdeCodeLevel;
                    m_tmpPeakActiveCdePosCodeIndex = m_macMeas.CalculatedPeakActiveCdeCodeIndex;
                }
                else
                {
                    m_tmpPeakActiveCdeAvg = double.NegativeInfinity;
                    m_tmpPeakActiveCdeMax = double.NegativeInfinity;
                    m_tmpPeakActiveCdePosCodeLength = 0;
                    m_tmpPeakActiveCdePosCodeIndex = 0;
                }
                //set freqErr avg/max
                if ( m_macMeas.GlobalRmsFrequencyError != double.NegativeInfinity && m_macMeas.GlobalRmsFrequencyError != double.PositiveInfinity && false == double.IsNaN( m_macMeas.GlobalRmsFrequencyError ) )
                {
                    m_tmpFreqErrorAvg = m_macMeas.GlobalRmsFrequencyError;
                    m_tmpFreqErrorMax = m_macMeas.GlobalRmsFrequencyError;
                }
                else
                {
                    m_tmpFreqErrorAvg = double.NegativeInfinity;
                    m_tmpFreqErrorMax = double.NegativeInfinity;
                }
                //set iqOffset avg/max
                if ( m_macMeas.CalculatedGlobalIQOffset != double.NegativeInfinity && m_macMeas.CalculatedGlobalIQOffset != double.PositiveInfinity && false == double.IsNaN( m_macMeas.CalculatedGlobalIQOffset ) )
                {
                    m_tmpIqOffsetAvg = m_macMeas.CalculatedGlobalIQOffset;
                    m_tmpIqOffsetMax = m_macMeas.CalculatedGlobalIQOffset;
                }
                else
                {
                    m_tmpIqOffsetAvg = double.NegativeInfinity;
                    m_tmpIqOffsetMax = double.NegativeInfinity;
                }
                //set quadErr avg/max
                if ( m_macMeas.GlobalIqQuadratureSkewInDegs != float.NegativeInfinity && m_macMeas.GlobalIqQuadratureSkewInDegs != float.PositiveInfinity && false == float.IsNaN( m_macMeas.GlobalIqQuadratureSkewInDegs ) )
                {
                    // The float reading is widened to double when it is assigned.
                    m_tmpQuadErrorAvg = m_macMeas.GlobalIqQuadratureSkewInDegs;
                    m_tmpQuadErrorMax = m_macMeas.GlobalIqQuadratureSkewInDegs;
                }
                else
                {
                    m_tmpQuadErrorAvg = double.NegativeInfinity;
                    m_tmpQuadErrorMax = double.NegativeInfinity;
                }
                //set gainImbalance avg/max
                if ( m_macMeas.CalculatedGlobalGainImb != double.NegativeInfinity && m_macMeas.CalculatedGlobalGainImb != double.PositiveInfinity && false == double.IsNaN( m_macMeas.CalculatedGlobalGainImb ) )
                {
                    m_tmpGainImbalanceAvg = m_macMeas.CalculatedGlobalGainImb;
                    m_tmpGainImbalanceMax = m_macMeas.CalculatedGlobalGainImb;
                }
                else
                {
                    m_tmpGainImbalanceAvg = double.NegativeInfinity;
                    m_tmpGainImbalanceMax = double.NegativeInfinity;
                }
                //set timeOffset avg/max
                if ( m_macMeas.CalculatedSlotTimeOffset != double.NegativeInfinity && m_macMeas.CalculatedSlotTimeOffset != double.PositiveInfinity && false == double.IsNaN( m_macMeas.CalculatedSlotTimeOffset ) )
                {
                    m_tmpTimeOffsetAvg = m_macMeas.CalculatedSlotTimeOffset;
                    m_tmpTimeOffsetMax = m_macMeas.CalculatedSlotTimeOffset;
                }
                else
                {
                    m_tmpTimeOffsetAvg = double.NegativeInfinity;
                    m_tmpTimeOffsetMax = double.NegativeInfinity;
                }
            }
            //update the values
            m_rhoAvg.Value = m_tmpRhoAvg;
            // Quantities that need no unit conversion are copied as they are, so a
            // negative-infinity marker reaches the published parameter unchanged.
            m_rhoMax.Value = m_tmpRhoMax;
            m_rmsEvmAvg.Value = m_tmpRmsEvmAvg;
            m_rmsEvmMax.Value = m_tmpRmsEvmMax;
            m_peakEvmAvg.Value = m_tmpPeakEvmAvg;
            m_peakEvmMax.Value = m_tmpPeakEvmMax;
            m_magErrorAvg.Value = m_tmpMagErrorAvg;
            m_magErrorMax.Value = m_tmpMagErrorMax;
            m_peakMagErrorAvg.Value = m_tmpPeakMagErrorAvg;
            m_peakMagErrorMax.Value = m_tmpPeakMagErrorMax;
            m_phaseErrorAvg.Value = m_tmpPhaseErrorAvg;
            m_phaseErrorMax.Value = m_tmpPhaseErrorMax;
            m_peakPhaseErrorAvg.Value = m_tmpPeakPhaseErrorAvg;
            m_peakPhaseErrorMax.Value = m_tmpPeakPhaseErrorMax;
            m_freqErrorAvg.Value = m_tmpFreqErrorAvg;
            m_freqErrorMax.Value = m_tmpFreqErrorMax;
            // The guard is needed because squaring negative infinity gives positive infinity, and
            // that would turn into a positive-infinity dB value. For a valid offset of 0.01, the
            // square is 1e-4, which gives -40 dB.
            if ( m_tmpIqOffsetAvg != double.NegativeInfinity )
                m_iqOffsetAvg.Value = TranslateVoltSqrToDb( m_tmpIqOffsetAvg * m_tmpIqOffsetAvg );
            else
                m_iqOffsetAvg.Value = double.NegativeInfinity;
            // The maximum IQ offset is squared and converted like the average. Squaring also makes
            // a negative value positive before the logarithm is taken.
            if ( m_tmpIqOffsetMax != double.NegativeInfinity )
                m_iqOffsetMax.Value = TranslateVoltSqrToDb( m_tmpIqOffsetMax * m_tmpIqOffsetMax );
            else
                m_iqOffsetMax.Value = double.NegativeInfinity;
            m_quadErrorAvg.Value = m_tmpQuadErrorAvg;
            m_quadErrorMax.Value = m_tmpQuadErrorMax;
            // Gain imbalance is squared before the dB conversion. For example, 1.0 gives 0 dB and
            // 0.5 gives about -6.02 dB.
            if ( m_tmpGainImbalanceAvg != double.NegativeInfinity )
                m_gainImbalanceAvg.Value = TranslateVoltSqrToDb( m_tmpGainImbalanceAvg * m_tmpGainImbalanceAvg );
            else
                m_gainImbalanceAvg.Value = double.NegativeInfinity;
            if ( m_tmpGainImbalanceMax != double.NegativeInfinity )
                m_gainImbalanceMax.Value = TranslateVoltSqrToDb( m_tmpGainImbalanceMax * m_tmpGainImbalanceMax );
            else
                m_gainImbalanceMax.Value = double.NegativeInfinity;
            // Time offset and quadrature error values go out in the units the analysis gave them.
            m_timeOffsetAvg.Value = m_tmpTimeOffsetAvg;
            m_timeOffsetMax.Value = m_tmpTimeOffsetMax;
            // The analysis timeslot value is cast to int. Only slots 8 and below publish code
            // domain results; higher values take the else branch, which blanks them.
            if ( (int)m_analysisTimeslot.Value <= 8 )
            {
                // Code domain values are passed to TranslateVoltSqrToDb without squaring, so they
                // are treated as power already. For example, 0.001 gives -30 dB.
                if ( m_tmpPeakCdeAvg != double.NegativeInfinity )
                    m_peakCdeAvg.Value = TranslateVoltSqrToDb( m_tmpPeakCdeAvg );
                else
                    m_peakCdeAvg.Value = double.NegativeInfinity;
                if ( m_tmpPeakCdeMax != double.NegativeInfinity )
                    m_peakCdeMax.Value = TranslateVoltSqrToDb( m_tmpPeakCdeMax );
                else
                    m_peakCdeMax.Value = double.NegativeInfinity;
                if ( m_tmpPeakActiveCdeAvg != double.NegativeInfinity )
                    m_peakActiveCdeAvg.Value = TranslateVoltSqrToDb( m_tmpPeakActiveCdeAvg );
                else
                    m_peakActiveCdeAvg.Value = double.NegativeInfinity;
                if ( m_tmpPeakActiveCdeMax != double.NegativeInfinity )
                    m_peakActiveCdeMax.Value = TranslateVoltSqrToDb( m_tmpPeakActiveCdeMax );
                else
                    m_peakActiveCdeMax.Value = double.NegativeInfinity;
                // The stored code positions are published alongside the dB values they belong to.
                m_peakCdePosCodeLength.Value = m_tmpPeakCdePosCodeLength;
                m_peakCdePosCodeIndex.Value = m_tmpPeakCdePosCodeIndex;
                m_peakActiveCdePosCodeLength.Value = m_tmpPeakActiveCdePosCodeLength;
                m_peakActiveCdePosCodeIndex.Value = m_tmpPeakActiveCdePosCodeIndex;
            }
            else
            {
                // For timeslots above 8, every code domain result is set to negative infinity and
                // every position to int.MinValue.
                m_peakCdeAvg.Value = double.NegativeInfinity;
                m_peakCdeMax.Value = double.NegativeInfinity;
                m_peakActiveCdeAvg.Value = double.NegativeInfinity;
                m_peakActiveCdeMax.Value = double.NegativeInfinity;
                m_peakCdePosCodeLength.Value = int.MinValue;
                m_peakCdePosCodeIndex.Value = int.MinValue;
                m_peakActiveCdePosCodeLength.Value = int.MinValue;
                m_peakActiveCdePosCodeIndex.Value = int.MinValue;
                // The held positions are reset as well. With averaging on they stay int.MinValue
                // until a later reading matches the maximum; with averaging off the next valid
                // reading sets them directly.
                m_tmpPeakCdePosCodeLength = int.MinValue;
                m_tmpPeakCdePosCodeIndex = int.MinValue;
                m_tmpPeakActiveCdePosCodeLength = int.MinValue;
                m_tmpPeakActiveCdePosCodeIndex = int.MinValue;
            }
        }

        /// <summary>
        /// translate volt^2 to db
        /// </summary>      
        private double TranslateVoltSqrToDb( double voltSqrVal )
        {
            // The floor keeps Math.Log10 away from zero and negative inputs, so the lowest result
            // is 10·log10(2.5e-15), about -146.02 dB. A NaN input fails the comparison and is
            // passed through to Log10 as NaN.
            if ( voltSqrVal < 2.5e-15 )
                voltSqrVal = 2.5e-15;
            // This converts a power ratio to dB; for example, 1e-4 gives -40 dB and 1 gives 0 dB.
            double dblVal = 10 * Math.Log10( voltSqrVal );
            return dblVal;
        }

        /// <summary>
        /// send autoscale event
        /// </summary>
        private void DoFireAutoScalingEvent()
        {
            //tell subscribers to autoy
            if ( YAutoScalingRequested != null )
                YAutoScalingRequested( this, null );
            //tell subscribers to autox
            if ( XAutoScalingRequested != null )
                XAutoScalingRequested( this, null );
        }

        /// <summary>
        /// Derived class overrides to do any custom auto coupling operations.
        /// </summary>      
        public override void DoAutoCouple( CoupleType option )
        {
            // Only CoupleType.Coupled turns the two parameters on; every other option turns them
            // off.
            bool bActive = option == CoupleType.Coupled ? true : false;
            // defer resolution of dependencies caused by setting autocoupled parameters
            DependencyResolver.DeferResolve();
            // Autocoupling each of these parameters should do everything we need
            m_centerFreqStepState.Value = bActive;
            // Both assignments must stay between DeferResolve and Resolve, so that dependencies
            // are settled once after both parameters have changed.
            m_ifGainAutoMan.Value = bActive;

            // resolve MeasControlEvent.DependenciesResolved
            DependencyResolver.Resolve();

            // display appropriate message line
            if ( m_messageService != null )
            {
                // Coupling posts the restart advisory, and uncoupling clears the message line.
                // When there is no message service, both steps are skipped.
                if ( bActive )
                    m_messageService.PostAdvisoryMsg( ApplicationResourceHelper.GetMessage( ResourceCatalog.files.Common.CommonResources.PressRestartToRequantize ) );
                else
                    m_messageService.ClearMsgLine();
            }
        }

        /// <summary>
        /// Handle the mac acquisition completed event.
        /// </summary>
        void OnMacCompleted( object sender, EventArgs e )
        {
            // m_lock is the same lock OnIqErrorReport takes, so the two handlers do not run their
            // bodies at the same time.
            lock ( m_lock )
            {
                // Both flags are set before AcquisitionDone is signalled, so code that responds to
                // the signal will see them already set.
                m_justDidAcq = true;
                m_acqCompleted = true;
                // signal acquisition done
                this.SignalMeasControlEv( MeasControlEv.AcquisitionDone );
            }
        }

        /// <summary>
        /// Handle the mac err condition event
        /// </summary>
        void OnIqErrorReport( object sender, EventArgs e )
        {
            // The error report is examined while holding m_lock, the lock the acquisition-complete
            // handler also uses.
            lock ( m_lock )
            {
                // A null argument skips the level check entirely.
                if ( e != null )
                {
                    // The direct cast throws InvalidCastException if the argument is not a
                    // TdMacErrorEventArgs.
                    TdMacErrorEventArgs evtArgs = ( TdMacErrorEventArgs )e;
                    // A report with no error ends the handler at once.
                    if ( evtArgs.Level == TdErrorLevel.ErrorNone )
                         return;
                    //We don't do anything when warnings are generated.
                    else if ( evtArgs.Level == TdErrorLevel.Warning )
                    {
                        // Warnings also leave the handler without any action.
                        return;
                    }
                }
            }
        }

        #region ForAverage

        /// <summary>
        /// Looks up four external-gain entries in the base DataDictionary by key and keeps
        /// references to them in fields.
        /// </summary>
        void GetReferenceOfExtGains()
        {
            // The as casts leave a field null when an entry is not of the expected parameter type.
            m_extGainPreamp = base.DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMs = base.DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBts = base.DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            // The selection entry is read as an IEnumParameter, unlike the three gain values,
            // which are read as IRelativeAmplitudeParameter.
            m_extGainValueSelection = base.DataDictionary["ExternalGainValueSelection"] as IEnumParameter;

        }

        #endregion
    }
}
