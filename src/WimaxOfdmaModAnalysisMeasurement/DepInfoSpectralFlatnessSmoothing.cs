/*
 * Registers the SetupUseEqSmoothing dictionary entry as a data-object dependency, passing the
 * dictionary to the base.
 */
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoSpectralFlatnessSmoothing : DR.DataObjDepInfo
    {          
        public DepInfoSpectralFlatnessSmoothing(BriroDor.InstInterfaces.IDataDictionary dic)
            :    base(dic["SetupUseEqSmoothing"], dic)
        {
        }        
    }
}
