/*
 * Registers the SetupEqSmoothingAlpha dictionary entry as a data-object dependency, passing the
 * dictionary to the base.
 */
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoSpectralFlatnessSmoothingAlpha : DR.DataObjDepInfo
    {    
        public DepInfoSpectralFlatnessSmoothingAlpha(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic["SetupEqSmoothingAlpha"], dic)
        {
        }        
    }

}
