/*
 * Registers the enum parameter under the key "RLRhoCdma1xev_Meas_Timing Estimation" as a
 * dependency node with no superiors, so only direct edits move it. The restart state factory in
 * this namespace names this type among its superiors, so choosing another timing estimation mode
 * aborts and restarts the measurement.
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
//        RLRhoCdma1xev_Meas_TimingEstimationDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_TimingEstimationDepInfo : DataObjDepInfo
{
    public RLRhoCdma1xev_Meas_TimingEstimationDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Timing Estimation"),
            data,
            m_superiors)
       {
       m_TimingEstimation = data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Timing Estimation");
       }

   
    private IEnumParameter m_TimingEstimation;
    
    private static Type[] m_superiors = new Type[] {};
}
}
