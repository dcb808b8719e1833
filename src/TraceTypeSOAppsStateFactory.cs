using BriroDor.Types;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace BriroDor.Measurements
{
    ///////////////////////////////
    // TraceTypeSOAppsStateFactory
    /// <summary>
    /// Parameters for SO app type measurements
    /// </summary>
    [DesignerCategory("")]
    public class TraceTypeSOAppsStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// P Registry - Meas /
        /// </summary>
        protected IEnumParameter m_TraceType;

        /// <summary>
        /// ctor
        /// </summary>
        public TraceTypeSOAppsStateFactory(IDataDictionary dic, string measNode)
            : base("TraceTypeSOAppsStateFactory")
        {
            // Reuses an existing Trace Type so that all measurements sharing the dictionary share
            // one parameter; nothing else in this constructor runs in that case.
            if (dic.Contains("Trace Type", false))
            {
                m_TraceType = dic["Trace Type"] as IEnumParameter;
                return;
            }

            // The new parameter is only kept in this field and is not added to the dictionary
            // here.
            m_TraceType = new EnumParameter<BriroDor.Types.TraceType>();
            m_TraceType.Key = "Trace Type";

            // SN sets the trace to accum by default rather than by type.
            m_TraceType.DefaultValue = BriroDor.Types.TraceType.Accum;
            m_TraceType.Value = BriroDor.Types.TraceType.Accum;
            // The "<>" in the command is left for the trace number, e.g. measNode "X" gives
            // ":TRACe<>:X:TYPE".
            SetScpiCommand(m_TraceType, ":TRACe<>:" + measNode + ":TYPE");
        }
    }
}
