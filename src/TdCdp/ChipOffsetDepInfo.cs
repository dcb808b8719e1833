/*
 * Lowers the chip offset so that IQ chips plus offset do not exceed 704 divided by the spread code
 * length. It runs after IqChipsDepInfo, which has already capped the IQ chip count at that same
 * limit.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.TdCdp
	{
	public class ChipOffsetDepInfo : DataObjDepInfo
		{
		private readonly IIntParameter _iqChips;
		private readonly IIntParameter _chipOffset;
		private readonly IIntParameter _spreadCodeLen;

		/// <summary>
		/// Chip Offset DepInfo
		/// </summary>
		public ChipOffsetDepInfo(IIntParameter chipOffset, IIntParameter iqChips, IIntParameter spreadCodeLen) :
			base(chipOffset, new Type[] { typeof(IqChipsDepInfo) }) {
			this._iqChips = iqChips;
			this._chipOffset = chipOffset;
			this._spreadCodeLen = spreadCodeLen;
			}

		#region OverrideMethod
		public override void FirstChange() {
			base.FirstChange();
			AdjustMaxValue();
			}
		public override void Adjust() {
			AdjustMaxValue();
			}
		#endregion
		private void AdjustMaxValue() {
			// The division is an integer one: with a length of 16 the limit is 44, so 30 IQ chips
			// with offset 20 (a total of 50) set the offset to 14.
			if (704 / (int)_spreadCodeLen.Value < (int)_iqChips.Value + (int)_chipOffset.Value) {
				int chipOffset = (int)_chipOffset.Value;
				int iqChips = (int)_iqChips.Value;
				chipOffset = (int)(704 / (int)_spreadCodeLen.Value) - iqChips;
				_chipOffset.Value = (int)chipOffset;
				}
			}
		}
	}
