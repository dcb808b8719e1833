/*
 * Wraps the "Trigger Offset" parameter, fetched with SafeGet as an IParameter, as a dependency
 * object. It has an empty string list and no overrides, so it carries no adjustment logic of its
 * own. The base overload used here is given no dictionary.
 */
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for trigger offset.
    /// </summary>
    // ************************************************************************
    public class TriggerOffsetDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public TriggerOffsetDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Trigger Offset"), m_sups)
        {
        }
        #region private
        /// <summary>
        /// This array is empty, so no type names go to the base constructor. Being static, it is
        /// initialized before the constructor reads it.
        /// </summary>
        private static string[] m_sups = new string[0];
        #endregion
    }
}
