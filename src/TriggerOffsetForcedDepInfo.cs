using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for Trigger Offset Forced value. 
    /// (which gets used by the FPGA);
    /// </summary>
    // ************************************************************************
    public class TriggerOffsetForcedDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public TriggerOffsetForcedDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Trigger Offset Forced"), m_sups)
        {
        }
        #region private
        /// <summary>
        /// No superiors, so this value changes only when it is set directly.
        /// </summary>
        private static string[] m_sups = new string[0];
        #endregion
    }
}
