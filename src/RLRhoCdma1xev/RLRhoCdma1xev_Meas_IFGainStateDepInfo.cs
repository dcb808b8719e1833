/*
 * Registers the "IFGain" enum parameter as a dependency node and also keeps the "IFGainAuto"
 * boolean. Its superior is the IF gain auto/manual node, which names this type back as its
 * superior, so each of the two follows the other. The restart state factory lists both, so a gain
 * change aborts and restarts the measurement.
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
//        RLRhoCdma1xev_Meas_IFGainStateDepInfo 
//
//------------------------------------------------------------------------------
{
public class RLRhoCdma1xev_Meas_IFGainStateDepInfo : DataObjDepInfo
{
    public RLRhoCdma1xev_Meas_IFGainStateDepInfo(IDataDictionary data): 
        base(
            (IParameter) data.SafeGet<IEnumParameter>("IFGain"),
            data,
            m_superiors)
       {
       m_IFGainAutoMan = data.SafeGet<IBooleanParameter>("IFGainAuto");
       m_IFGainState = data.SafeGet<IEnumParameter>("IFGain");
       }

   
    private IBooleanParameter m_IFGainAutoMan;
    private IEnumParameter m_IFGainState;
    
    /// <summary>
    /// The only superior is the auto/manual node, so this node is reached when the auto flag
    /// changes.
    /// </summary>
    private static Type[] m_superiors = new Type[] {typeof(RLRhoCdma1xev_Meas_IFGainAutoManDepInfo)};
}
}
