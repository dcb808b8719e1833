/*
 * Registers the enum parameter under the key "RLRhoCdma1xev_Meas_Freq Error Tol Range" as a
 * dependency node with an empty superior list, so it is driven only by direct edits. The restart
 * state factory in this namespace lists this type, so picking another range aborts and restarts
 * the measurement.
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
//        RLRhoCdma1xev_Meas_FreqErrorTolRangeDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_FreqErrorTolRangeDepInfo : DataObjDepInfo
{
    public RLRhoCdma1xev_Meas_FreqErrorTolRangeDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range"),
            data,
            m_superiors)
       {
       m_FreqErrorTolRange = data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range");
       }

   
    private IEnumParameter m_FreqErrorTolRange;
    
    private static Type[] m_superiors = new Type[] {};
}
}
