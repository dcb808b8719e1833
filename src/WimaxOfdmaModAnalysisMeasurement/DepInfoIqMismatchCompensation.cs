/*
 * Registers the SetupIqMismatchCompensation boolean parameter with the dependency system as a
 * data-object dependency, passing the dictionary to the base.
 */
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoIqMismatchCompensation : DR.DataObjDepInfo
    {     
        public DepInfoIqMismatchCompensation(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<Keysight.SA.Data.IBooleanParameter>("SetupIqMismatchCompensation"),dic)
        {
        }        
    }

}
