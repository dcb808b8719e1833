/*
 * Enables or disables the DemodAvg, DemodMax and DemodMin choices of the reference trace source to
 * match Average State, for the AM, FM and PM measurements. It acts only in Adjust, and only when
 * Average State is the instigator.
 */
using System;
using Common.DR;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
	public class ReferenceTraceSourceDepInfo : DataObjDepInfo
	{
		private IEnumParameter _refTraceSource;
		private IBooleanParameter _avgState;
		private string _measName;

        static string[] _sups = {"Average State"};

        public ReferenceTraceSourceDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>(ADemodNameStrings.RefTraceSource), _sups)
		{
			_refTraceSource = dict.SafeGet<IEnumParameter>(ADemodNameStrings.RefTraceSource);
			_avgState = dict.SafeGet<IBooleanParameter>("Average State");

            _measName = (dict as ISaveRecallable).Name;
		}

		public override void Adjust()
		{
            // only while measurment is AM, FM, PM
			if (_measName == "AM" || _measName == "FM" || _measName == "PM")
            {
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }
			
                if (_dependencyResolver.Instigator.Name == "Average State")
			    {
                    bool bAverageOn = _avgState.Value;
                    // This code writes only the members' Enabled flags, not the selected source
                    // value.
                    _refTraceSource.Members[(Enum)DemodTrace.DemodAvg].Enabled = bAverageOn;
                    _refTraceSource.Members[(Enum)DemodTrace.DemodMax].Enabled = bAverageOn;
                    _refTraceSource.Members[(Enum)DemodTrace.DemodMin].Enabled = bAverageOn;
			    }
            }
		}

	}
}
