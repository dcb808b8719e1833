/*
 * Keeps the CDMA1XEVDO mode-specific ACP measurement method equal to the generic
 * AcpMeasurementMethod, both on the first change and on every adjustment. The copy converts
 * through the integer value, so the two enums must share numbering. The node is registered on the
 * mode parameter, with CDMA1xEVDO_AcpRbwMeasMeathodDepInfo as its superior.
 */
namespace BriroDor.Measurements.Acpr
{
    using System;
    using BriroDor.Application;
    using BriroDor.Application.CDMA1XEVDO;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using global::Common.DR;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api;

    public class CDMA1xEVDO_Mode_AcpRbwMeasMeathodDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_MeasMethod;

        private IEnumParameter m_Mode_MeasMethod;

        public CDMA1xEVDO_Mode_AcpRbwMeasMeathodDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Acp Measurement Method"), data, superiors)
        {
            this.m_MeasMethod = data.SafeGet<IEnumParameter>("AcpMeasurementMethod");

            this.m_Mode_MeasMethod = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Acp Measurement Method");
        }

        public override void FirstChange()
        {
            this.ChangeMeasMethodValue();
            base.FirstChange();
        }

        public override void Adjust()
        {
            this.ChangeMeasMethodValue();
            base.Adjust();
        }

        private void ChangeMeasMethodValue()
        {
            this.m_Mode_MeasMethod.Value = (Enum_CDMA1XEVDO_Mode_ACP_MeasurementMethod)(int)this.m_MeasMethod.Value;
        }

        /// <summary>
        /// This field is used in the base constructor call. Because it is static, it is initialised
        /// before any instance constructor runs.
        /// </summary>
        private static Type[] superiors = new Type[] { typeof(CDMA1xEVDO_AcpRbwMeasMeathodDepInfo) };
    }
}
