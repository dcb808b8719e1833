/*
 * Registers the SetupUniformZoneModTypeMs parameter as a data-object dependency, without the
 * dictionary; DepInfoUniformZoneUpdatedMs lists it as a superior.
 */
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoUniformZoneChangedMs : DR.DataObjDepInfo
    {
        public DepInfoUniformZoneChangedMs(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<Keysight.SA.Data.IParameter>("SetupUniformZoneModTypeMs"))
        {
        }
    }

}
