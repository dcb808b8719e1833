using System;
using System.Linq;

namespace BriroDor.Measurements.Acpr
{
    public class McAcpRbwDepInfo : AcpRbwDepInfo
    {
        private IMcAcpCarrierInfoCollection _carrierInfoCollection;

        public McAcpRbwDepInfo(IMcAcpCarrierInfoCollection carrierInfoCollection, BriroDor.InstInterfaces.IDataDictionary data, Type[] superiours)
            : base(data, superiours)
        {
            _carrierInfoCollection = carrierInfoCollection;
        }

        protected override void CheckLimitforSteppedBucket()
        {
        }

        protected override double CalculateRbw()
        {
            // MC : Take the smallest measurement bw of component carrier to see if the maximum of those is close to the limit.
            // MC : NOTE: This RBW is used for setting the window, so this is only used for the filter noise and does not apply to IBW and NBW
            double CarrierRbw = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList.Take(_carrierInfoCollection.CurrentCarrierInfo.NumberOfCarriers).Where(c => c.MeasureOn).DefaultIfEmpty(_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[0]).Min(c => c.CarrierRbw);

            return CarrierRbw;
        }
    }
}
