using BriroDor.Vsa;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents the DependencyInfo for the FmtTriggerCriteria
    /// when it needs to be evaluated for other Parameters that
    /// depend upon it.
    /// 
    /// This is directly used in Trigger UI exist equation.
    /// </summary>
    public class FmtTriggerCriteriaDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registered by name so others, such as the delay state and FMT acquisitions, can list it
        /// as a superior.
        /// </summary>
        public FmtTriggerCriteriaDepInfo(IDataDictionary dict) : 
                    base(dict.SafeGet<IParameter>("FmtTriggerCriteria"), 
                            dict, 
                            s_sups, 
                            "FmtTriggerCriteriaDepInfo")
        { }
        /// <summary>
        /// No superiors; changes come only from the criteria parameter itself.
        /// </summary>
        private static string[] s_sups = new string[] { };
    }
}
