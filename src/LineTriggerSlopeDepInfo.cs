using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for Line Trigger Slope. This simply
    /// makes it a dependee for TriggerDelayDepInfo.
    /// </summary>
    // ************************************************************************
    public class LineTriggerSlopeDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public LineTriggerSlopeDepInfo(IDataDictionary dict)
            : base(dict["Line Trigger Slope"], dict, m_sups)
        {
        }
        #region private
        /// <summary>
        /// No superiors; this object exists only so others can depend on it.
        /// </summary>
        private static Type[] m_sups = new Type[0];
        #endregion
    }
}
