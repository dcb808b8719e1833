/*
 * Wraps the "Trigger Offset State" parameter, fetched with SafeGet as an IParameter, as a
 * dependency object. It has an empty string list and no overrides, so it adds no logic of its own.
 * The base overload used here is given no dictionary.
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
    /// Dependency information object for Trigger Offset State.
    /// </summary>
    // ************************************************************************
    public class TriggerOffsetStateDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public TriggerOffsetStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Trigger Offset State"), m_sups)
        {
        }
        #region private
        /// <summary>
        /// This array is empty, so no type names reach the base constructor. As a static field, it
        /// is set before any instance is built.
        /// </summary>
        private static string[] m_sups = new string[0];
        #endregion
    }
}
