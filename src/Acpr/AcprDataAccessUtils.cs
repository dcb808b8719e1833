/*
 * Picks the carrier-power-present array that the ACP measurement uses. In SAMS mode it always
 * returns the BS array. Otherwise it goes by radio device value: 0 gives the BS array and 1 gives
 * the MS array.
 */
namespace BriroDor.Measurements.Acpr
{
    using System;

    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    public class AcprDataAccessUtils
    {
        public IEnumParameterArray GetCarrierPowerPresentArray(IDataDictionary data)
        {
            if (data.SafeGet<IEnumParameter>("MeasurementMode").Value.Equals(MeasMode.SAMS))
            {
                return data.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayBS");
            }
            else
            {
                var radioDevice = data.SafeGet<IEnumParameter<BriroDor.Types.RadioDevice>>("Radio Device");
                switch ((int)radioDevice.Value)
                {
                    case 0:
                        return data.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayBS");
                    case 1:
                        return data.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayMS");
                }

                // Any other radio device value has no array, so callers get null and must handle
                // it.
                return null;
            }
        }
    }
}
