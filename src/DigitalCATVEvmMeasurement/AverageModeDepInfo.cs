/*
 * Wraps the Average Mode enum from the data dictionary as a dependency node, with no superiors
 * listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class AverageModeDepInfo : DataObjDepInfo
    {
        IEnumParameter m_avgMode;

        public AverageModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Average Mode"), data)
        {
            m_avgMode = data.SafeGet<IEnumParameter>("Average Mode");
        }
    }
}
