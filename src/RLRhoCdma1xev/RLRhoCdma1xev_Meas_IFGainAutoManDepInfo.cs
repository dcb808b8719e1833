/*
 * Registers the boolean "IFGainAuto" parameter as a dependency node and also fetches the "IFGain"
 * enum. Its superior is the IF gain state node, which in turn names this node as its own superior,
 * so the two are linked in both directions. Both are listed by the restart state factory, so
 * either change aborts and restarts the measurement.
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
//        RLRhoCdma1xev_Meas_IFGainAutoManDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_IFGainAutoManDepInfo : DataObjDepInfo
{
    public RLRhoCdma1xev_Meas_IFGainAutoManDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IBooleanParameter>("IFGainAuto"),
            data,
            m_superiors)
       {
       m_IFGainAutoMan = data.SafeGet<IBooleanParameter>("IFGainAuto");
       m_IFGainState = data.SafeGet<IEnumParameter>("IFGain");
       }

   
    private IBooleanParameter m_IFGainAutoMan;
    private IEnumParameter m_IFGainState;
    
    /// <summary>
    /// The only superior is the IF gain state node, so this node is reached when that one changes.
    /// </summary>
    private static Type[] m_superiors = new Type[] {typeof(RLRhoCdma1xev_Meas_IFGainStateDepInfo)};
}
}
