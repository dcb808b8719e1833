/*
 * Steps a demod time value one position along the six-points-per-decade sequence from
 * CommonPPDSequence.NextVal, using a fixed 1 ms resolution.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Data;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using BriroDor.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    //----------------------------------------------------------------------------
    // Provider for Demod Time during in-scope GMSK/PSK/QAM/OQPSK measurements
    //----------------------------------------------------------------------------
    public class DemodTimeStepProvider : INumericStepProvider
    {
        double m_resolution;
        IDataDictionary m_state;

        public DemodTimeStepProvider(IDataDictionary state)
        {
            m_state = state;
            m_resolution = 0.001;       // 1 ms
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            // Only the sign of stepCount is used, and zero counts as up, so a count of 3 moves the
            // value the same single sequence position as a count of 1.
            StepDirection dir = stepCount >= 0 ? StepDirection.StepUp : StepDirection.StepDown;
            double nextVal = CommonPPDSequence.NextVal(curVal, m_resolution, CommonPPDSequence.sixPPD, dir);

            return nextVal;
        }
    }
}
