/*
 * Supplies the active carrier index bounds to the AcpMacUtil base from whichever carrier info the
 * collection currently selects. The collection is read again on every call, so a change of device
 * is followed.
 */
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Measurements.Acpr;

namespace BriroDor.Measurements.Acpr
{
    internal class McAcpMacUtil : AcpMacUtil
    {
        private readonly IMcAcpCarrierInfoCollection _carrierInfoCollection;

        public McAcpMacUtil(IMcAcpCarrierInfoCollection carrierInfoCollection)
        {
            _carrierInfoCollection = carrierInfoCollection;
        }

        protected override int GetUpperActiveCarrierIndex()
        {
            return _carrierInfoCollection.CurrentCarrierInfo.UpperActiveCarrierIndex;
        }

        protected override int GetLowerActiveCarrierIndex()
        {
            return _carrierInfoCollection.CurrentCarrierInfo.LowerActiveCarrierIndex;
        }
    }
}
