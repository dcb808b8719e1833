using System.Collections;
using Agilent.Physics;
using BriroDor.MAC;
using BriroDor.Types;

namespace BriroDor.GPSA
{
	/// <summary>
	/// This is auto leveling results passed to driver to fill in the auto leveling results.
	/// </summary>
	public class AutoLevelResults
	{
		/// <summary>
		/// Results from one auto-level pass; InputPower set to NaN ends a retry loop.
		/// </summary>
		public bool Valid;  // if false, assume nothing else is valid, and clear everything?
		public double ReferenceLevel;
		public AttenSettings AttenSettings;       // only changed if original input power is still in effect
		public PathSpec SigPath;                  // only changed if original input power is still in effect
		public double InputPower;           // can drop to NaN, to terminate a retry loop
		public double MaxPower;             // peak power of last acquisition
		public int AttenUsedForInputPower;	// attenuation used to measure this InputPower
	}

	/// <summary>
	/// The total is kept in step with its three parts: each setter recomputes it, so TotalAtten has
	/// no setter of its own. Example: mech 10, elec 6 and secondary 0 give a total of 16.
	/// </summary>
	public class AttenSettings 
	{
		private double _totalAtten;
		private double _mechAtten;
		private double _elecAtten;
		private double _secondaryAtten;
	
		public AttenSettings(double mech = 0, double elec = 0, double second = 0)
		{
			MechAtten = mech;
			ElecAtten = elec;
			SecondaryAtten = second;
		}
		
		public double MechAtten
		{
			get { return _mechAtten; }
			set
			{
				_mechAtten = value;
				UpdateTotal();
			}
		}

		public double ElecAtten
		{
			get { return _elecAtten; }
			set
			{
				_elecAtten = value;
				UpdateTotal();
			}
		}
		
		public double SecondaryAtten
		{
			get { return _secondaryAtten; }
			set
			{
				_secondaryAtten = value;
				UpdateTotal();
			}
		}
		
		public double TotalAtten
		{
			get { return _totalAtten; }
		}

		private void UpdateTotal()
		{
			_totalAtten = _mechAtten + _elecAtten + _secondaryAtten;
		}
	}
	
	public static class AutoLevelFactory
	{
		/// <summary>
		/// Returns null when the platform has no attenuator or reports a single one, so callers
		/// must handle a null auto-leveler.
		/// </summary>
		public static IAutoLevel Construct(PhysicsRequestFactory phys, Hashtable platformConfig, IArrayManagerObserverImpl arrMan, HwDataProvider hwDataProvider = null)
		{
			if (!platformConfig.SafeGet("AttenAvailable", false, true))
			{
				return null;
			}
			
			if (platformConfig.SafeGet("SingleAttenuator", false, true))
			{
				return null;
			}
			else
			{
				return new AutoLevelImpl(phys, platformConfig, arrMan, hwDataProvider);
			}
		}
	}
}
