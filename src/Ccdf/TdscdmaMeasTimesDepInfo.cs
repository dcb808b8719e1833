/*
 * Limits the slot-number parameter by the trigger source. With RF burst absolute, RF burst
 * relative or BBIQ, its maximum becomes 1; with any other source it becomes 9. The slot number is
 * the data object passed to the base, and TriggerSourceDepInfo is named as its superior.
 */
using System;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Interfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MacUtilities;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Utils;

using AmptValues = BriroDor.MAC.PhysicsEnums.EnumValueAmptDetectorType;
using BDChkDevice = BriroDor.Types.RadioDevice;
using NameStrings = BriroDor.Measurements.Ccdf.DataDictionaryNames;

namespace BriroDor.Measurements.Ccdf
{
    public class TdscdmaMeasTimesDepInfo : global::Common.DR.DataObjDepInfo
    {
        // Using slot number as primary dependency
        private readonly IIntParameter _slotNum;
        private IEnumParameter _triggerSource;
        /// <summary>
        /// Constructs Measurement Times dependency info
        /// </summary>
        public TdscdmaMeasTimesDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>(NameStrings.SlotNum), data, _superiors)
        {
            _slotNum = data.SafeGet<IIntParameter>(NameStrings.SlotNum);
            _triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
        }

        public override void Adjust()
        {
            // For example, a PeriodicTimer source allows up to 9 slots, while BBIQ allows only 1.
            if ((TriggerSource)_triggerSource.Value == TriggerSource.RfBurstAbs ||
                (TriggerSource)_triggerSource.Value == TriggerSource.RfBurstRel ||
                (TriggerSource)_triggerSource.Value == TriggerSource.BBIQ)
            {
                _slotNum.MaxValue = 1;
            }
            else
            {
                _slotNum.MaxValue = 9;
            }
        }

        /// <summary>
        /// Names TriggerSourceDepInfo as the superior of this dependency info.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(TriggerSourceDepInfo) };
    } // class TdscdmaMeasTimesDepInfo
}// namespace BriroDor.Measurements.Ccdf
