/*
 * Registers the boolean parameter under the key "RLRhoCdma1xev_Meas_EVM Result I/Q Offset" as a
 * dependency node whose superior list is empty, so it reacts to nothing else. The restart state
 * factory in this namespace lists this type, so flipping this flag aborts and restarts the running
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
//        RLRhoCdma1xev_Meas_EVMResultIQOffsetDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_EVMResultIQOffsetDepInfo : DataObjDepInfo
{
    public RLRhoCdma1xev_Meas_EVMResultIQOffsetDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_EVM Result I/Q Offset"),
            data,
            m_superiors)
       {
       m_EVMResultIQOffset = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_EVM Result I/Q Offset");
       }

   
    private IBooleanParameter m_EVMResultIQOffset;
    
    private static Type[] m_superiors = new Type[] {};
}
}
