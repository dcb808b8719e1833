/*
 * Creates one boolean parameter, keyed "ESU Gain State", that is off by default, saved with
 * instrument state and bound to the INPut:GAIN[:STATe] SCPI command; the constructor builds it
 * through InitializeDataObjects.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class EmiCommonStateFactory : StateFactoryBase
    {
        private IBooleanParameter m_gainState;
        
        public EmiCommonStateFactory(IDataDictionary data)
            : base("EmiCommonStateFactory")
        {
            InitializeDataObjects();
        }
        private void InitializeDataObjects()
        {
            m_gainState = new BooleanParameter();
            m_gainState.Key = "ESU Gain State";
            // The chained assignment sets DefaultValue to false first, then copies that same
            // result into Value, so both start equal.
            m_gainState.Value = m_gainState.DefaultValue = false;
            m_gainState.SaveRecallType = SaveRecallType.Instrument;
            SetScpiCommand(m_gainState, "INPut:GAIN[:STATe]");
        }
    }
}
