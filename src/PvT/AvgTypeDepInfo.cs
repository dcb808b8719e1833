/*
 * Turns the PvT average type into the max-hold and min-hold flag parameters when the average type
 * first changes. The constructor keeps the measurement mode and both flags. FirstChange maps the
 * current enum value onto the flags, but only in Bluetooth or GSM mode; in any other mode the
 * flags are left as they are. PvTRestartDepInfo also lists this type as a superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.PvT;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class AvgTypeDepInfo : DataObjDepInfo
    {
        MeasMode m_measMode;
        IBooleanParameter m_MaxHoldState;
        IBooleanParameter m_MinHoldState;

        public AvgTypeDepInfo(IDataDictionary data,MeasMode measMode)
            : base(data.SafeGet<IEnumParameter>("Average Type PvT"), data)
        {
            m_measMode = measMode;
            m_MaxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState"); 

        }

        /// <summary>
        /// Runs base.FirstChange first, then reads the bound "Average Type PvT" value through
        /// ExternalObject. For example, Max turns max hold on and min hold off, and MaxMin turns
        /// both on.
        /// </summary>
        public override void FirstChange()
        {
         base.FirstChange();
            switch (m_measMode)
            {
                case MeasMode.PvTBluetooth:
                case MeasMode.PvTGsm:
                    switch ((AverageTypePvTGsm)(ExternalObject as IEnumParameter).Value)
                    {

                        case(AverageTypePvTGsm.Max):
                                m_MaxHoldState.Value = true;
                                m_MinHoldState.Value = false;
                    
                            break;
                        case(AverageTypePvTGsm.Min):
                                m_MaxHoldState.Value = false;
                                m_MinHoldState.Value = true;
                            
                          break;
                        case(AverageTypePvTGsm.MaxMin):
                                m_MaxHoldState.Value = true;
                                m_MinHoldState.Value = true;
                           
                            break;
                        // Any value other than Max, Min or MaxMin clears both hold flags.
                        default:
                                m_MaxHoldState.Value = false;
                                m_MinHoldState.Value = false;
                            break;
                    }
                break;
             }
        }
    }
}
