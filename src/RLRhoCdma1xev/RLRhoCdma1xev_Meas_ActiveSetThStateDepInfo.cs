/*
 * Registers the boolean parameter under the key "RLRhoCdma1xev_Meas_Active Set Th State" as a
 * dependency node with an empty superior list, so nothing else drives it. Because the restart
 * state factory in this namespace names this type among its superiors, toggling this state aborts
 * and restarts the measurement.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Application;
namespace BriroDor.Measurements.RLRhoCdma1xev
//==============================================================================
// Dependency Class:
//        RLRhoCdma1xev_Meas_ActiveSetThStateDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_ActiveSetThStateDepInfo : DataObjDepInfo
{
    public RLRhoCdma1xev_Meas_ActiveSetThStateDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Active Set Th State"),
            data,
            m_superiors)
       {
       m_ActiveSetThState = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Active Set Th State");
       }

   
    private IBooleanParameter m_ActiveSetThState;
    
    private static Type[] m_superiors = new Type[] {};
}
}
