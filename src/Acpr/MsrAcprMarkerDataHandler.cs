/*
 * Makes the ACPR marker handler read its center frequency from the MsrRFBWCenterFrequency entry of
 * the data dictionary, passing null as the base's second argument.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class MsrAcprMarkerDataHandler : AcprMarkerDataHandler
    {
        public MsrAcprMarkerDataHandler(IDataDictionary dic) : base(dic, null)
        {
        }

        protected override IDoubleParameter m_centerFrequency => _dataDictionary.SafeGet<IDoubleParameter>("MsrRFBWCenterFrequency");
    }
}
