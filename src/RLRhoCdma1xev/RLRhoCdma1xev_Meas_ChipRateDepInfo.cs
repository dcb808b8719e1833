/*
 * Registers the frequency parameter under the key "RLRhoCdma1xev_Meas_Chip Rate" as a dependency
 * node with no superiors and no Adjust of its own. Its only role shown here is as one of the
 * superiors of the restart state factory, so a chip rate change aborts and restarts the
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
//        RLRhoCdma1xev_Meas_ChipRateDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_ChipRateDepInfo : DataObjDepInfo
{
    public RLRhoCdma1xev_Meas_ChipRateDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Chip Rate"),
            data,
            m_superiors)
       {
       m_ChipRate = data.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Chip Rate");
       }

   
    private IFrequencyParameter m_ChipRate;
    
    private static Type[] m_superiors = new Type[] {};
}
}
