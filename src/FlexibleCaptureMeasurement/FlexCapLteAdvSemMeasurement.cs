/*
 * Runs the shared SEM initialization first and then binds m_ChanPwrRefAuto to the
 * "BWCCChannelPowerReferenceAuto" entry; the as cast leaves the field null if that entry is not a
 * boolean parameter.
 */
using Keysight.SA.Data;
using BriroDor.MAC.Sequencer;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapLteAdvSemMeasurement : FlexCapSemMeasurement
    {
        public FlexCapLteAdvSemMeasurement(SemInterface semInterface)
            : base(semInterface)
        {
        }
        protected override void Initialize()
        {
            base.Initialize();
            m_ChanPwrRefAuto = m_Dict["BWCCChannelPowerReferenceAuto"] as IBooleanParameter;
        }
    }
}
