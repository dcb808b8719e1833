/*
 * Sets the boolean that includes or excludes the nonlinear IQ offset in EVM from the IQ offset
 * type enum. EvmResultIqOffsetFpDepInfo, which maps the boolean back to the enum, is its superior.
 * Adjust acts only when that node instigated the change.
 */
using Keysight.SA.Data;

using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class EvmResultIqOffsetDepInfo : DataObjDepInfo
    {
        // Class Data
        IEnumParameter  m_evmResultIqOffsetFp;
        IBooleanParameter     m_evmResultIqOffset;

        // Constructors and destructor

        public EvmResultIqOffsetDepInfo(IEnumParameter evmResultIqOffsetFp,
                                        IBooleanParameter     evmResultIqOffset)
            : base(evmResultIqOffset, typeof(EvmResultIqOffsetFpDepInfo))
        {
            m_evmResultIqOffsetFp = evmResultIqOffsetFp;
            m_evmResultIqOffset   = evmResultIqOffset;
        }


        public override void Adjust()
        {
            var yResultType = (BriroDor.Measurements.WcdmaEnums.EvmResultIqOffsetType)m_evmResultIqOffsetFp.Value;
            var depInfo = _dependencyResolver.Instigator;
            // Any other instigator leaves the boolean untouched.
            if (depInfo is EvmResultIqOffsetFpDepInfo)
            {
                // Only Standard maps to true; every other enum value, Exclude included, maps to
                // false.
                if ( yResultType == BriroDor.Measurements.WcdmaEnums.EvmResultIqOffsetType.Standard )
                {
                    m_evmResultIqOffset.Value = true; // Include nonlinear offset in EVM
                }
                else
                {
                    m_evmResultIqOffset.Value = false; // Exclude nonlinear offset from EVM
                }
            }
        }
    }
}
