/*
 * Wraps the DemodEMTCAnalysis boolean as a dependency node with no superiors and no overrides.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class EMTCAnalysisDepInfo : DataObjDepInfo
    {
        public EMTCAnalysisDepInfo(IDataDictionary dict):base(dict.SafeGet<IBooleanParameter>("DemodEMTCAnalysis")) { } 
    }
}
