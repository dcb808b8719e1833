using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency Info for FmtTriggerDelay parameter.
    /// </summary>
    internal class FmtTriggerDelayDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Instantiates an instance of FmtTriggerDelayDepInfo from an incoming data dictionary.
        /// </summary>
        public FmtTriggerDelayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("FmtTriggerDelay"), dict, m_sups, "FmtTriggerDelayDepInfo")
        {
        }

        /// <summary>
        /// No superiors, so this only reports changes of the delay to its dependents.
        /// </summary>
        private static string[] m_sups = new string[] { };
    }
}
