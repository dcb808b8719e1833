using Common.DR;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
	/// <summary>
	/// no calc, just supply the inputs needed by AutoCarrierPhaseTracking depinfo logic.
	/// In depitem, some more care will be needed to make sure this supply data is there before 
	/// calling adjust.
	/// </summary>
public class AutoCarrierPhaseTrackingDepInfo : DataObjDepInfo
{
    /// <summary>
    /// The supplier names are the filter parameter names, so a filter change triggers Adjust.
    /// </summary>
    static string[] _sups = { "BPFilter", "HPFilter" };
    private IEnumParameter _bpFilter;
    private IEnumParameter _hpFilter;
    private IBooleanParameter _autoCarrierPhaseTrack;
    private string _measName;

	public AutoCarrierPhaseTrackingDepInfo(IDataDictionary dict)
		: base(dict.SafeGet<IParameter>(ADemodNameStrings.AutoCarrierPhase), _sups)
	{   
        _hpFilter = dict.SafeGet<IEnumParameter>("HPFilter");
        _bpFilter = dict.SafeGet<IEnumParameter>("BPFilter");
        _autoCarrierPhaseTrack = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.AutoCarrierPhase);
        _measName = (dict as ISaveRecallable).Name;
	}

	/// <summary>
	/// Left empty: phase tracking is set only when a filter changes.
	/// </summary>
	public override void FirstChange()
	{
	}
	public override void Adjust()
	{
		if (_dependencyResolver.Instigator != null)
		{
            // Filter changes alone drive phase tracking, and only for PM. FM sets frequency
            // tracking instead.
            if ((_dependencyResolver.Instigator is HpFilterDepInfo) || (_dependencyResolver.Instigator is BpFilterDepInfo))
			{
                // only while measurment is PM
                if (_measName == "PM")
                {

                    // Phase tracking is off only when both filters are off. If either filter is
                    // on, it is forced on.
                    if ((HPFilter)_hpFilter.Value == HPFilter.HpfOff && (BPFilter)_bpFilter.Value == BPFilter.BpfOff)
                    {
                        _autoCarrierPhaseTrack.Value = false;
                    }
                    else
                    {
                        _autoCarrierPhaseTrack.Value = true;
                    }
                }
			}
		}
	}
}
}
