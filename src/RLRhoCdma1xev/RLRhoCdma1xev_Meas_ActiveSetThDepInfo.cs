/*
 * Registers the relative amplitude parameter under the key "RLRhoCdma1xev_Meas_Active Set Th" as a
 * dependency node with no superiors, so it only signals its own changes. The restart state factory
 * in this namespace lists this type, so a change to it ends in an abort and restart of the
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
//        RLRhoCdma1xev_Meas_ActiveSetThDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_ActiveSetThDepInfo : DataObjDepInfo
{
    /// <summary>
    /// The static superior list is initialized before the constructor runs, so it is already set
    /// when handed to the base.
    /// </summary>
    public RLRhoCdma1xev_Meas_ActiveSetThDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Active Set Th"),
            data,
            m_superiors)
       {
       m_ActiveSetTh = data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Active Set Th");
       }

   
    private IRelativeAmplitudeParameter m_ActiveSetTh;
    
    private static Type[] m_superiors = new Type[] {};
}
}
