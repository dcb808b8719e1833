/*
 * Wraps the CDMA1XEVDO reset pre-defined IO boolean, found by name in the data dictionary, as a
 * dependency node with no adjustment of its own.
 */
using BriroDor.Application;
using BriroDor.Application.CDMA1XEVDO;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class CDMA1XEVDO_QPSKEVM_Mode_PresetOI_ValueDepInfo : DataObjDepInfo
    {
        public CDMA1XEVDO_QPSKEVM_Mode_PresetOI_ValueDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("CDMA1XEVDO_Mode_Reset PreDefinedIO"), data)
        {

        }
    }
}
