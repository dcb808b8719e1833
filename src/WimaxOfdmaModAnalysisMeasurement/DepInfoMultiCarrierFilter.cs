/*
 * Registers the SetupMultiChannelFilter boolean parameter with the dependency system as a
 * data-object dependency, passing the dictionary as well.
 */
using Common.DR;

using Keysight.SA.Data;
using DR = Common.DR;
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoMultiCarrierFilter : DR.DataObjDepInfo
    {
        public DepInfoMultiCarrierFilter(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>("SetupMultiChannelFilter"), dic)
        {
        }
    }
}
