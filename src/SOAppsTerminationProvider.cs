/*
 * Supplies unit terminations for parameters: the display labels, the actual strings and a default
 * for each. There are GetTermination overloads for amplitude, relative-amplitude, double and
 * marker-Y parameters. Each overload first looks the parameter up in one of three hashtables built
 * by InitSpecials, keyed by parameter key or by the value's formatted suffix, and returns the
 * matching shared TerminationSet. On a miss it falls back to a fixed default or, for
 * amplitude-like parameters, to GetYTermination. GetYTermination picks terms from the optional "Y
 * Axis Unit" parameter read in the constructor, or else from the parameter's own internal unit.
 */
using System.Collections;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// The public properties return the live hashtables rather than copies, so derived providers
	/// can add entries to them, as the TD-SCDMA provider does.
	/// </summary>
	public class SOAppsTerminationProvider : TerminationsProvider
	{
		public System.Collections.Hashtable SpecialCases
		{
			get { return m_specialCases; }
		}
		public System.Collections.Hashtable SpecialRelativeAmplitudeCases
		{
			get { return m_specialRelativeAmplitudeCases; }
		}
		public System.Collections.Hashtable SpecialDoubleCases
		{
			get { return m_specialDoubleCases; }
		}

		/// <summary>
		/// The Y-axis unit must be read before InitSpecials runs, because InitSpecials decides from
		/// it whether the dBm trigger-level entries are added; with a null dictionary no unit is
		/// read and those entries are always added.
		/// </summary>
		public SOAppsTerminationProvider( IDataDictionary data )
			: base( data )
		{
			if ( null != data )
			{
				m_yAxisUnit = data.SafeGetIfExists<IAmplitudeUnitParameter>( "Y Axis Unit" );
			}

			InitSpecials();
		}

		/// <summary>
		/// Keys of the first two tables are parameter keys and keys of the third are value
		/// suffixes; assigning an existing key replaces its entry.
		/// </summary>
		private void InitSpecials()
		{
			m_specialCases = new System.Collections.Hashtable();
			m_specialCases[ "External1 Trigger Level" ] = TermVoltsOnly;
			m_specialCases[ "External2 Trigger Level" ] = TermVoltsOnly;
			// With a Y-axis unit present these three keys are left out, so their lookups miss and
			// GetTermination sends them to GetYTermination, which then follows the selected axis
			// unit instead of fixed dBm terms.
			if ( m_yAxisUnit == null )
			{
				m_specialCases[ "Video Trigger Level" ] = TermDecibelMilliwatt;
				m_specialCases[ "RFBurst Trigger Level Abs" ] = TermDecibelMilliwatt;
				m_specialCases[ "BBIQ Mag Trigger Level" ] = TermDecibelMilliwatt;
			}
			m_specialCases[ "BBIQ I Trigger Level" ] = TermVoltsOnly;
			m_specialCases[ "BBIQ Q Trigger Level" ] = TermVoltsOnly;

			m_specialRelativeAmplitudeCases = new System.Collections.Hashtable();
			m_specialRelativeAmplitudeCases[ "Mechanical Atten" ] = TermPosDbOnly;
			m_specialRelativeAmplitudeCases[ "Electrical Atten" ] = TermPosDbOnly;
			m_specialRelativeAmplitudeCases[ "YScalePerDiv" ] = TermPosDbOnly;

			m_specialDoubleCases = new System.Collections.Hashtable();
			// Suffix keys must equal FormattedValueSuffix exactly; for example a double parameter
			// whose suffix is "%" gets the label "pct (%)", an empty actual term and an empty
			// default.
			m_specialDoubleCases[ "°" ] =  TermDegrees;
			m_specialDoubleCases[ "chips" ] = TermChips;
			m_specialDoubleCases[ "%" ] = TermPercent;
			m_specialDoubleCases[ "bits" ] = TermBits;
			m_specialDoubleCases[ "symbols" ] = TermSymbols;
			m_specialDoubleCases[ "sps" ] = TermSps;
			m_specialDoubleCases[ "ppm" ] = TermPpm;
			m_specialDoubleCases[ "slots" ] = TermSlots;
			m_specialDoubleCases[ "dBc/Hz" ] = TermDbcPerHelts;
			m_specialDoubleCases[ "rad" ] = TermRad;
			m_specialDoubleCases[ "mA" ] = TermMa;
		}	

		/// <summary>
		/// A missing key gives null from the Hashtable indexer, and a value of another type fails
		/// the as cast; both report false with all three outputs null. A hit hands out the set's
		/// own arrays, not copies, and the same arrays serve every parameter and every provider
		/// instance, so callers must not change them.
		/// </summary>
		private bool DoSpecialTerminationForAmplitudeParameter( IDataObject obj,
			out string[] displayTerms, out string[] actualTerms, out string defaultTerm )
		{
			object term = m_specialCases[ obj.Key ];
			TerminationSet termSet = null;
			if ( null != term )
				termSet = term as TerminationSet;
			if ( null == termSet )
			{
				displayTerms = null;
				actualTerms = null;
				defaultTerm = null;
				return false;
			}
			else
			{
				displayTerms = termSet.displayTerms;
				actualTerms = termSet.actualTerms;
				defaultTerm = termSet.defaultTerm;
				return true;
			}
		}
		/// <summary>
		/// Same lookup against the relative-amplitude table; for example "YScalePerDiv" yields only
		/// "dB", so no negative choice is offered.
		/// </summary>
		private bool DoSpecialTerminationForRelativeAmplitudeParameter( IRelativeAmplitudeParameter obj,
			out string[] displayTerms, out string[] actualTerms, out string defaultTerm )
		{
			object term = m_specialRelativeAmplitudeCases[ obj.Key ];
			TerminationSet termSet = null;
			if ( null != term )
				termSet = term as TerminationSet;
			if ( null == termSet )
			{
				displayTerms = null;
				actualTerms = null;
				defaultTerm = null;
				return false;
			}
			else
			{
				displayTerms = termSet.displayTerms;
				actualTerms = termSet.actualTerms;
				defaultTerm = termSet.defaultTerm;
				return true;
			}
		}
		/// <summary>
		/// Keys on the value's formatted suffix rather than the parameter key, so every double
		/// parameter showing the same suffix gets the same terms.
		/// </summary>
		private bool DoSpecialTerminationForDoubleParameter( Keysight.SA.Data.IDoubleParameter obj,
			out string[] displayTerms, out string[] actualTerms, out string defaultTerm )
		{
			object term = m_specialDoubleCases[ obj.FormattedValueSuffix ];
			TerminationSet termSet = null;
			if ( null != term )
				termSet = term as TerminationSet;
			if ( null == termSet )
			{
				displayTerms = null;
				actualTerms = null;
				defaultTerm = null;
				return false;
			}
			else
			{
				displayTerms = termSet.displayTerms;
				actualTerms = termSet.actualTerms;
				defaultTerm = termSet.defaultTerm;
				return true;
			}
		}

		/// <summary>
		/// Special keys win: for example "BBIQ I Trigger Level" returns V, mV, µV and nV with
		/// default V whatever the Y-axis unit. Every other amplitude parameter takes the Y-axis
		/// terms.
		/// </summary>
		public override void GetTermination( Keysight.SA.Data.IAmplitudeParameter obj,
			out string[] displayTerms, out string[] actualTerms, out string defaultTerm )
		{
			if ( DoSpecialTerminationForAmplitudeParameter( obj,
				out displayTerms, out actualTerms, out defaultTerm ) )
				return;
			GetYTermination( obj, out displayTerms, out actualTerms, out defaultTerm );
		}

		public override void GetTermination( IRelativeAmplitudeParameter obj,
			out string[] displayTerms, out string[] actualTerms, out string defaultTerm )
		{
			if ( DoSpecialTerminationForRelativeAmplitudeParameter( obj,
				out displayTerms, out actualTerms, out defaultTerm ) )
				return;
			// Fallback when the key is not special: positive and negative dB, with dB as default.
			displayTerms = new string[]{ "dB", "-dB" };
			actualTerms = new string[]{ "dB", "-dB" };
			defaultTerm = "dB";
		}

		public override void GetTermination( Keysight.SA.Data.IDoubleParameter obj,
			out string[] displayTerms, out string[] actualTerms, out string defaultTerm )
		{
			if ( DoSpecialTerminationForDoubleParameter( obj,
				out displayTerms, out actualTerms, out defaultTerm ) )
				return;
			// Fallback when the suffix is not special: a single "Enter" label whose actual term
			// and default are empty strings.
			displayTerms = new string[]{ "Enter" };
			actualTerms = new string[]{ "" };
			defaultTerm = "";
		}

		/// <summary>
		/// Marker Y parameters skip the special-case table, so a marker never gets the
		/// trigger-level terms even if its key matches one.
		/// </summary>
		public override void GetTermination( Keysight.SA.Data.IMarkerYParameter obj,
			out string[] displayTerms, out string[] actualTerms, out string defaultTerm )
		{
			GetYTermination( obj, out displayTerms, out actualTerms, out defaultTerm );
		}

		/// <summary>
		/// Resolves terms in two stages. A set Y-axis unit is tried first, and only Dbm and V have
		/// axis-specific lists, which add cross-unit terms (mV, µV, µA for dBm; dBm for V). Any
		/// other axis unit drops out of the first switch and is looked up in the second with that
		/// same unit, so InternalUnit is used only when there is no axis unit. For example, axis
		/// unit DbmV gives dBmV, -dBmV, mV, µV, µA with default dBmV.
		/// </summary>
		public void GetYTermination( Keysight.SA.Data.IAmplitudeBaseParameter obj,
			out string[] displayTerms, out string[] actualTerms, out string defaultTerm )
		{
			// These assignments only meet the definite-assignment rule for out parameters; every
			// path below returns after overwriting them, so the outputs are never null on exit.
			displayTerms = null;
			actualTerms = null;
			defaultTerm = "";
			AntennaAmplitudeUnit unit;
			if ( m_yAxisUnit != null )
			{
				unit = m_yAxisUnit.Value;
				switch ( unit )
				{
					case AntennaAmplitudeUnit.Dbm:
						displayTerms = new string[]{ "dBm", "-dBm", "mV", "µV", "µA" };
						actualTerms = new string[]{ "dBm", "-dBm", "mV", "µV", "µA" };
						defaultTerm = "dBm";
						return;
					case AntennaAmplitudeUnit.V:
						displayTerms = new string[]{ "V", "mV", "µV", "nV", "dBm" };
						actualTerms = new string[]{ "V", "mV", "µV", "nV", "dBm" };
						defaultTerm = "V";
						return;
				}
			}
			else
			{
				unit = obj.InternalUnit;
			}

			// Every case returns; units not listed here, including enum values without a name,
			// reach the default and get dBm terms.
			switch ( unit )
			{
				case AntennaAmplitudeUnit.Dbm:
					displayTerms = new string[]{ "dBm", "-dBm" };
					actualTerms = new string[]{ "dBm", "-dBm" };
					defaultTerm = "dBm";
					return;
				case AntennaAmplitudeUnit.DbmV:
					displayTerms = new string[]{ "dBmV", "-dBmV", "mV", "µV", "µA" };
					actualTerms = new string[]{ "dBmV", "-dBmV", "mV", "µV", "µA" };
					defaultTerm = "dBmV";
					return;
				case AntennaAmplitudeUnit.DbmVPerMHz:
					displayTerms = new string[]{ "dBmV/MHz", "-dBmV/MHz" };
					actualTerms = new string[]{ "dBmV/MHz", "-dBmV/MHz" };
					defaultTerm = "dBmV/MHz";
					return;
				case AntennaAmplitudeUnit.DbmA:
					displayTerms = new string[]{ "dBmA", "-dBmA", "mA", "µA" };
					actualTerms = new string[]{ "dBmA", "-dBmA", "mA", "µA" };
					defaultTerm = "dBmA";
					return;
				case AntennaAmplitudeUnit.DbmAPerMHz:
					displayTerms = new string[]{ "dBmA/MHz", "-dBmA/MHz" };
					actualTerms = new string[]{ "dBmA/MHz", "-dBmA/MHz" };
					defaultTerm = "dBmA/MHz";
					return;
				case AntennaAmplitudeUnit.DbuV:
					displayTerms = new string[]{ "dBµV", "-dBµV", "mV", "µV", "µA" };
					actualTerms = new string[]{ "dBµV", "-dBµV", "mV", "µV", "µA" };
					defaultTerm = "dBµV";
					return;
				case AntennaAmplitudeUnit.DbuVPerMHz:
					displayTerms = new string[]{ "dBµV/MHz", "-dBµV/MHz" };
					actualTerms = new string[]{ "dBµV/MHz", "-dBµV/MHz" };
					defaultTerm = "dBµV/MHz";
					return;
				// The two Alternate units are spelled with a different mu character from the DbuA
				// strings below, so their terms do not compare equal to those; they also offer
				// only the single unit, with no negative or linear choices.
				case AntennaAmplitudeUnit.DbuAAlternate:
					displayTerms = new string[]{ "dBμA" };
					actualTerms = new string[]{ "dBμA" };
					defaultTerm = "dBμA";
					return;
				case AntennaAmplitudeUnit.DbuAAlternatePerMHz:
					displayTerms = new string[]{ "dBμA/MHz" };
					actualTerms = new string[]{ "dBμA/MHz" };
					defaultTerm = "dBμA/MHz";
					return;
				case AntennaAmplitudeUnit.DbuA:
					displayTerms = new string[]{ "dBµA", "-dBµA", "µA" };
					actualTerms = new string[]{ "dBµA", "-dBµA", "µA" };
					defaultTerm = "dBµA";
					return;
				case AntennaAmplitudeUnit.DbuAPerMHz:
					displayTerms = new string[]{ "dBµA/MHz", "-dBµA/MHz" };
					actualTerms = new string[]{ "dBµA/MHz", "-dBµA/MHz" };
					defaultTerm = "dBµA/MHz";
					return;
				case AntennaAmplitudeUnit.DbpW:
					displayTerms = new string[]{ "dBpW", "-dBpW" };
					actualTerms = new string[]{ "dBpW", "-dBpW" };
					defaultTerm = "dBpW";
					return;
				case AntennaAmplitudeUnit.DbpWPerMHz:
					displayTerms = new string[]{ "dBpW/MHz", "-dBpW/MHz" };
					actualTerms = new string[]{ "dBpW/MHz", "-dBpW/MHz" };
					defaultTerm = "dBpW/MHz";
					return;
				case AntennaAmplitudeUnit.W:
					displayTerms = new string[]{ "W", "mW", "µW", "nW", "dBm" };
					actualTerms = new string[]{ "W", "mW", "µW", "nW", "dBm" };
					defaultTerm = "W";
					return;
				// Unlike the V list chosen from a Y-axis unit, this list offers no dBm term.
				case AntennaAmplitudeUnit.V:
					displayTerms = new string[]{ "V", "mV", "µV", "nV" };
					actualTerms = new string[]{ "V", "mV", "µV", "nV" };
					defaultTerm = "V";
					return;
				case AntennaAmplitudeUnit.A:
					displayTerms = new string[]{ "A", "mA", "µA", "nA", "dBm" };
					actualTerms = new string[]{ "A", "mA", "µA", "nA", "dBm" };
					defaultTerm = "A";
					return;
				case AntennaAmplitudeUnit.DbuVPerMeter:
					displayTerms = new string[]{ "dBµV/m" };
					actualTerms = new string[]{ "dBµV/m" };
					defaultTerm = "dBµV/m";
					return;
				case AntennaAmplitudeUnit.DbuVPerMeterPerMHz:
					displayTerms = new string[]{ "dBµV/m/MHz" };
					actualTerms = new string[]{ "dBµV/m/MHz" };
					defaultTerm = "dBµV/m/MHz";
					return;
				case AntennaAmplitudeUnit.DbuAPerMeter:
					displayTerms = new string[]{ "dBµA/m" };
					actualTerms = new string[]{ "dBµA/m" };
					defaultTerm = "dBµA/m";
					return;
				case AntennaAmplitudeUnit.DbuAPerMeterPerMHz:
					displayTerms = new string[]{ "dBµA/m/MHz" };
					actualTerms = new string[]{ "dBµA/m/MHz" };
					defaultTerm = "dBµA/m/MHz";
					return;
				case AntennaAmplitudeUnit.DbpT:
					displayTerms = new string[]{ "dBpT" };
					actualTerms = new string[]{ "dBpT" };
					defaultTerm = "dBpT";
					return;
				case AntennaAmplitudeUnit.DbpTPerMHz:
					displayTerms = new string[]{ "dBpT/MHz" };
					actualTerms = new string[]{ "dBpT/MHz" };
					defaultTerm = "dBpT/MHz";
					return;
				case AntennaAmplitudeUnit.DbG:
					displayTerms = new string[]{ "dBG" };
					actualTerms = new string[]{ "dBG" };
					defaultTerm = "dBG";
					return;
				case AntennaAmplitudeUnit.DbGPerMHz:
					displayTerms = new string[]{ "dBG/MHz" };
					actualTerms = new string[]{ "dBG/MHz" };
					defaultTerm = "dBG/MHz";
					return;
				default:
					displayTerms = new string[]{ "dBm", "-dBm" };
					actualTerms = new string[]{ "dBm", "-dBm" };
					defaultTerm = "dBm";
					return;
			}
		}

		
		/// <summary>
		/// Static sets shared by all instances and stored by reference in the tables; each keeps
		/// its display and actual arrays the same length. Reassigning one of these fields later
		/// does not change tables already built by InitSpecials.
		/// </summary>
		public static TerminationSet TermVoltsOnly = new TerminationSet(
			new string[]{ "V", "mV","µV","nV" },
			new string[]{ "V", "mV","µV","nV" },
			"V");
		public static TerminationSet TermDecibelMilliwatt = new TerminationSet(
			new string[]{ "dBm", "-dBm", "mV" },
			new string[]{ "dBm", "-dBm", "mV" },
			"dBm");
		public static TerminationSet TermDbmPerHelts = new TerminationSet(
			new string[]{ "dBm/Hz", "-dBm/Hz" },
			new string[]{ "dBm", "-dBm" },
			"dBm");
		public static TerminationSet TermPosDbOnly = new TerminationSet(
			new string[]{ "dB" },
			new string[]{ "dB" },
			"dB");
		/// <summary>
		/// From here on the suffix sets show one label but give an empty actual term and an empty
		/// default.
		/// </summary>
		public static TerminationSet TermDbcPerHelts = new TerminationSet(
			new string[]{ "dBc/Hz" },
			new string[]{ "" },
			"");
		public static TerminationSet TermDegrees = new TerminationSet(
			new string[]{ "deg (°)" },
			new string[]{ "" },
			"");
		public static TerminationSet TermChips = new TerminationSet(
			new string[]{ "chips" },
			new string[]{ "" },
			"");
		public static TerminationSet TermPercent = new TerminationSet(
			new string[]{ "pct (%)" },
			new string[]{ "" },
			"");
		public static TerminationSet TermBits = new TerminationSet(
			new string[]{ "bits" },
			new string[]{ "" },
			"");
		public static TerminationSet TermSymbols = new TerminationSet(
			new string[]{ "symbols" },
			new string[]{ "" },
			"");
		public static TerminationSet TermSps = new TerminationSet(
			new string[]{ "sps" },
			new string[]{ "" },
			"");
		public static TerminationSet TermPpm = new TerminationSet(
			new string[]{ "ppm" },
			new string[]{ "" },
			"");
		public static TerminationSet TermSlots = new TerminationSet(
			new string[]{ "slots" },
			new string[]{ "" },
			"");
		public static TerminationSet TermRad = new TerminationSet(
			new string[]{ "rad" },
			new string[]{ "" },
			"");
		public static TerminationSet TermMa = new TerminationSet(
			new string[]{ "mA" },
			new string[]{ "" },
			"");

		/// <summary>
		/// Plain holder for one termination choice; the parameterless constructor leaves all three
		/// fields null, and nothing checks that the two arrays match in length.
		/// </summary>
		public class TerminationSet
		{
			public string[] displayTerms;
			public string[] actualTerms;
			public string defaultTerm;
			public TerminationSet(){}
			public TerminationSet( string[] disp, string[] act, string def )
			{
				displayTerms = disp;
				actualTerms = act;
				defaultTerm = def;
			}
		}
		/// <summary>
		/// Stays null when no dictionary is given; InitSpecials and GetYTermination both branch on
		/// whether it is null.
		/// </summary>
		protected IAmplitudeUnitParameter m_yAxisUnit;
		private System.Collections.Hashtable m_specialCases;
		private System.Collections.Hashtable m_specialRelativeAmplitudeCases;
		private System.Collections.Hashtable m_specialDoubleCases;
	}
}
