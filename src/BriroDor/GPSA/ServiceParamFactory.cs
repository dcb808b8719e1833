/*
 * Builds the service-group settings (RF, LO and TG band locks and the LO/YTF park controls) and
 * publishes them through the base state factory, using the platform database from the incoming
 * data dictionary for limits and availability. The constructor creates and configures every
 * parameter first, applies a license check to the TG band lock, and only then wires SCPI commands
 * and save/recall types. Both wiring steps read the fields, so they must stay after all parameters
 * exist.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.LicenseCommonInterfaces;
using BriroDor.LicenseHandlerInterfaces;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.Physics;

namespace BriroDor.GPSA
{
	[ DesignerCategory("") ] // => don't show this class on the main form designer surface.
	public class ServiceParamFactory : StateFactoryBase
	{
		private IIntParameter m_bandlock;
		private IIntParameter m_loBandlock;
		private ParkLOModeEnumParam m_parkLOMode;
		private IFrequencyParameter m_parkLOFrequency;
		private IBooleanParameter m_parkYTF;
		private IIntParameter m_tgBandlock;
		private Hashtable m_platform;

		public ServiceParamFactory(IDataDictionary state) : base("ServiceGroup")
		{
			// Every later lookup casts a platform entry straight to bool or double, so a missing
			// key or an entry of another boxed type makes the constructor throw.
			m_platform = state.SafeGet<Hashtable>("PlatformDatabase");

			//band lock K/MA band 0-1000
			m_bandlock = new IntParameter();

			m_bandlock.Key = "Bandlock";
			m_bandlock.DisplayName = "Band Lock";
			// -1 is the default and sits below every real band, so it acts as the unlocked
			// setting; valid locked values are 0 to 1000.
			m_bandlock.MinValue = -1;
			m_bandlock.MaxValue = 1000;
			m_bandlock.DefaultValue = -1;
			m_bandlock.Value = m_bandlock.DefaultValue;

			//band lock for LO
			m_loBandlock = new IntParameter();

			m_loBandlock.Key = "LoBandlock";
			m_loBandlock.MinValue = -1;
			m_loBandlock.MaxValue = 1000;
			m_loBandlock.DefaultValue = -1;
			m_loBandlock.Value = m_loBandlock.DefaultValue;
			// The LO band lock starts enabled only when the platform reports it available; its
			// enable state depends on hardware, not on a license.
			m_loBandlock.DefaultEnableState = (bool)m_platform["LoBandLockAvail"];
			m_loBandlock.Enabled = m_loBandlock.DefaultEnableState;

			//X band preselector band lock G/H/I band
			m_tgBandlock = new IntParameter();

			m_tgBandlock.Key = "TgBandLock";
			m_tgBandlock.MinValue = -1;
			// The TG range is much narrower than the RF and LO ranges: -1 for unlocked, or 0 to 4.
			m_tgBandlock.MaxValue = 4;
			m_tgBandlock.DefaultValue = -1;
			m_tgBandlock.Value = m_tgBandlock.DefaultValue;
			m_tgBandlock.Enabled = true;

			//N9000A-T06 - Source Adder License check
	        ILicenseHandler licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
		    // With no license handler, the check is skipped entirely and the TG band lock stays
		    // enabled.
		    if (licenseHandler != null)
		    {
		        bool sourceAdderLicenseInstalled = licenseHandler.IsLicenseInstalled("N9000A-T06", GroupByEnum.SlotDesignator);
		        bool tgHardwareLicenseInstalled = licenseHandler.IsLicenseInstalled("N9000A-507", GroupByEnum.SlotDesignator);
		        // Both licenses are required; if either one is absent, the TG band lock is
		        // disabled.
		        if (!sourceAdderLicenseInstalled || !tgHardwareLicenseInstalled)
		        {
		            m_tgBandlock.Enabled = false;
		        }
		    }

			// Park enums
			m_parkLOMode = new ParkLOModeEnumParam();

			m_parkLOMode.Key = "ParkLOMode";
			m_parkLOMode.DefaultValue = ParkLOMode.Auto;

			m_parkLOFrequency = new FrequencyParameter();

			m_parkLOFrequency.Key = "ParkLOFrequency";
			// The frequency limits come from the platform, but the default of 0.0 is not clamped
			// to them here.
			m_parkLOFrequency.FormatString = "{0:A9}Hz";
			m_parkLOFrequency.DisplayName = "Park LO Freq";
			m_parkLOFrequency.MaxValue = (double)m_platform["FreqMax"];
			m_parkLOFrequency.MinValue = (double)m_platform["FreqMin"];
			m_parkLOFrequency.DefaultValue = 0.0;

			m_parkYTF = new BooleanParameter();

			m_parkYTF.Key = "ParkYTF";
			m_parkYTF.DefaultValue = false;
			m_parkYTF.Value = m_parkYTF.DefaultValue;

			ConnectScpi();
			ConnectRecall();
		}

		private void ConnectScpi()
		{
			ScpiExtender c = _scpiExtender;

			// Only the park settings get SCPI paths here; the band locks are added as separate
			// nodes in ServiceParamFunctionality.AddScpi.
			c.SetScpiCommand(m_parkLOMode, "SERVice[:PRODuction]:PARK:LO:MODE");
			c.SetScpiQuery(m_parkLOMode, "SERVice[:PRODuction]:PARK:LO:MODE?");

			c.SetScpiCommand(m_parkLOFrequency, "SERVice[:PRODuction]:PARK:LO:FREQuency");
			c.SetScpiQuery(m_parkLOFrequency, "SERVice[:PRODuction]:PARK:LO:FREQuency?");

			c.SetScpiCommand(m_parkYTF, "SERVice[:PRODuction]:PARK:YTF");
			c.SetScpiQuery(m_parkYTF, "SERVice[:PRODuction]:PARK:YTF?");
		}

		private void ConnectRecall()
		{
			m_bandlock.SaveRecallType = SaveRecallType.AllTimeDomain; 
			m_loBandlock.SaveRecallType = SaveRecallType.AllTimeDomain;
			m_parkLOMode.SaveRecallType = SaveRecallType.AllTimeDomain;				// save and recall
			m_parkLOFrequency.SaveRecallType = SaveRecallType.AllTimeDomain;		// save and recall
			m_parkYTF.SaveRecallType = SaveRecallType.AllTimeDomain;		// save and recall
			m_tgBandlock.SaveRecallType = SaveRecallType.AllTimeDomain | SaveRecallType.SaveRecallSubsystem; 			// do not save/recall as part of a state file
		}
	}
}
