/*
 * Supplies the noise-figure inputs to the RF input power-ranging base class: the first measurement
 * frequency, the mechanical attenuation value, a fixed 12 peak-to-average ratio, and MAX_AUTO_RF
 * mode.
 */
using BriroDor.Application;
using BriroDor.Vsa;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureRfInputPowerRange : RFInputPowerRange
    {
        protected override double GetCenterFreq(IDataDictionary data)
        {
            // Takes element 0 of the measurement frequency list as the centre frequency.
            return (double)data.SafeGet<IListParameter>(NameStrings.MeasFreqList).Value[0];
        }

        protected override double GetPeakPower(IDataDictionary data)
        {
            return data.SafeGetValue<double>("Mechanical Atten");
        }

        protected override double GetPeakToAvgRatio(IDataDictionary data)
        {
            return 12;
        }

        protected override PowerRangingMode GetRangeMode(IDataDictionary data)
        {
            return PowerRangingMode.MAX_AUTO_RF;
        }
    }
}
