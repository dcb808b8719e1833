using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.CDMA1XEVDO;
namespace BriroDor.Measurements.Ccdf
{
    /// <summary>
    /// If "Reset Pre-Defined I/O" is changed,we need trigger a reset for the measurement.
    /// </summary>
    public class CDMA1XEVDO_CCDF_Mode_PresetOI_ValueDepInfo : DataObjDepInfo
    {
        public CDMA1XEVDO_CCDF_Mode_PresetOI_ValueDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("CDMA1XEVDO_Mode_Reset PreDefinedIO"), data)
        {
        }
    }
}
