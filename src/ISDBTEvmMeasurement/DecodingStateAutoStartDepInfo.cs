/*
 * Resolves the DecodingStateAutoStart flag as a dependent of the TMCC dependency: once that
 * superior has been adjusted, the flag is turned off.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class DecodingStateAutoStartDepInfo : DataObjDepInfo
    {
        #region Fields
        private IBooleanParameter m_TMCCState;
        private IBooleanParameter m_DecodingStateAutoStart;
        #endregion

        #region Constructors
        /// <summary>
        /// The same dictionary key is both the resolver's target and the parameter written by
        /// Adjust.
        /// </summary>
        public DecodingStateAutoStartDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("DecodingStateAutoStart"), data, new Type[] { typeof(EVMTMCCDepInfo) })
        {
            m_TMCCState = data.SafeGet<IBooleanParameter>("TMCCState");
            m_DecodingStateAutoStart = data.SafeGet<IBooleanParameter>("DecodingStateAutoStart");
        }
        #endregion

        #region Public Override
        /// <summary>
        /// Unconditional: every resolution clears the flag, whatever TMCCState or the flag held
        /// before.
        /// </summary>
        public override void Adjust ()
        {
            m_DecodingStateAutoStart.Value = false;
        }
        #endregion Public Override
    }
}
