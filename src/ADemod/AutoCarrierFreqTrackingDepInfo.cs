using Common.DR;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
	/// <summary>
	/// no calc, just supply the inputs needed by AutoCarrierFreqTracking depinfo logic.
	/// In depitem, some more care will be needed to make sure this supply data is there before 
	/// calling adjust.
	/// </summary>
public class AutoCarrierFreqTrackingDepInfo : DataObjDepInfo
{
    /// <summary>
    /// The supplier names are the filter parameter names. They match the keys read in the
    /// constructor, so a filter change triggers Adjust.
    /// </summary>
    static string[] _sups = { "BPFilter", "HPFilter" };
    private IEnumParameter _bpFilter;
    private IEnumParameter _hpFilter;
    private IBooleanParameter _autoCarrierFreqTrack;
    private string _measName;

	public AutoCarrierFreqTrackingDepInfo(IDataDictionary dict)
		: base(dict.SafeGet<IParameter>(ADemodNameStrings.AutoCarrierFrequency), _sups)
	{   
        _hpFilter = dict.SafeGet<IEnumParameter>("HPFilter");
        _bpFilter = dict.SafeGet<IEnumParameter>("BPFilter");
        _autoCarrierFreqTrack = dict.SafeGet<IBooleanParameter>(ADemodNameStrings.AutoCarrierFrequency);
        _measName = (dict as ISaveRecallable).Name;
	}

	/// <summary>
	/// Left empty on purpose: tracking is set only when a filter changes, not when the measurement
	/// starts.
	/// </summary>
	public override void FirstChange()
	{
	}
	public override void Adjust()
	{
		if (_dependencyResolver.Instigator != null)
		{
            // Only a change to one of the filters drives tracking. Changes from other sources
            // leave the user's setting alone.
            if ((_dependencyResolver.Instigator is HpFilterDepInfo) || (_dependencyResolver.Instigator is BpFilterDepInfo))
			{
                // only while measurment is FM or PM
                if (_measName == "FM" || _measName == "PM")
                {

                    // Tracking is off only when both the high-pass and band-pass filters are off.
                    // If either filter is on, tracking is on, which overrides any earlier manual
                    // setting.
                    if ((HPFilter)_hpFilter.Value == HPFilter.HpfOff && (BPFilter)_bpFilter.Value == BPFilter.BpfOff)
                    {
                        _autoCarrierFreqTrack.Value = false;
                    }
                    else
                    {
                        _autoCarrierFreqTrack.Value = true;
                    }
                }
			}
		}
	}
}
}
