using System;
using BriroDor.InstInterfaces;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// For dealing with onOff parameters that have auto types associated with them.
    /// </summary>
    public class AutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        public AutoDepInfo(IBooleanParameter autoParameter, IDataDictionary dict,
            IBooleanParameter onOffParameter)
            : base((IBooleanParameter)autoParameter, dict, new Type[]{typeof(OnOffDepInfo)})
        {
            m_Auto = autoParameter;
            m_OnOff = onOffParameter;
        }

        /// <summary>
        /// Adjust method.
        /// </summary>
        public override void Adjust()
        {
            // Any change to the paired on/off parameter turns auto off. An explicit on/off setting
            // therefore overrides auto.
            m_Auto.Value = false;
        }
        private IBooleanParameter m_Auto = null;
        private readonly IBooleanParameter m_OnOff = null;

    }
}
