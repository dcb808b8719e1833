/*
 * Handles the EMC standard parameter: choosing a standard applies shared bandwidth and averaging
 * settings, and an EMI detector without MAM active forces the standard to CISPR. FirstChange
 * applies the shared settings and sets the monitor flag; Adjust, after the base adjust, switches
 * to CISPR and reapplies the same settings when needed. The shared settings live in a public
 * static method that takes any data dictionary.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
	/// <v_at_m>
	/// <D>DependencyInfo-derived class to encapsulate the dependencies related to EmcStandard objects</D>
	/// </summary>
	public class EmcStandardDepInfo : DataObjDepInfo
	{
		#region Constructors

		/// <ctor>EmcStandardDepInfo(IDataDictionary)</ctor>
		///
		/// <R>Creates a new EmcStandardDepInfo object</R>
		public EmcStandardDepInfo(IDataDictionary info)
			: base((IParameter)info[Names.EmcStandard], _sups)
		{
			// The base constructor overload used here is not given the dictionary, so it is stored
			// before the lookups below read _data.
			_data = info;
			ConnectDataTouchedEvent();
			_mamActive = _data.SafeGet<IBooleanParameter>("MAMActive");
			_rfPreselector = _data.SafeGet<IBooleanParameter>("EMIPreselectorState");
			_emcSelectionMonitor = _data.SafeGet<IBooleanParameter>(Names.EmcStandardMonitor);

		}
		#endregion


		#region DependencyInfo Member Overridables
		/// <summary>
		/// Unlike Adjust, this does not call the base method; it applies the shared settings and
		/// then sets the monitor flag to true.
		/// </summary>
		public override void FirstChange()
		{
			CommonEmcStdChanges(_data);
			_emcSelectionMonitor.Value = true;
		}

        public override void Adjust()
        {
            base.Adjust();
            if (StateHelpers.AnyEmiDetector(_data))
            {
                if (!_mamActive.Value && (EmcStandard)_externalObj.Value != EmcStandard.EmcCispr)
				{
					_externalObj.Value = EmcStandard.EmcCispr;
					CommonEmcStdChanges(_data);
				}
            }
        }
		#endregion

		/// <summary>
		/// Always sets Gaussian RBW shape and average type auto; in zero span it also saves or
		/// restores the RBW mode depending on whether the standard is Off.
		/// </summary>
		public static void CommonEmcStdChanges(IDataDictionary data)
		{
			IEnumParameter rbwShapeParm = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            rbwShapeParm.Value = RbwShape.Gaussian;

			IBooleanParameter avTypeAut = data.SafeGet<IBooleanParameter>("Average Type Auto");
			avTypeAut.Value = true;
			
			IEnumParameter emcStdParm = data.SafeGet<IEnumParameter>(Names.EmcStandard);
			EmcStandard emcStd = (EmcStandard)emcStdParm.Value;
		
			IBooleanParameter rbwModeParm = data.SafeGet<IBooleanParameter>("RbwMode");
			IBooleanParameter zspanBoolParm = data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
			IBooleanParameter rbwZspanModeParm = data.SafeGet<IBooleanParameter>("Rbw ZspanMode");
		
			//if in zero span, preserve the resbw/vbw association, so save the RBW/VBW setting
			if (zspanBoolParm.Value)
			{
				// Turning the standard off in zero span saves the current RBW mode into the
				// zero-span slot, forces it to false and disables it, while any other standard
				// re-enables it and restores the saved value.
				if (emcStd==EmcStandard.Off)
				{
					rbwZspanModeParm.Value = rbwModeParm.Value;
					//restore preset rbw/vbw coupling state
					rbwModeParm.Value = false; //couple
					rbwModeParm.Enabled = false;
				}
				else
				{
					rbwModeParm.Enabled = true;
					rbwModeParm.Value = rbwZspanModeParm.Value;
				}
			}
		
		}

		private IBooleanParameter _mamActive;
		private IBooleanParameter _rfPreselector;
		private IBooleanParameter _emcSelectionMonitor;

		static string[] _sups = { typeof(DetectorDepInfo).Name };
	}
}
