/*
 * Wraps the "Line Trigger Delay State" dictionary entry as a dependency object and adds no
 * behavior of its own. TriggerDelayStateDepInfo lists this type and routes this state through its
 * multiplexer under TriggerSource.Line.
 */
using System;
using Common.DR;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for Line Trigger Delay State.
    /// </summary>
    // ************************************************************************
    public class LineTriggerDelayStateDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public LineTriggerDelayStateDepInfo(IDataDictionary dict)
            : base(dict["Line Trigger Delay State"], dict, m_sups)
        {
        }
        #region private
        /// <summary>
        /// This array is empty, so the base constructor receives no types. Being static, it is
        /// initialized before the constructor above reads it.
        /// </summary>
        private static Type[] m_sups = new Type[0];
        #endregion
    }
}
