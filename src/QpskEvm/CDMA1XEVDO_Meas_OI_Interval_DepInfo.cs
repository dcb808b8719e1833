/*
 * Keeps the CDMA1XEVDO OI start and length consistent, with the length as this node's own value.
 * FirstChange pulls the start back so that start plus length fits in 2048. Adjust runs after a
 * superior in m_superiors changes and sets the length to column 1 of the table row picked by the
 * pre-defined interval/offset enum.
 */
using BriroDor.Application;
using BriroDor.Application.CDMA1XEVDO;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class CDMA1XEVDO_Meas_OI_Interval_DepInfo : DataObjDepInfo
    {
        private IIntParameter m_measOffset;
        private IIntParameter m_measInterval;
        private IEnumParameter m_preDefOI;
        private IIntParameter m_measInt;

        private static System.Type[] m_superiors = new System.Type[]
        {
            typeof(BriroDor.Application.CDMA1XEVDO.CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo),
            typeof(CDMA1XEVDO_QPSKEVM_Mode_PresetOI_ValueDepInfo)
        };

        public CDMA1XEVDO_Meas_OI_Interval_DepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("CDMA1XEVDO_OI_LENGTH"), data, m_superiors)
        {

            m_measOffset = data.SafeGet<IIntParameter>("CDMA1XEVDO_OI_START");
            m_measInterval = data.SafeGet<IIntParameter>("CDMA1XEVDO_OI_LENGTH");
            m_preDefOI = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset");
            m_measInt = data["MeasInterval"] as IIntParameter;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Example: start 2000 with length 100 gives 2100, so start becomes 2048 - 100 = 1948;
            // a sum of exactly 2048 stays as it is.
            if (m_measOffset.Value + m_measInterval.Value > 2048)
            {
                m_measOffset.Value = 2048 - m_measInterval.Value;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            int index = (int)m_preDefOI.Value;
            m_measInterval.Value = QpskEvmMeasurement.CDMA1XEVDO_MEAS_IO[index, 1];
        }
    }
}
