using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents the DependencyInfo for the FmtMaskType
    /// when it needs to be evaluated for other Parameters that
    /// depend upon it.
    /// </summary>
    public class FmtMaskTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registered by name so dependents can refer to the mask type as a superior.
        /// </summary>
        public FmtMaskTypeDepInfo(IDataDictionary dict) :
                    base(dict.SafeGet<IParameter>("FmtMaskType"),
                            dict,
                            s_sups,
                            "FmtMaskTypeDepInfo")
        { }
        /// <summary>
        /// Empty: nothing upstream reruns this.
        /// </summary>
        private static string[] s_sups = new string[] { };
    }
}
