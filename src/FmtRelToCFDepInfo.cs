using System;
using BriroDor.Vsa;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    // this module is a parallel class to the FmtRelToRLDepInfo

    /// <summary>
    /// Represents the dependency of when the FmtRelToCF parameter
    /// needs to be evaluated. If the FmtRelToCF is relative to the
    /// frequency, then this DepInfo won't be relevant but if it is
    /// dependent upon the frequency and the frequency changes, then
    /// events need to be fired so that all appropriate parameters are
    /// updated.
    /// </summary>
    public class FmtRelToCFDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only reports changes of FmtRelToCF to dependents; there are no superiors.
        /// </summary>
        public FmtRelToCFDepInfo(IDataDictionary dict) :
                    base(dict.SafeGet<IBooleanParameter>("FmtRelToCF"),
                            dict,
                            s_sups)
        { }
        /// <summary>
        /// Empty, so nothing upstream reruns this entry.
        /// </summary>
        private static Type[] s_sups = new Type[] { };
    }
}
