/*
 * Copies the active sweep time, with its min and max limits, into TraceSweepTime for each trace
 * that is updating. Frozen traces keep their last values. With GateView on, every updating trace
 * takes GateViewSweepTime. Otherwise each trace takes the per-trace sweep time returned by the
 * injector for its index. MarkerWidthDepInfo reads these values to size band widths in zero span.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.GPSA.Deps
{
    using BriroDor.Measurements;

    public class TraceSweepTimeDepInfo : ParameterArrayDepInfo
    {
        private static Type[] m_sups = new Type[] { typeof(SweepTimeDepInfo), typeof(TraceUpdateDepInfo), typeof(GateViewDepInfo), typeof(GateViewSweepTimeDepInfo)};

        private IDoubleParameterArray m_traceSweepTime;
        /// <summary>
        /// Supplies the per-trace sweep time parameter used whenever gate view is off.
        /// </summary>
        private GpsaDataInjector m_gpsaDataInjector;

        //--Below Data only  be readonly----
        private IBooleanParameterArray m_traceUpdate;

        private ITimeParameter m_gvSweepTime;
        private IBooleanParameter m_gateView;

        public TraceSweepTimeDepInfo(IDataDictionary info)
            : base(info.SafeGet<IDoubleParameterArray>("TraceSweepTime"), info, m_sups)
        {
            this.m_traceSweepTime = _externalObj as IDoubleParameterArray;
            this.m_gpsaDataInjector = info.SafeGet<GpsaDataInjector>("GpsaDataInjector");

            this.m_traceUpdate = info.SafeGet<IBooleanParameterArray>("Trace Update");
            this.m_gateView = info.SafeGet<IBooleanParameter>("GateView");
            this.m_gvSweepTime = info.SafeGet<ITimeParameter>("GateViewSweepTime");
        }

        public override void Adjust()
        {
            base.Adjust();

            for (int i = 0; i < this.m_traceSweepTime.Size; i++)
            {
                if (this.m_traceUpdate[i].Value)
                {
                    if (!m_gateView.Value)
                    {
                        ITimeParameter tmpSweepTime = m_gpsaDataInjector.GetSweepTime(_data, i);

                        // The limits are set before the value on each entry.
                        m_traceSweepTime[i].MinValue = tmpSweepTime.MinValue;
                        m_traceSweepTime[i].MaxValue = tmpSweepTime.MaxValue;
                        m_traceSweepTime[i].Value = tmpSweepTime.Value;

                    }
                    else //gateview is on
                    {
                        // In gate view the same gate sweep time applies to every updating trace,
                        // whatever its index.
                        m_traceSweepTime[i].MinValue = m_gvSweepTime.MinValue;
                        m_traceSweepTime[i].MaxValue = m_gvSweepTime.MaxValue;
                        m_traceSweepTime[i].Value = m_gvSweepTime.Value;
                    }
                }
            }
        }
    }
}
