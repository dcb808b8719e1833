/*
 * Turns one measured burst held in m_macMeas into the published result fields. It first picks the
 * T0 and AM-PM offset inputs from the burst sync type, and derives amplitude droop. Then it either
 * folds each value into its result field through Averaging.DoAverage, using the shared
 * _averageCounter, or copies the raw value across. Last, it sets the fields that are never
 * averaged, including symbol-unit offsets built from the already averaged T0 and AM-PM values.
 */
using Keysight.SA.Data;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Dsp;
using Agilent.SAPhysics;
using BriroDor.MAC;

namespace BriroDor.Measurements.EdgeEvm
{
    public partial class EdgeEvmMeasurement : MeasurementBase
    {
        #region Get results members

       
        private void Average()
        {
            #region Get results

            // Both offsets are set on every branch below, so the averaging and copy blocks always
            // receive a defined value.
            double t0SrValue;
            double ampmSrValue;

            // The T0 offset is read only for SlotRising and ShortRisingEdge sync; every other sync
            // type gets the fixed value -999.0.
            if((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.SlotRising || (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.ShortRisingEdge)
            {
                t0SrValue = m_macMeas.T0OffsetSr;
            }
            else
            {
                t0SrValue = -999.0;
            }

            // The AM-PM offset applies only to ShortRisingEdge, a narrower set than the T0 offset.
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.ShortRisingEdge)
            {
                // The modulation scheme result is only refreshed under ShortRisingEdge sync;
                // otherwise it keeps its previous value.
                m_sresModScheme.Value = m_macMeas.ModFormatStr;
                if (m_sresModScheme.Value == "NB GMSK" ||
                    m_sresModScheme.Value == "SYNC GMSK" ||
                    m_sresModScheme.Value == "RACH GMSK")
                {
                    // These three GMSK formats get an AM-PM offset of exactly 0 instead of the
                    // measured value.
                    ampmSrValue = 0;
                }
                else
                {
                    ampmSrValue = m_macMeas.AMPMOffsetSr;
                }
            }
            else
            {
                ampmSrValue = -999.0;
            }
            // Rate times symbol count gives the droop over the whole burst, e.g. 0.001 × 142
            // symbols = 0.142.
            double ampDroopValue = m_macMeas.SymbolDroopRate * m_macMeas.TotalNumSymbols;

            #endregion           
                
            // Each result field is passed back as the prior value, so with averaging on the fields
            // carry state across calls.
            if (_averageState.Value)
            {
                // The same counter is used for every result, so all averaged results advance
                // together.
                int counter = _averageCounter.Value;

                // Do the averaging
                #region Results

                m_sresEvm95th.Value = Averaging.DoAverage(m_macMeas.NinetyFifthPercentileEVM, m_sresEvm95th.Value, counter, Averaging.AverageType.Scalar);
                m_sresEvmRms.Value = Averaging.DoAverage(m_macMeas.SymbolRmsEVM, m_sresEvmRms.Value, counter, Averaging.AverageType.Scalar);
                // Each Max field takes the same input as its average field but uses the Maximum
                // type, keeping a separate running figure.
                m_sresEvmRmsMax.Value = Averaging.DoAverage(m_macMeas.SymbolRmsEVM, m_sresEvmRmsMax.Value, counter, Averaging.AverageType.Maximum);
                m_sresEvmPeak.Value = Averaging.DoAverage(m_macMeas.SymbolPeakEVM, m_sresEvmPeak.Value, counter, Averaging.AverageType.Scalar);
                m_sresEvmPeakMax.Value = Averaging.DoAverage(m_macMeas.SymbolPeakEVM, m_sresEvmPeakMax.Value, counter, Averaging.AverageType.Maximum);
                m_sresMagErr.Value = Averaging.DoAverage(m_macMeas.SymbolRmsMagnitudeError, m_sresMagErr.Value, counter, Averaging.AverageType.Scalar);
                m_sresMagErrMax.Value = Averaging.DoAverage(m_macMeas.SymbolRmsMagnitudeError, m_sresMagErrMax.Value, counter, Averaging.AverageType.Maximum);
                m_sresPhaseErrRms.Value = Averaging.DoAverage(m_macMeas.SymbolRmsPhaseError, m_sresPhaseErrRms.Value, counter, Averaging.AverageType.Scalar);
                m_sresPhaseErrRmsMax.Value = Averaging.DoAverage(m_macMeas.SymbolRmsPhaseError, m_sresPhaseErrRmsMax.Value, counter, Averaging.AverageType.Maximum);
                // Peak phase error uses the Abs variants, AbsScalar and AbsMax, rather than Scalar
                // and Maximum.
                m_sresPhaseErrPeak.Value = Averaging.DoAverage(m_macMeas.SymbolPeakPhaseErrorAbs, m_sresPhaseErrPeak.Value, counter, Averaging.AverageType.AbsScalar);
                m_sresPhaseErrPeakMax.Value = Averaging.DoAverage(m_macMeas.SymbolPeakPhaseErrorAbs, m_sresPhaseErrPeakMax.Value, counter, Averaging.AverageType.AbsMax);
                m_sresFreqErr.Value = Averaging.DoAverage(m_macMeas.SymbolRmsFrequencyError, m_sresFreqErr.Value, counter, Averaging.AverageType.Scalar);
                m_sresFreqErrMax.Value = Averaging.DoAverage(m_macMeas.SymbolRmsFrequencyError, m_sresFreqErrMax.Value, counter, Averaging.AverageType.Maximum);
                m_sresIqOffset.Value = Averaging.DoAverage(m_macMeas.SymbolIQOffset, m_sresIqOffset.Value, counter, Averaging.AverageType.Scalar);
                m_sresIqOffsetMax.Value = Averaging.DoAverage(m_macMeas.SymbolIQOffset, m_sresIqOffsetMax.Value, counter, Averaging.AverageType.Maximum);
                m_sresAmpDroop.Value = Averaging.DoAverage(ampDroopValue, m_sresAmpDroop.Value, counter, Averaging.AverageType.Scalar);
                // Under a sync type with no offset, -999.0 is fed through the average each time.
                m_sresT0Offset.Value = Averaging.DoAverage(t0SrValue, m_sresT0Offset.Value, counter, Averaging.AverageType.Scalar);
                m_sresAMPMOffset.Value = Averaging.DoAverage(ampmSrValue, m_sresAMPMOffset.Value, counter, Averaging.AverageType.Scalar);

                #endregion
            }
            else
            {
                #region NoAverage

                // Without averaging, each average field and its Max partner both get the current
                // burst's value.
                m_sresEvm95th.Value = m_macMeas.NinetyFifthPercentileEVM;
                m_sresEvmRms.Value = m_macMeas.SymbolRmsEVM;
                m_sresEvmRmsMax.Value = m_macMeas.SymbolRmsEVM;
                m_sresEvmPeak.Value = m_macMeas.SymbolPeakEVM;
                m_sresEvmPeakMax.Value = m_macMeas.SymbolPeakEVM;
                m_sresMagErr.Value = m_macMeas.SymbolRmsMagnitudeError;
                m_sresMagErrMax.Value = m_macMeas.SymbolRmsMagnitudeError;
                m_sresPhaseErrRms.Value = m_macMeas.SymbolRmsPhaseError;
                m_sresPhaseErrRmsMax.Value = m_macMeas.SymbolRmsPhaseError;
                m_sresPhaseErrPeak.Value = m_macMeas.SymbolPeakPhaseErrorAbs;
                m_sresPhaseErrPeakMax.Value = m_macMeas.SymbolPeakPhaseErrorAbs;
                m_sresFreqErr.Value = m_macMeas.SymbolRmsFrequencyError;
                m_sresFreqErrMax.Value = m_macMeas.SymbolRmsFrequencyError;
                m_sresIqOffset.Value = m_macMeas.SymbolIQOffset;
                m_sresIqOffsetMax.Value = m_macMeas.SymbolIQOffset;
                m_sresAmpDroop.Value = ampDroopValue;
                m_sresT0Offset.Value = t0SrValue;
                m_sresAMPMOffset.Value = ampmSrValue;

                #endregion
            }

            //No averaging for these ones
            m_sresEvmPeakSym.Value = m_macMeas.SymbolPeakEVMIndex;
            // The cast forces floating-point division, turning a display-point index into symbols,
            // e.g. index 400 with 4 points per symbol gives 100.0; a zero divisor gives infinity
            // or NaN rather than an exception.
            m_sresPhaseErrPeakSym.Value = (double)m_macMeas.SymbolPeakPhaseErrorIndex / m_dispPointsPerSymbol.Value;
            m_sresMidambleOffset.Value = m_macMeas.MidambleOffset;
            m_sresMidambleLength.Value = m_macMeas.MidambleLength;
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.SlotRising || (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.ShortRisingEdge)
            {
                // This uses the averaged T0 offset, not the raw one, so it follows the averaging
                // state, e.g. 0.000002 × 270000 = 0.54.
                m_sresT0OffsetSym.Value = m_sresT0Offset.Value * m_macMeas.SymbolRateSr;
            }
            else
            {
                // The condition matches the one used for t0SrValue, so the symbol value is -999.0
                // exactly when the source offset is.
                m_sresT0OffsetSym.Value = -999.0;
            }
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.ShortRisingEdge)
            {
                // This is built from the averaged AM-PM offset; a GMSK format gives 0 here, since
                // its input was 0.
                m_sresAMPMOffsetSym.Value = m_sresAMPMOffset.Value * m_macMeas.SymbolRateSr;
            }
            else
            {
                m_sresAMPMOffsetSym.Value = -999.0;
            }
            #endregion
        }
    }
}
