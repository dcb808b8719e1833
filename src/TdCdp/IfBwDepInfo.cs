/*
 * Sets the "InfoBw" bandwidth from the demodulated carrier count after the input-port,
 * baseband-IQ-input and carrier-number dep infos adjust. It first refreshes the parameter's
 * maximum from the "PlatformDatabase" table through InfoBwUtils.
 */
namespace BriroDor.Measurements.TdCdp
{
	using Keysight.SA.Data;
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using System;
    using System.Collections;

	public class IfBwDepInfo : DataObjDepInfo
	{
		private readonly IFrequencyParameter _ifbw;

        private readonly Hashtable _platform;

        private readonly IIntParameter _demodCarrierNumber;

		public IfBwDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, _superiors)
		{
			this._ifbw = data.SafeGet<IFrequencyParameter>("InfoBw");
            this._platform = (Hashtable)data["PlatformDatabase"];
            InfoBwUtils.GetMaxInfoBW(this._platform);
            this._demodCarrierNumber = data.SafeGet<IIntParameter>("Carrier Number");
		}

		public override void Adjust()
		{
            InfoBwUtils.AdjustMaxValue(this._ifbw, this._platform);
            InfoBwUtils.GetMaxInfoBW(this._platform);

            // A single carrier gets a fixed 1.5 MHz; more carriers get 1.6 MHz each, capped at the
            // maximum set just above.
            if (this._demodCarrierNumber.Value == 1)
            {
                this._ifbw.Value = 1500000;
                return;
            }

            // For example, 3 carriers give 4.8 MHz, which is replaced by the maximum whenever that
            // maximum is lower.
            double freq = this._demodCarrierNumber.Value * 1.6e6;

            if (freq > this._ifbw.MaxValue)
            {
                this._ifbw.Value = this._ifbw.MaxValue;
                return;
            }

            this._ifbw.Value = freq;
        }

		/// <summary>
		/// These superiors make Adjust run after the input source and carrier count settle; the
		/// base constructor reads this static array.
		/// </summary>
		private static Type[] _superiors = new Type[]
		{
			typeof(SignalInputPortDepInfo),
			typeof(BbiqSignalInputDepInfo),
            typeof(TdscdmaDemodCarrierNumberDepInfo),
		};
	}
}
