/*
 * Keeps the record trigger type matched to the trigger style that IdenHelper derives from the data
 * dictionary while playback is on. With playback off, Adjust leaves the trigger type as it is.
 */
using Agilent.Physics;
using Common.DR;

namespace BriroDor.Measurements.Iden
{
    public class IdenDemodRecTriggerTypeDepInfo : DataObjDepInfo
    {
        #region Data
        DemodIdenMeasurement _meas;
        Keysight.SA.Data.IEnumParameter _trigType;
        #endregion

        #region Constructors
        public IdenDemodRecTriggerTypeDepInfo(
            DemodIdenMeasurement meas, 
            Keysight.SA.Data.IParameter targetVal, 
            string[] superior)
            : base(targetVal, meas.DataDictionary, superior, "IdenDemodRecTriggerTypeDepInfo")
        {
            _meas = meas;
            // Adjust reads and writes the target only through this enum view, so the target passed
            // in must be an enum parameter.
            _trigType = targetVal as Keysight.SA.Data.IEnumParameter;
        }
        #endregion

        #region Overrides
        public override void Adjust()
        {
            Keysight.SA.Data.IBooleanParameter boolenParameter = _data[BriroDor.Measurements.VSA.NameStringRecord.PlaybackOn] as Keysight.SA.Data.IBooleanParameter;
            Keysight.SA.Data.IEnumParameter enumParameter = _data[BriroDor.Measurements.VSA.NameStringSharedIden.SlotFormat] as Keysight.SA.Data.IEnumParameter;
            BriroDor.Measurements.VSA.IdenSlotFormat slotFormat = (BriroDor.Measurements.VSA.IdenSlotFormat)enumParameter.Value;

            // The slot format read just above plays no part in the choice; only the playback flag
            // decides whether the trigger type is touched.
            if (boolenParameter.Value)	// Playback ON
            {
                BriroDor.Measurements.VSA.TriggerStyle trigstyle = BriroDor.Measurements.VSA.IdenHelper.GetTriggerType(_data);
                // Writes only when the derived style differs, so a trigger type that already
                // matches is not set again.
                if ((BriroDor.Measurements.VSA.TriggerStyle)_trigType.Value != trigstyle)
                {
                    _trigType.Value = trigstyle;
                }
            }
        }
        #endregion

    }
}
