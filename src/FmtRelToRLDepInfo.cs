using System;
using BriroDor.Vsa;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    // this module is a parallel class to the FmtRelToCFDepInfo

    /// <summary>
    /// Represents the Dependency Info when the FmtRelToRL is 
    /// being updated and we need to check the dependency when
    /// the reference level is updated.
    /// </summary>
    public class FmtRelToRLDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only passes on changes of FmtRelToRL; it has no superiors and no adjust logic.
        /// </summary>
        public FmtRelToRLDepInfo(IDataDictionary dict) :
                        base(dict.SafeGet<IBooleanParameter>("FmtRelToRL"),
                                dict,
                                s_sups)
        { }
        /// <summary>
        /// Empty, so nothing upstream reruns this entry.
        /// </summary>
        private static Type[] s_sups = new Type[] { };
    }
}
