/*
 * Registers the "DemodEMTCAnalysis" boolean as a dependency node, which FddLteAdvIQRestartDepInfo
 * lists as a superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class EMTCAnalysisDepInfo : DataObjDepInfo
    {
        public EMTCAnalysisDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IBooleanParameter>("DemodEMTCAnalysis"))
        {
        }
    }
}
