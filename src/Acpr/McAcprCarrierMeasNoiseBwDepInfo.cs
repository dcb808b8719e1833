/*
 * Abstract base that refills the per-carrier noise bandwidth arrays for both base station and
 * mobile station from a lookup that a subclass supplies. Adjust walks carrier indexes from 0 up to
 * NumComponentCarriers minus one. For each carrier it asks GetAcpMeasurementNoiseBW once for each
 * device.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public abstract class McAcprCarrierMeasNoiseBwDepInfo : ParameterArrayDepInfo
    {
        public McAcprCarrierMeasNoiseBwDepInfo(IDataDictionary data, string[] superiours)
           : base(data, "AcpCarrierMeasurementNoiseBandwidthArray_BS", superiours, null)
        { }

        public override void Adjust()
        {
            // Without an instigator the method returns before touching either array.
            if (this.Instigator == null)
                return;

            IFrequencyParameterArray measNoiseBwArray_BS = _data.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_BS");
            IFrequencyParameterArray measNoiseBwArray_MS = _data.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_MS");

            // Example: with 3 carriers, entries 0 to 2 of both arrays are written, and later
            // entries keep their old values.
            for (int i = 0; i < NumComponentCarriers.Value; i++)
            {
                measNoiseBwArray_BS[i].Value = GetAcpMeasurementNoiseBW(i, (int)RadioDevice.BTS);
                measNoiseBwArray_MS[i].Value = GetAcpMeasurementNoiseBW(i, (int)RadioDevice.MS);
            }
        }


        protected abstract IIntParameter NumComponentCarriers { get; }
        protected abstract double GetAcpMeasurementNoiseBW(int parameterSetIndex, int radioDevice);
    }
}
