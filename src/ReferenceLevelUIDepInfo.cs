using System;
using BriroDor.Vsa;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents the DependencyInfo when the Reference Level (YRefValue)
    /// is being evaluated for other Parameters that depend upon it.
    /// 
    /// This is used in the Mask UI exist equation.
    /// </summary>
    public class ReferenceLevelUIDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only reports reference level changes to dependents; it has no superiors.
        /// </summary>
        public ReferenceLevelUIDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("YRefValue"),
                    dict,
                    s_sups)
        { }
        /// <summary>
        /// Empty: nothing upstream reruns this.
        /// </summary>
        private static Type[] s_sups = new Type[] { };
    }
}
