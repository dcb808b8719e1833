/*
 * Registers the SetupUniformZoneModTypeBs parameter as a data-object dependency, without the
 * dictionary; DepInfoUniformZoneUpdatedBs lists it as a superior.
 */
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoUniformZoneChangedBs : DR.DataObjDepInfo
    {
        public DepInfoUniformZoneChangedBs(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<Keysight.SA.Data.IParameter>("SetupUniformZoneModTypeBs"))
        {
        }
    }

}
