/*
 * Recomputes the GSM center frequency from the ARFCN when an ARFCN change drives Adjust on the RF
 * input. For three radio bands, the ARFCN is first snapped to the nearer end of the range bounded
 * by two BmtFrequency entries. All parameters are looked up once in the constructor; ArfcnManager
 * performs both conversions.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    public class GsmCenterFrequencyDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_signalInput = null;
        private IEnumParameter m_radioBand = null;
        private IIntParameter m_arfcn = null;
        private IFrequencyParameter m_centerFrequency = null;
        private IDoubleParameterArray m_bmtFrequencyArray = null;
        private ArfcnManager m_arfcnManager;

        public GsmCenterFrequencyDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("Center Frequency"),
                   typeof(ArfcnDepInfo))
        {
            m_signalInput = dict.SafeGet<IEnumParameter>("Input Port");
            m_radioBand = dict.SafeGet<IEnumParameter>("RadioBand");
            m_arfcn = dict.SafeGet<IIntParameter>("ARFCN");
            m_centerFrequency = dict.SafeGet<IFrequencyParameter>("Center Frequency");
            m_bmtFrequencyArray = dict.SafeGet<IDoubleParameterArray>("BmtFrequency");
            m_arfcnManager = new ArfcnManager(dict);
            ConnectDataTouchedEvent();
        }


        public override void Adjust()
        {
            DataObjDepInfo superior = _dependencyResolver.Instigator as DataObjDepInfo;

            // Only ARFCN-driven changes with an RF input reach the recalculation; other
            // instigators or inputs leave the center frequency alone.
            if (superior != null && superior is ArfcnDepInfo
                && (SignalInput)m_signalInput.Value == SignalInput.RF)// input port is RF
            {
                if ((GsmRadioBand)m_radioBand.Value == GsmRadioBand.GSM400
                    || (GsmRadioBand)m_radioBand.Value == GsmRadioBand.PCS
                    || (GsmRadioBand)m_radioBand.Value == GsmRadioBand.GSM300)
                {
                    // Entry 0 gives the upper ARFCN bound and entry 2 the lower bound. An ARFCN
                    // strictly inside moves to the nearer bound, with ties going to the lower one:
                    // with bounds 10 and 20, ARFCN 16 gives 0.6 and becomes 20, while 15 gives 0.5
                    // and becomes 10.
                    int maxArfcn = m_arfcnManager.FrequencyToArfcn(m_bmtFrequencyArray[0].Value);
                    int minArfcn = m_arfcnManager.FrequencyToArfcn(m_bmtFrequencyArray[2].Value);
                    if (m_arfcn.Value > minArfcn && m_arfcn.Value < maxArfcn)
                    {
                        if (((double)(m_arfcn.Value - minArfcn) / (maxArfcn - minArfcn)) > 0.5)
                        {
                            m_arfcn.Value = maxArfcn;
                        }
                        else
                        {
                            m_arfcn.Value = minArfcn;
                        }
                    }
                }
                // Runs for every band and uses the ARFCN after any snap above.
                m_centerFrequency.Value = m_arfcnManager.ArfcnToFrequency(m_arfcn.Value);
            }
        }// end of Adjust
    }
}
