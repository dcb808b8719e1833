/*
 * Snaps the FFT Length integer parameter to the nearest power of two when it is first changed.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    public class FftLengthDepInfo : DataObjDepInfo
    {
        public FftLengthDepInfo(IDataDictionary dic) : base(dic.SafeGet<Keysight.SA.Data.IIntParameter>("FFT Length"), dic) { }

        public override void FirstChange()
        {
            Keysight.SA.Data.IIntParameter isp = (Keysight.SA.Data.IIntParameter)_externalObj;
            // Rounding is done on the log2 value. For example, 3000 gives 11.55, which rounds to
            // 12 and becomes 4096; 1500 becomes 2048.
            int fl = (int)System.Math.Pow(2, System.Math.Round(System.Math.Log(isp.Value, 2)));	// round to the closest power of 2
            if (isp.Value != fl) { isp.Value = fl; }
        }
    }
}
