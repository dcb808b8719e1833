/*
 * Steps the offset resolution bandwidth through a fixed 1-3-10 sequence that ends at 8e6. Stepping
 * starts from the hardware RBW parameter rather than from the value passed in. After stepping, the
 * result is adjusted for the current offset filter type and bandwidth: a Fourier -3 dB filter is
 * capped at 8e6, a Fourier -6 dB filter is scaled, and a Flattop filter is held at 3 or above.
 */
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class OffsetRbwStepProvider : INumericStepProvider<double>, INumericStepProvider, INumericSequenceProvider<double>, INumericSequenceProvider
    {
        private readonly IEnumParameter _offsetFilterType;
        private readonly IEnumParameter _offsetFilterBw;
        private readonly IFrequencyParameter _offsetResBw_HW;
        /// <summary>
        /// UpTable and DownTable hold the same values in opposite order. This lets each helper scan
        /// forward and return the first entry past the current value.
        /// </summary>
        private static readonly double[] UpTable = new double[15]
        {
            1.0,
            3.0,
            10.0,
            30.0,
            100.0,
            300.0,
            1000.0,
            3000.0,
            10000.0,
            30000.0,
            100000.0,
            300000.0,
            1000000.0,
            3000000.0,
            8000000.0
        };
        private static readonly double[] DownTable = new double[15]
        {
            8000000.0,
            3000000.0,
            1000000.0,
            300000.0,
            100000.0,
            30000.0,
            10000.0,
            3000.0,
            1000.0,
            300.0,
            100.0,
            30.0,
            10.0,
            3.0,
            1.0
        };

        public OffsetRbwStepProvider(
          IEnumParameter offsetFilterType,
          IEnumParameter offsetFilterBw,
          IFrequencyParameter offsetResBw_HW)
        {
            this._offsetFilterType = offsetFilterType;
            this._offsetFilterBw = offsetFilterBw;
            this._offsetResBw_HW = offsetResBw_HW;
        }

        public double GetNextValue(double currentValue, int stepCount)
        {
            if (this._offsetFilterType == null || this._offsetFilterBw == null || this._offsetResBw_HW == null)
                return currentValue;
            // The passed-in value is overwritten, so stepping always starts from the hardware RBW
            // parameter.
            currentValue = this._offsetResBw_HW.Value;
            // Each unit of stepCount is one table step. Zero skips both loops and returns the
            // hardware value with only the filter adjustment applied.
            if (stepCount < 0)
            {
                for (int index = 0; index < -1 * stepCount; ++index)
                    currentValue = this.GetNextValueDown(currentValue);
            }
            else if (stepCount > 0)
            {
                for (int index = 0; index < stepCount; ++index)
                    currentValue = this.GetNextValueUp(currentValue);
            }
            // Fourier -3 dB caps values above 8e6 at 8e6. Fourier -6 dB maps 8e6 to 9.7e6 and
            // multiplies any other value by 1.407, so 300 becomes 422.1. Other Fourier bandwidths
            // pass through unchanged. Flattop raises values below 3 to 3, and any other filter
            // type passes through.
            return (FilterType)this._offsetFilterType.Value != FilterType.FourierBandwidth ? ((FilterType)this._offsetFilterType.Value == FilterType.Flattop ? (currentValue >= 3.0 ? currentValue : 3.0) : currentValue) : ((FilterBW)this._offsetFilterBw.Value != FilterBW.Minus3dB ? (!((FilterBW)this._offsetFilterBw.Value == FilterBW.Minus6dB) ? currentValue : (currentValue == 8000000.0 ? 9700000.0 : currentValue * 1.407)) : (currentValue <= 8000000.0 ? currentValue : 8000000.0));
        }

        /// <summary>
        /// Returns the first entry strictly greater than the value, or 8e6 when there is none. So
        /// 250 gives 300, 5 gives 10, and anything at or above 8e6, such as 9e6, gives 8e6.
        /// </summary>
        private double GetNextValueUp(double currentValue)
        {
            int index = 0;
            while (index < OffsetRbwStepProvider.UpTable.Length && currentValue >= OffsetRbwStepProvider.UpTable[index])
                ++index;
            if (index == OffsetRbwStepProvider.UpTable.Length)
                --index;
            return OffsetRbwStepProvider.UpTable[index];
        }

        /// <summary>
        /// Returns the first entry strictly smaller than the value, or 1 when there is none. So 250
        /// gives 100, and anything at or below 1 gives 1.
        /// </summary>
        private double GetNextValueDown(double currentValue)
        {
            int index = 0;
            while (index < OffsetRbwStepProvider.DownTable.Length && currentValue <= OffsetRbwStepProvider.DownTable[index])
                ++index;
            if (index == OffsetRbwStepProvider.DownTable.Length)
                --index;
            return OffsetRbwStepProvider.DownTable[index];
        }
    }
}
