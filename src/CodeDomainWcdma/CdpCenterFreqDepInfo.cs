using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// dependency information class for Plugin.CenterFreq
	/// </summary>
    public class CdpCenterFreqDepInfo : DataObjDepInfo
    {
        public CdpCenterFreqDepInfo(IFrequencyParameter centerFrequency)
            : base(centerFrequency)
        {
        }
    }
}
