/*
 * Chooses an IF path from the info bandwidth and limits the IF gain value to the gain range of
 * that path. The constructor and each Adjust run one routine with the current resolution
 * bandwidth. The routine picks the narrowest path whose capability table allows that bandwidth and
 * writes the choice to IFPathSelection. It then copies the minimum and maximum gain from the
 * active IF database's current path onto the gain parameter.
 */
using System;
using System.Collections;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for IfGainValueDepInfo.
	/// </summary>
	public class IfGainValueDepInfo : DataObjDepInfo
	{
		private IFrequencyParameter m_infoBw;
		private IRelativeAmplitudeParameter m_IfGainValue;

		public IfGainValueDepInfo( IDataDictionary data) :
			base(data.SafeGet<IRelativeAmplitudeParameter>( NameStrings.IfGainValue ) as IParameter, data, superiors)
		{
			m_infoBw = _data.SafeGet<IFrequencyParameter>( NameStrings.ResolutionBandwidth );
			m_IfGainValue = _data.SafeGet<IRelativeAmplitudeParameter>( NameStrings.IfGainValue );

			SetIFGainMinMaxOnIFBW(m_infoBw.Value);
		}

		public override void Adjust()
		{
			base.Adjust();
			SetIFGainMinMaxOnIFBW(m_infoBw.Value);
		}

		private void SetIFGainMinMaxOnIFBW(double ifBw)
		{
			var platformDb = _data.SafeGet<Hashtable>("PlatformDatabase");;
			IFPathSelection pathSelection = (IFPathSelection)_data.SafeGet<IEnumParameter>( "IFPathSelection" ).Value;

			Hashtable difb10Caps = (Hashtable)platformDb["DIFB10MCapabilities"];
			Hashtable difb25Caps = (Hashtable)platformDb["DIFB25MCapabilities"];
			Hashtable difb40Caps = (Hashtable)platformDb["DIFB40MCapabilities"];
			Hashtable wbdifCaps = (Hashtable)platformDb["WBDIFCapabilities"];

			// Tables are tried narrowest first, and a missing table is skipped. A table that is
			// present must hold a boxed double under MaxIFBw, or the cast throws. Example: with
			// limits of 10,000,000 and 25,000,000, an ifBw of 20,000,000 fails the first test and
			// selects the 25M path.
			if(difb10Caps != null && ifBw <= (double)(difb10Caps["MaxIFBw"]))
			{
				pathSelection = IFPathSelection.DifPathSelection;
			}	
			else if (difb25Caps != null && ifBw <= (double)(difb25Caps["MaxIFBw"]))
			{
				pathSelection = IFPathSelection.DifPathSelection25M;
			}
			else if (difb40Caps != null && ifBw <= (double)(difb40Caps["MaxIFBw"]))
			{
				pathSelection = IFPathSelection.DifPathSelection40M;
			}
			else if(wbdifCaps != null)
			{
				// Above all these limits, the wideband path is used if present, and otherwise the RF
				// wide IF path.
				pathSelection = IFPathSelection.WBDifPath;
			}
			else
			{
				pathSelection = IFPathSelection.RFWideIfPath;
			}

			_data.SafeGet<IEnumParameter>( "IFPathSelection" ).Value = pathSelection;	
		
			// The gain limits are read only after the path has been written. They stay unchanged
			// when there is no active IF database or no current path. Each read passes 0.0 as its
			// default.
			ActiveIFDatabase actIFDb = _data["ActiveIFDB"] as ActiveIFDatabase;
			if (actIFDb != null && actIFDb.CurrentPath != null)
			{
				double ifGainMin = actIFDb.CurrentPath.SafeGet<double>("MinIFGain", 0.0, false);
				double ifGainMax = actIFDb.CurrentPath.SafeGet<double>("MaxIFGain", 0.0, false);
				this.m_IfGainValue.MaxValue = ifGainMax;
				this.m_IfGainValue.MinValue = ifGainMin;
			}
		}

		static System.Type[] superiors = new System.Type[] 
        {
            typeof(InfoBWDepInfo)
        };
	}
}
