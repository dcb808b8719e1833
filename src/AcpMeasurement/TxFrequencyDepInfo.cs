/*
 * Derives TxFrequency from ChannelNum and Geography, adjusting after their dependency infos, and
 * FirstChange runs the same adjustment.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement
{
    public class TxFrequencyDepInfo : DataObjDepInfo
    {
        private static System.Type[] sups = new System.Type[] { typeof(BTChannelNumberDepInfo), typeof(BTGeographyDepInfo) };

		public TxFrequencyDepInfo(IDataDictionary dd)
			: base((IFrequencyParameter)dd["TxFrequency"], dd, sups)
		{ }

        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            IFrequencyParameter TxFrequency = _data.SafeGet<IFrequencyParameter>("TxFrequency");
            IDoubleParameter ChannelNum = _data.SafeGet<IDoubleParameter>("ChannelNum");
            IEnumParameter geo = _data["Geography"] as IEnumParameter;

            // Rounds the channel number half up before the base adjustment, so 3.5 becomes 4 and
            // 3.4 becomes 3.
            int ChannelNum_Integer = (int)Math.Floor(ChannelNum.Value);
            if ((ChannelNum.Value - ChannelNum_Integer) >= 0.5)
            {
                ChannelNum_Integer = ChannelNum_Integer + 1;
            }

			base.Adjust();
           
            // Channels are 1 MHz apart from a base that depends on geography: channel 39 gives
            // 2.441 GHz for Others and 2.493 GHz otherwise.
            if (((BtModeStateFactory.Geography)geo.Value) == BtModeStateFactory.Geography.Others)
            {
                TxFrequency.Value = ((ChannelNum_Integer * Constants.INTEGRATION_SPAN) + 2.402e9);
            }
            else
            {
                TxFrequency.Value = ((ChannelNum_Integer * Constants.INTEGRATION_SPAN) + 2.454e9);
            }
        }
	}
}
