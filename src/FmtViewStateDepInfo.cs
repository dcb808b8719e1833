using BriroDor.Vsa;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents the Dependency Info when the FmtViewState needs to be 
    /// evaluated for other parameters.
    /// </summary>
    public class FmtViewStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registered by name so dependents can refer to the view state as a superior.
        /// </summary>
        public FmtViewStateDepInfo(IDataDictionary dict) :
                                    base(dict.SafeGet<IParameter>("FmtViewState"), 
                                            dict, 
                                            s_sups, 
                                            "FmtViewStateDepInfo")
        { }
        /// <summary>
        /// No superiors; it only reports view state changes.
        /// </summary>
        private static string[] s_sups = new string[] { };
    }
}
