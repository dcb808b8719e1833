/*
 * Keeps the PvT stop time equal to the result capture time. ResultCaptureTimeDepInfo is its
 * superior, so after a capture-time change Adjust copies the value across. For example, a capture
 * time of 10 ms sets the stop time to 10 ms.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class StopTimeDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(ResultCaptureTimeDepInfo) };
        ITimeParameter m_StopTime;
        ITimeParameter m_resultCaptureTime;
        public StopTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("PVT_StopTime"), data, m_superiors)
        {
                m_StopTime = DicUtil.SafeBind(data, "PVT_StopTime",
                               typeof(ITimeParameter))as ITimeParameter;
                m_resultCaptureTime= DicUtil.SafeBind(data, "PVT_CaptureTime",
                               typeof(ITimeParameter))as ITimeParameter;
        }

        public override void Adjust()
        {
            base.Adjust();

            // Any stop time entered directly is overwritten each time Adjust runs.
            m_StopTime.Value = m_resultCaptureTime.Value;
        }
    }
}
