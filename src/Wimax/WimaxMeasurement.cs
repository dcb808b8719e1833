using System;
using System.Collections;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Wimax
{
	/// <summary>
	/// Implements a WIMAX OFDM Measurement
	/// </summary>
	public class WimaxMeasurement : VsaDemodMeasurementBase
	{
		#region Constructors
			/// <summary>
			/// Construct a WIMAX OFDM measurement.
			/// </summary>
			/// <param name="phys">
			///		Physics factory to be used by measurement used to generate
			///		<see cref="PhysicsRequest"/> objects for communication
			///		with Acquisition (Instrument IO) thread.
			/// </param>
			/// <param name="parentApp">
			///		Reference to the instrument's core software.
			///		This is where you request user interface services, etc.
			/// </param>
			/// <param name="msgService">
			///		Instrument-level message service that receives messages from measurements
			/// </param>
			/// <param name="measConfig">
			/// 	Configuration object needed to set up correct
			/// 	blocks and parameters in acquisition thread
			/// </param>
			public WimaxMeasurement(PhysicsRequestFactory phys, 
									IApplication parentApp, 
									IMessageService msgService, 
									MeasConfig measConfig) 
									: base( phys, 
											parentApp, 
											msgService,
											"Modulation|Analysis", // compatible applications
											MeasName,
											"EVM", // default UI file identifier
											measConfig)
			{
				HelpContext = 23212;
			}
		#endregion Constructors

		#region Standard Measurement Method Overrides
			/// <summary>
			/// We want to retain the input attenuation so that the user doesn't get a surprise
			/// when he preset.
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			protected override void OnPresetting(object sender, EventArgs e)
			{
				base.OnPresetting(sender, e);

				// so that preset doesn't reset the attenuation the way it normally does
				// we'll preset it (snapshot will be restored by packaging code later).
				IParameter parm = 
					this.DataDictionary[NameStringMeas.InputSpan] as IParameter;
				if (parm != null)
				{
					// Only a full or partial preset re-presets the input span; other save/recall
					// kinds leave it as it is.
					if (((e as SaveRecallTypeArgs).Type & (SaveRecallType.Preset | SaveRecallType.PartialPreset)) != 0)
					{
						parm.Preset();
					}
				}
			}
			/// <summary>
			/// Restore some preferred default decode parameters
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			protected override void OnPresetted(object sender, EventArgs e)
			{
				base.OnPresetted(sender, e);

				// radio std through OFDM meas from Standards
				IEnumParameter preset = DataDictionary[NameStringDemodWMAN.PresetToStandard] as IEnumParameter;
				// The standard selection is preset first so the dependencies adjusted below see
				// the standard's values.
				preset.Preset();

				// touch some values with dependenceis affected by Standards
				string[] touchList = { NameStringDemodWMAN.DataModFmt,
										NameStringDemodWMAN.ResLen,
										NameStringDemodWMAN.ResLenMax };
				// Adjust is called directly because preset may not fire change events for these,
				// so values derived from the standard would stay stale.
				foreach (string key in touchList)
				{
					VsaDepInfoBase dep = DependencyResolver.GetDependencyInfo(key) as VsaDepInfoBase;
					if (dep != null)
						dep.Adjust();
				}

			}

		/// <summary>Create the custom state factory that will catch the applicable softkeys used by this
		/// measurement, and add it manager.</summary>
		protected override void CreateStateFactory(StateFactoryManager factoryManager)
		{
			base.CreateStateFactory(factoryManager);
			factoryManager.Add(new WimaxStateFactory(this), true);
		}
		#endregion Standard Measurement Method Overrides

		#region Standard VSA Measurement Method Overrides
		/// <summary>Auto Couple for Wimax Measurement</summary>
		protected override void DoAutoCouple(bool coupleMode)
		{
			base.DoAutoCouple(coupleMode);

			// Only BWRatio auto follows coupleMode; modulation and result length selections are
			// always returned to Auto whichever way couple mode goes.
			DataDictionary.SafeGet<IParameter>(NameStringDemodWMAN.BWRatioAuto).Value = coupleMode;
			DataDictionary.SafeGet<IParameter>(NameStringDemodWMAN.DataModSel).Value = WimaxSubCarrierModType.Auto;
			DataDictionary.SafeGet<IParameter>(NameStringDemodWMAN.ResLenSel).Value = WimaxResLenSel.Auto;
		}

		/// <summary>Bandwidth and ResLen depend on StandardBw</summary>
		protected override void ConnectRelatedDataObjects()
		{
			base.ConnectRelatedDataObjects();

			// Bandwidth Ratio is affected by Demod Mode and BW Ratio Auto.
			// Allow automatic calculation of BWRatio predicated on DemodMode and
			// point to point calculation of BWRatio classified as superior.
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringDemodWMAN.BWRatioAuto));
			// BWRatio is derived from BWRatioAuto, which is registered first as a pure superior so
			// it has a node to depend on.
			DependencyResolver.Add(new FsBWDepInfo(DataDictionary, NameStringDemodWMAN.BWRatio, NameStringDemodWMAN.BWRatioAuto));

			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringDemodWMAN.DataModSel));
			DependencyResolver.Add(new DataModDepInfo(DataDictionary, NameStringDemodWMAN.DataModFmt, NameStringDemodWMAN.DataModSel));


			// radio std through OFDM meas from Standards
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringDemodWMAN.ResLenSel));

			// ResLen and ResLenMax both derive from the same selection, so switching ResLenSel to
			// Auto recomputes both.
			DependencyResolver.Add(new ResLenDepInfo(DataDictionary, NameStringDemodWMAN.ResLen, NameStringDemodWMAN.ResLenSel));
			DependencyResolver.Add(new ResLenMaxDepInfo(DataDictionary, NameStringDemodWMAN.ResLenMax, NameStringDemodWMAN.ResLenSel));

			// standards sets StandardBw, and StandardBw sets some others
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringDemodWMAN.StandardBw));
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringDemodWMAN.Std));
			// BW depends on both StandardBw and Std, so changing either one recomputes it.
			DependencyResolver.Add(new StdBwDepInfo(DataDictionary, NameStringDemodWMAN.BW,
				new string[] { NameStringDemodWMAN.StandardBw, NameStringDemodWMAN.Std}));

			// Bandwidth and searchlen change together
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringDemodWMAN.GuardInt));
			// SearchLen follows guard interval, BW and BWRatio, so it stays valid when the
			// bandwidth changes.
			DependencyResolver.Add(new SearchLenDepInfo(DataDictionary, NameStringDemodWMAN.SearchLen,
				new string[] { NameStringDemodWMAN.GuardInt, NameStringDemodWMAN.BW, NameStringDemodWMAN.BWRatio }));

			// need some events to kick off a rethinking
			IEnumParameter eBW = DataDictionary[NameStringDemodWMAN.StandardBw] as IEnumParameter;
			// Extra hook so BW is recomputed even when StandardBw is touched without its value
			// changing.
			eBW.DataTouched += eBw_DataTouched;

			// Add MaxSpan DependencyInfo
			DependencyResolver.Add(new MaxSpanDepInfo(DataDictionary, NameStringMeas.InputSpan, 
					new string[] {NameStringIFPath.IFType, NameStringDemodWMAN.BW}));

		}

		/// <summary>
		/// Kick of a BW refresh if StandardBw changes
		/// </summary>
		void eBw_DataTouched(object sender, EventArgs e)
		{
			// No-op if no dependency is registered for BW.
			VsaDepInfoBase depInfo = DependencyResolver.GetDependencyInfo(NameStringDemodWMAN.BW) as VsaDepInfoBase;
			if (depInfo != null) depInfo.Adjust();
		}

		/// <summary>
		/// Force a restart when the preset standard changes
		/// </summary>
		protected override ArrayList TouchRestart
		{
			get
			{
				ArrayList touchKeys = base.TouchRestart;
				// Adds to the list the base class returns; a change of preset standard restarts
				// the measurement.
				touchKeys.Add(NameStringDemodWMAN.PresetToStandard);
				return touchKeys;
			}
		}
		#endregion Standard VSA Measurement Method Overrides


		/// <summary>Title of trace in format tab</summary>
		protected override string SummaryTraceName(int index)
		{
			switch(index)
			{
				case 1:
					// Indices 1 and 2 get measurement-specific names; everything else falls back
					// to the base names.
					return "Syms/Errs1";

				case 2:
					return "Subframe Info1";
			}
			return base.SummaryTraceName(index);
		}

		/// <summary>add uW path to base class functionality</summary>
		public override bool UWPathControlEnabled
		{
			get { return true;}
		}

		/// <summary>
		/// Don't couple the span to BW. Span coupling is incorporated
		/// into the Bandwidth
		/// </summary>
		protected override void ConnectMaxSpan()
		{
		}

		/// <summary>max soft span applies, softer in wimax to allow the bwratio to control directly</summary>
		override protected double? SoftMaxSpan
		{
			get
			{
				IFrequencyParameter BW = DataDictionary[NameStringDemodWMAN.BW] as IFrequencyParameter;
				if (BW != null)
				{
					// Soft limit is ten times BW, e.g. a 10 MHz BW allows up to 100 MHz span,
					// leaving BWRatio room to set the span.
					return BW.Value * (double)10.0;
				}
				// Used when BW is missing from the dictionary or isn't a frequency parameter.
				return base.SoftMaxSpan;
			}
		}

		/// <summary>The name of the measurement's class.</summary>
		public static readonly string MeasName = "WimaxOfdm";
	}
}
