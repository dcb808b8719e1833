/*
 * Turns each NR5G component carrier's enumerated channel bandwidth into a frequency in hertz. It
 * writes that frequency into both the base-station and mobile-station carrier spacing arrays. The
 * carrier count and the enum array are cached at construction. Adjust walks carriers from 0 to the
 * count minus one and converts each one through ConvertBwValue.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprCarrierSystemBwDepInfo : ParameterArrayDepInfo
    {
        public NR5GAcprCarrierSystemBwDepInfo(IDataDictionary data) : base(data.SafeGet("AcpCarrierSpacingArray_BS") as IFrequencyParameterArray, data, _superiours)
        {
            _numOfCarriers = data.SafeGet<IIntParameter>("NumComponentCarriers");
            _systemBwArray = data.SafeGet<IEnumParameterArray>("MccMeasCcBWArray");
        }

        public override void Adjust()
        {
            IFrequencyParameterArray BSSystemBwArray = _data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_BS");
            IFrequencyParameterArray MSSystemBwArray = _data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_MS");

            for (int i = 0; i < _numOfCarriers.Value; i++)
            {
                // The enum value is cast through int to NR5GBWType. For example, an entry holding
                // BW_50MHz writes 50e6 to both arrays.
                BSSystemBwArray[i].Value = MSSystemBwArray[i].Value = ConvertBwValue((NR5GBWType)(int)_systemBwArray[i].Value);
            }
        }

        private double ConvertBwValue(NR5GBWType bwType)
        {
            switch (bwType)
            {
                case NR5GBWType.BW_5MHz:
                    return 5e6;
                case NR5GBWType.BW_20MHz:
                    return 20e6;
                case NR5GBWType.BW_50MHz:
                    return 50e6;
                case NR5GBWType.BW_100MHz:
                    return 100e6;
                case NR5GBWType.BW_200MHz:
                    return 200e6;
            }
            // Any value without a case above gives 5e6, the same result as BW_5MHz.
            return 5e6;
        }

        private IIntParameter _numOfCarriers;
        private IEnumParameterArray _systemBwArray;

        static readonly Type[] _superiours = { typeof(NR5GCommon.DemodBWDepInfo), typeof(NR5GCommon.NumberOfComponentCarriersDepInfo) };
    }
}
