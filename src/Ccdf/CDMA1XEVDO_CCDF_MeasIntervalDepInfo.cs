/*
 * Keeps the CCDF measurement interval in step with the radio device and the pre-defined
 * interval/offset choice. When Adjust runs, the base class adjusts first. A BTS device then gets a
 * fixed interval, and any other device takes the length column of a slot table.
 */
using System;
using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.CDMA1XEVDO;

namespace BriroDor.Measurements.Ccdf
{
    public class CDMA1XEVDO_CCDF_MeasIntervalDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The radio device, the pre-defined interval/offset, and the reset of pre-defined I/O are
        /// listed as superiors.
        /// </summary>
        private static Type[] _superiors = new Type[]      
        { 
            typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo), 
            typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo)
            ,typeof(CDMA1XEVDO_CCDF_Mode_PresetOI_ValueDepInfo)
        };

        private ITimeParameter _measInterval;
        private IEnumParameter _preDefinedIntervalOffset;
        private IEnumParameter<RadioDevice> _radioDevice;

        /// <summary>
        /// Rows are indexed by the pre-defined interval/offset enum value cast to int, with column
        /// 0 as the offset and column 1 as the length, both in seconds. Only values 0 to 10 are
        /// valid, and any other value throws IndexOutOfRangeException.
        /// </summary>
        public double[,] SLOT_DELAY_LENGTH =
        {
            //{{Offset(in s)}{Length(in s)}}
            {0.32552E-3,0.18229E-3},//Slot: 0
            {1.15885E-3,0.18229E-3},//Slot: 1
            {0,0.83333E-3},//Slot: 2
            {0.83333E-3,0.83333E-3},//Slot: 3
            {0.3776E-3,78.13E-6},//Slot: 4
            {1.21094E-3,78.13E-6},//Slot: 5
            {0.32552E-3,52.08E-6},//Slot: 6
            {0.45573E-3,52.08E-6},//Slot: 7
            {1.15885E-3,52.08E-6},//Slot: 8
            {1.28906E-3,52.08E-6},//Slot: 9
            {0,1.66667E-3},//Slot: 10
        };

        public CDMA1XEVDO_CCDF_MeasIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(NameStrings.MeasInterval), data, _superiors)
        {
            _measInterval = data.SafeGet<ITimeParameter>(NameStrings.MeasInterval);
            _preDefinedIntervalOffset = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset");
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
        }

        public override void Adjust()
        {
            base.Adjust();
            adjustMeasInterval();
        }

        private void adjustMeasInterval()
        {
            if (_radioDevice.Value == RadioDevice.BTS)
            {
                // This matches the length of row 10, so BTS always gets the full 1.66667 ms,
                // whatever the selection.
                _measInterval.Value = 1.66667E-3;
            }
            else
            {
                // Column 1 is the length. For example, selection value 4 gives 78.13E-6 s, and
                // value 2 gives 0.83333E-3 s.
                _measInterval.Value = SLOT_DELAY_LENGTH[(int)_preDefinedIntervalOffset.Value, 1];

            }
        }
    }
}
