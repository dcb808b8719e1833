/*
 * Sets the IQ offset type enum from the boolean that includes or excludes the nonlinear offset in
 * EVM: true gives Standard and false gives Exclude. It lists EvmResultIqOffsetDepInfo as its
 * superior, and that class lists this one, so each maps the other's value in the opposite
 * direction.
 */
using Keysight.SA.Data;
using BriroDor.Measurements.WcdmaEnums;

using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class EvmResultIqOffsetFpDepInfo : DataObjDepInfo
    {
        // Class Data
        private IEnumParameter m_evmResultIqOffsetFp;
        private IBooleanParameter m_evmResultIqOffset;

        // Constructors and destructor

        public EvmResultIqOffsetFpDepInfo(IEnumParameter evmResultIqOffsetFp,
                                          IBooleanParameter evmResultIqOffset)
            : base(evmResultIqOffsetFp, typeof(EvmResultIqOffsetDepInfo))
        {
            m_evmResultIqOffsetFp = evmResultIqOffsetFp;
            m_evmResultIqOffset   = evmResultIqOffset;
        }

        public override void Adjust()
        {
            // Unlike its counterpart, Adjust does not check the instigator and maps whenever it
            // runs.
            bool value = m_evmResultIqOffset.Value;
            if ( value == true )
            {
                m_evmResultIqOffsetFp.Value = EvmResultIqOffsetType.Standard; // Include nonlinear offset in EVM
            }
            else
            {
                m_evmResultIqOffsetFp.Value = EvmResultIqOffsetType.Exclude; // Exclude nonlinear offset from EVM
            }
        }
    }
}
