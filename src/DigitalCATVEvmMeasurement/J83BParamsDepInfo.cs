/*
 * Dependency node on the Radio Std enum that also holds the ViewSwitch enum and the DecodingFlag
 * boolean.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.DigitalCATVEvmMeasurement;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class J83BParamsDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_viewSwitch;
        private IEnumParameter m_radioStd;
        private IBooleanParameter m_berDecodingFlag;

        #region constructor
        public J83BParamsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Radio Std"), data)
        {
            m_viewSwitch = data.SafeGet<IEnumParameter>("ViewSwitch");
            m_berDecodingFlag = data.SafeGet<IBooleanParameter>("DecodingFlag");
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
        }
        #endregion constructor

        /// <summary>
        /// Empty body with no base call, so any base FirstChange behavior is replaced by nothing.
        /// </summary>
        public override void FirstChange()
        {
        }

        /// <summary>
        /// Defers entirely to the base Adjust.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
        }
    }
}
