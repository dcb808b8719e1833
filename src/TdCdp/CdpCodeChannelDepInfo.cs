/*
 * Keeps the "Cdp Code Channel" value between 0 and one below the "Cdp Spread Code Len" value. The
 * check runs when the channel itself is edited and again after CdpSpreadCodeLengthDepInfo adjusts,
 * because that type is listed as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.TdCdp
{
    public class CdpCodeChannelDepInfo : DataObjDepInfo
    {
        private IIntParameter _spreadCodeLength;
        private IIntParameter _codeChannel;
        public CdpCodeChannelDepInfo(IDataDictionary info) : base(info["Cdp Code Channel"], info, new Type[] { typeof(CdpSpreadCodeLengthDepInfo) }, null)
        {
            this._spreadCodeLength = (IIntParameter)info["Cdp Spread Code Len"];
            this._codeChannel = (IIntParameter)info["Cdp Code Channel"];
        }

       public override void FirstChange()
       {
            DoChange();
        }

        public override void Adjust()
        {
            DoChange();
         }

        void DoChange()
        {
            int spreadCodeLength = _spreadCodeLength.Value;
            int codeChannel = _codeChannel.Value;

            if (codeChannel < 0)
            {
                codeChannel = 0;
            }

            // With a length of 8, channel 11 becomes 7 and channel -3 becomes 0; the lower clamp
            // runs first, then the upper one.
            if (codeChannel >= spreadCodeLength)
            {
                codeChannel = spreadCodeLength - 1;
            }

            _codeChannel.Value = codeChannel;
        }
    }
}
