/*
 * Registers the three averaging parameters, looked up by the display names "Average State",
 * "Average Mode" and "Average Number", as dependency nodes without superiors, so other nodes can
 * list them as superiors, as WlanEvmAbortRestartDepInfo does.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvm
{
    public class AverageStateDepInfo : DataObjDepInfo
    {
        public AverageStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Average State"), data)
        { }
    }

    public class AverageModeDepInfo : DataObjDepInfo
    {
        public AverageModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Average Mode"), data)
        { }
    }

    public class AverageNumberDepInfo : DataObjDepInfo
    {
        public AverageNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Average Number"), data)
        { }
    }
}
