/*
 * Derives one frequency from an input and a fixed frequency: it subtracts for the upper sideband,
 * and otherwise adds, or subtracts the other way for LoTo3GHz.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    public class SystemDownconvResolveRule : IFreqResolveRule
    {
        public double Resolve(double inputFreq, double fixedFreq, object[] parameters)
        {
            // The parameters array needs at least three entries, with the mode at index 0 and the
            // sideband at index 2, or the indexing or casts throw.
            BriroDor.Types.ExtLOMode extLOMode = (BriroDor.Types.ExtLOMode)parameters[0]; 
            BriroDor.Types.SideBandTypes sideBandType = (BriroDor.Types.SideBandTypes)parameters[2];

            double result;
            switch (sideBandType)
            {
                case BriroDor.Types.SideBandTypes.USB:
                    // Example: input 5 and fixed 2 give 3.
                    result = inputFreq - fixedFreq;
                    break;
                default:
                    // Every sideband other than USB lands here: with LoTo3GHz, fixed 5 and input 2
                    // give 3; otherwise they give 7.
                    if (extLOMode == BriroDor.Types.ExtLOMode.LoTo3GHz)
                        result = fixedFreq - inputFreq;
                    else
                        result = inputFreq + fixedFreq; 
                    break;
            }

            return result;
        }
    }
}
