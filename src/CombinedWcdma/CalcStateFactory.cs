/*
 * Defines the calculation settings for a measurement. It holds one boolean parameter that defaults
 * to true and is keyed by NameStringCalc.EvmResultIQOffset. The parameter is bound to a SCPI
 * command built from :CALCulate: and the scpiName passed to the constructor.
 */
using Agilent.SAPhysics.Interfaces17;
namespace BriroDor.Measurements.CombinedWcdma
{
    using BriroDor.Application;
    using BriroDor.Data;
   
    using Keysight.Ccl.Api;
    using Keysight.SA.Data;

    [System.ComponentModel.DesignerCategory("")]
    public class CalcStateFactory : StateFactoryBase
    {
        private IBooleanParameter m_EvmResultIQOffset;

        public CalcStateFactory(string scpiName)
            : base("CalcStateFactory")
        {
            string prefix = ":CALCulate:" + scpiName;

            // The recall type is cast from a raw integer and applied to this one parameter. It is
            // not the value DiagAcqStateFactory uses.
            const RecallType parameter = (RecallType)22;

            // :CALCulate[:***]:EVMQpsk:IQOFfset:INCLude
            m_EvmResultIQOffset = new BooleanParameter();
            m_EvmResultIQOffset.Key = (NameStringCalc.EvmResultIQOffset);
            m_EvmResultIQOffset.DefaultValue = true;
            m_EvmResultIQOffset.DisplayName = "EVM Result I/Q Offset Limit (QPSK EVM)";
            m_EvmResultIQOffset.SaveRecallType = parameter;
            // The full command is the prefix plus this suffix. For example, scpiName "X" gives
            // :CALCulate:X:EVMQpsk:IQOFfset:INCLude.
            SetScpiCommand(m_EvmResultIQOffset, prefix + ":EVMQpsk:IQOFfset:INCLude");         
        }
    }   
}
