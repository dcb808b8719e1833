/*
 * Keeps the ACLR center frequency at the midpoint of the start and stop frequencies. The radio
 * standard, start frequency and stop frequency nodes are declared as its superiors, and Adjust
 * recomputes the value after the base adjustment.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class ACLRCenterFrequencyDepInfo : DataObjDepInfo
    {
        static Type[] sups = new Type[] 
        {
            typeof(WlanModeSetupRadioStdDepInfo),
            typeof(StartFrequencyDepInfo),
            typeof(StopFrequencyDepInfo),
        };

        IFrequencyParameter m_aclrCenterFrequency;
        IFrequencyParameter m_startFrequency;
        IFrequencyParameter m_stopFrequency; 

        public ACLRCenterFrequencyDepInfo(IDataDictionary dd)
            : base(dd["ACLRCenterFrequency"] as IFrequencyParameter, sups)
        {
            m_aclrCenterFrequency = dd.SafeGet<IFrequencyParameter>("ACLRCenterFrequency");
            m_startFrequency = dd.SafeGet<IFrequencyParameter>("StartFrequency");
            m_stopFrequency = dd.SafeGet<IFrequencyParameter>("StopFrequency");
        }

        public override void Adjust()
        {
            base.Adjust();
            // Takes the midpoint of the span: a start of 470 MHz and a stop of 790 MHz give 630
            // MHz.
            m_aclrCenterFrequency.Value = (m_startFrequency.Value + m_stopFrequency.Value) / 2;
        }

    }
}
