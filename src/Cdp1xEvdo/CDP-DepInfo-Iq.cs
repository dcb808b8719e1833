using BriroDor.InstInterfaces;
using Common.DR;
using Common;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// cascade dependency relationships between measInterval and iqChips
    /// </summary>
    public class IqChipsDepInfo :
        global::Common.DR.DataObjDepInfo
    {

        private Keysight.SA.Data.IIntParameter _measInterval;
        private Keysight.SA.Data.IIntParameter _iqChips;
        public IqChipsDepInfo(Keysight.SA.Data.IIntParameter measInterval,
                              Keysight.SA.Data.IIntParameter iqChips)
            : base(iqChips, typeof(MeasIntervalDepInfo))
        {
            _measInterval = measInterval;
            _iqChips = iqChips;

        }
        /// <summary>
        /// if measInterval is adjusted to a lower value, iqChips needs to be manually reset to a new value,
        /// measInterval dependency info won't do it, since it will not be regarded as the instigator 
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Only shrinks iqChips; a smaller value already within measInterval is kept as the
            // user set it.
            if (_iqChips.Value > _measInterval.Value)
            {
                _iqChips.Value = _measInterval.Value;
            }
        }
        /// <summary>
        /// Once measInterval has instigated, iqChips is set equal to it, growing as well as
        /// shrinking.
        /// </summary>
        public override void Adjust()
        {
            _iqChips.Value = _measInterval.Value;
        }
    }

    /// <summary>
    /// max value of chip offset is: measInterval - iqChips
    /// </summary>
    public class ChipOffsetDepInfo :
        global::Common.DR.DataObjDepInfo
    {

        private Keysight.SA.Data.IIntParameter _measInterval;
        private Keysight.SA.Data.IIntParameter _iqChips;
        private Keysight.SA.Data.IIntParameter _chipOffset;

        public ChipOffsetDepInfo(Keysight.SA.Data.IIntParameter chipOffset,
                              Keysight.SA.Data.IIntParameter iqChips,
                              Keysight.SA.Data.IIntParameter measInterval)
            : base(chipOffset, typeof(IqChipsDepInfo), typeof(MeasIntervalDepInfo))
        {
            _measInterval = measInterval;
            _iqChips = iqChips;
            _chipOffset = chipOffset;
        }

        /// <summary>
        /// at begining, measInterval will be adjusted to "smaller or equal" meas mode chip lengh
        /// iqChips will be adjusted to measInterval
        /// chipOffset will be adjusted to measInterval - iqChips
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            AdjustMaxValue();
        }
        /// <summary>
        /// Without an instigator there is nothing to reconcile.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            // A new measInterval resets the offset to 0 instead of clamping it, so the capture
            // starts at the beginning.
            if (_dependencyResolver.Instigator.Name == typeof(MeasIntervalDepInfo).Name)
            {
                _chipOffset.Value = 0;
                return;
            }
            AdjustMaxValue();
        }

        /// <summary>
        /// Keeps iqChips + chipOffset &lt;= measInterval by pulling the offset down; e.g. interval
        /// 100, iqChips 80, offset 30 gives offset 20.
        /// </summary>
        private void AdjustMaxValue()
        {
            if (_measInterval.Value < _iqChips.Value + _chipOffset.Value)
            {
                int origChipOffset = _chipOffset.Value;
                int iqChips = _iqChips.Value;
                origChipOffset = _measInterval.Value - iqChips;
                _chipOffset.Value = origChipOffset;
            }
        }
    }
}
