using System;
using BriroDor.InstInterfaces;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// For dealing with onOff parameters that have auto types associated with them.
    /// </summary>
    public class OnOffDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        public OnOffDepInfo(IBooleanParameter onOffParameter, IDataDictionary dict,
            IBooleanParameter autoParameter)
            : base((IBooleanParameter)onOffParameter, dict, new Type[] { typeof(AutoDepInfo) })
        {
            // Adjust leaves the on/off value as it is. Its only superior is AutoDepInfo, so an
            // auto change never alters on/off here.
            m_OnOff = onOffParameter;
            m_Auto = autoParameter;
        }

        /// <summary>
        /// Adjust method.
        /// </summary>
        public override void Adjust()
        {
        }
        private IBooleanParameter m_OnOff = null;
        private readonly IBooleanParameter m_Auto = null;

    }
}
