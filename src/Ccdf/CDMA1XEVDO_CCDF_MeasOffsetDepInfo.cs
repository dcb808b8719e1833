/*
 * Keeps the CCDF measurement offset in step with the radio device and the pre-defined
 * interval/offset choice. The base class adjusts first. A BTS device then gets an offset of zero,
 * and any other device reads the offset column of a slot table. That table has the same rows as
 * the interval class, so one selection sets a matching offset and length.
 */
using System;
using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.CDMA1XEVDO;

namespace BriroDor.Measurements.Ccdf
{
    public class CDMA1XEVDO_CCDF_MeasOffsetDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// These superiors are the same three as for the measurement interval.
        /// </summary>
        private static Type[] _superiors = new Type[]      
        { 
            typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo), 
            typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo),
            typeof(CDMA1XEVDO_CCDF_Mode_PresetOI_ValueDepInfo)
        };

        private ITimeParameter _measOffset;
        private IEnumParameter _preDefinedIntervalOffset;
        private IEnumParameter<RadioDevice> _radioDevice;

        /// <summary>
        /// Rows are indexed by the enum value cast to int, and column 0 holds the offset in
        /// seconds. A value outside 0 to 10 throws IndexOutOfRangeException.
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

        public CDMA1XEVDO_CCDF_MeasOffsetDepInfo(IDataDictionary data)
           : base(data.SafeGet<ITimeParameter>("CDMA1XEVDO_CCDF_Meas_Meas Offset"), data, _superiors)
        {
            _measOffset = data.SafeGet<ITimeParameter>("CDMA1XEVDO_CCDF_Meas_Meas Offset");
            _preDefinedIntervalOffset = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset");
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
        }

        public override void Adjust()
        {
            base.Adjust();
            adjustMeasOffset();
        }

        private void adjustMeasOffset()
        {
            if (_radioDevice.Value == RadioDevice.BTS)
            {
                // Zero matches the offset in row 10, so BTS starts at 0 over a 1.66667 ms
                // interval.
                _measOffset.Value = 0;
            }
            else
            {
                // For example, selection value 1 gives an offset of 1.15885E-3 s. Paired with the
                // interval class, that selection gives a 0.18229E-3 s window starting there.
                _measOffset.Value = SLOT_DELAY_LENGTH[(int)_preDefinedIntervalOffset.Value, 0];

            }
        }
    }
}
