using BriroDor.Vsa;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents the DependencyInfo for the FmtTriggerMask
    /// when it needs to be evaluated for other Parameters that
    /// depend upon it.
    /// 
    /// This is directly used in Trigger UI exist equation.
    /// </summary>
    public class FmtTriggerMaskDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registered by name so dependents can list the mask as a superior.
        /// </summary>
        public FmtTriggerMaskDepInfo(IDataDictionary dict) :
                    base(dict.SafeGet<IParameter>("FmtTriggerMask"),
                            dict,
                            s_sups,
                            "FmtTriggerMaskDepInfo")
        { }
        /// <summary>
        /// No superiors; it only passes on changes of the mask.
        /// </summary>
        private static string[] s_sups = new string[] { };
    }
}
