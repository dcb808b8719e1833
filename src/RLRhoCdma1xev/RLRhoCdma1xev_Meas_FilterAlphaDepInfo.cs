/*
 * Registers the double parameter under the key "RLRhoCdma1xev_Meas_Filter Alpha" as a dependency
 * node with no superiors and no behaviour beyond signalling change. The restart state factory in
 * this namespace names this type as a superior, so any new alpha value aborts and restarts the
 * measurement.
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
//        RLRhoCdma1xev_Meas_FilterAlphaDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_FilterAlphaDepInfo : DataObjDepInfo
{
    public RLRhoCdma1xev_Meas_FilterAlphaDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Filter Alpha"),
            data,
            m_superiors)
       {
       m_FilterAlpha = data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Filter Alpha");
       }

   
    private IDoubleParameter m_FilterAlpha;
    
    private static Type[] m_superiors = new Type[] {};
}
}
