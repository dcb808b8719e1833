/*
 * Supplies terminations (display terms, actual terms and a default term) for integer and double
 * parameters. The constructor fills tables keyed by suffix strings: two inherited tables and a
 * private one for integers. An integer parameter's formatted suffix is looked up in the private
 * table. A hit returns that set's three values, and a miss falls back to a single "Enter" choice
 * with no unit. Double parameters always get the base class's handling.
 */
using Agilent.Physics;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
	/// <summary>
	/// Class for Custom Termination in DVB
	/// </summary>
	public class DVBTerminationProvider : SOAppsTerminationProvider
	{
		//****************************Constructor************************
		public DVBTerminationProvider(IDataDictionary data) : base(data)
		{
			// Current Scale plus special terminations
			SpecialCases["CHMeanPowerForDVBTH"] = TermWdBm;

			// Created here, after the base constructor has run, so the integer lookup finds only
			// the sets registered in this constructor.
			m_specialIntCases = new System.Collections.Hashtable();
			SpecialDoubleCases["subcarr"] = TermSubCarr;
			m_specialIntCases["slots"] = TermSlotsInt;
			SpecialDoubleCases["us"] = TermUs;
			SpecialDoubleCases["ns"] = Termns;
			// The key "min" yields the term "minute", so the key has to match the parameter's
			// suffix, not the term that is shown.
			m_specialIntCases["min"] = TermMin;
			SpecialDoubleCases["hour"] = TermHour;
			SpecialDoubleCases["MHz"] = TermMHz;
			SpecialDoubleCases["dB"] = TermdB;
			// These entries are keyed by the plain unit but offer a whole family of terms: a
			// suffix of "s" yields ks, s, ms, us and ns.
			SpecialDoubleCases["s"] = TermSecondAll;
		    SpecialDoubleCases["Hz"] = TermHzAll;
		    SpecialDoubleCases["bits"] = TermBitsAll;
        }      

		#region user defined terminations

		public static SOAppsTerminationProvider.TerminationSet TermSubCarr =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] {"subcarr"},
			new string[1] {""},
			"");

		public static SOAppsTerminationProvider.TerminationSet TermSlotsInt =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] {"slots"},
			new string[1] {""},
			"");

		public static SOAppsTerminationProvider.TerminationSet TermUs =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] {"us"},
			new string[1] {""},
			"");

		public static SOAppsTerminationProvider.TerminationSet Termns =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] {"ns"},
			new string[1] {""},
			"");

		public static SOAppsTerminationProvider.TerminationSet TermMin =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] { "minute" },
			new string[1] { "" },
			"");

		public static SOAppsTerminationProvider.TerminationSet TermHour =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] {"hour"},
			new string[1] {""},
			"");

		public static SOAppsTerminationProvider.TerminationSet TermMHz =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] {"MHz"},
			new string[1] {""},
			"");

		public static SOAppsTerminationProvider.TerminationSet TermdB =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] {"dB"},
			new string[1] {""},
			"");
		/// <summary>
		/// The display and actual arrays pair by index, and each term here is its own actual term,
		/// so choosing "W" passes "W". The default is dBm.
		/// </summary>
		public static SOAppsTerminationProvider.TerminationSet TermWdBm =
			new SOAppsTerminationProvider.TerminationSet(
			new string[2] { "W", "dBm" },
			new string[2] { "W", "dBm" },
			"dBm");
		/// <summary>
		/// Choosing "s" passes an empty actual term while "ms" passes "ms", so plain seconds carry
		/// no unit string. The Hz and Bits sets below follow the same rule.
		/// </summary>
		public static SOAppsTerminationProvider.TerminationSet TermSecondAll =
			new SOAppsTerminationProvider.TerminationSet(
			new string[5] { "ks", "s", "ms", "us", "ns" },
			new string[5] { "ks", "", "ms", "us", "ns" },
			"");
		public static SOAppsTerminationProvider.TerminationSet TermHzAll =
			new SOAppsTerminationProvider.TerminationSet(
			new string[4] { "GHz", "MHz", "kHz", "Hz" },
			new string[4] { "GHz", "MHz", "kHz", "" },
			"");
        public static SOAppsTerminationProvider.TerminationSet TermBitsAll =
			new SOAppsTerminationProvider.TerminationSet(
			new string[4] { "GBits", "MBits", "kBits", "Bits" },
			new string[4] { "GBits", "MBits", "kBits", "" },
			"");
        public static SOAppsTerminationProvider.TerminationSet TermNull =
			new SOAppsTerminationProvider.TerminationSet(
			new string[1] { "" },
			new string[1] { "" },
			"");
		#endregion

		System.Collections.Hashtable m_specialIntCases;

        /// <summary>
		/// Does a custom Int termination. Returns whether there was a custom case for this object or not.
		/// </summary>
		private bool DoSpecialTerminationForIntParameter(
			IIntParameter obj,
			out string[] displayTerms,
			out string[] actualTerms,
			out string defaultTerm)
		{
			bool retVal = false;
			displayTerms = null;
			actualTerms = null;
			defaultTerm = null;

			SOAppsTerminationProvider.TerminationSet ts = null;

			// The Hashtable returns null for an unknown suffix and throws ArgumentNullException if
			// the suffix itself is null.
			object entry = m_specialIntCases[obj.FormattedValueSuffix];
			if (entry != null)
				ts = entry as SOAppsTerminationProvider.TerminationSet;

			// The as cast also gives null when the stored entry isn't a TerminationSet, so such an
			// entry counts as no match.
			if (ts == null)
				return retVal;

			// The set's arrays are handed out by reference, so a caller that edits them changes
			// the shared static set.
			displayTerms = ts.displayTerms;
			actualTerms = ts.actualTerms;
			defaultTerm = ts.defaultTerm;

			retVal = true;
			return retVal;
		}

		public override void GetTermination(
			IIntParameter obj,
			out string[] displayTerms,
			out string[] actualTerms,
			out string defaultTerm)
		{
			bool handled = DoSpecialTerminationForIntParameter(obj, out displayTerms, out actualTerms, out defaultTerm);
			if (handled)
			{
				return;
			}
			// Fallback for any suffix with no registered set: one "Enter" choice that adds no
			// unit, with an empty default.
			displayTerms = new string[1] { "Enter" };
			actualTerms = new string[1] { "" };
			defaultTerm = "";
		}


		private bool DoSpecialTerminationForDoubleParameter(
			IDoubleParameter obj,
			out string[] displayTerms,
			out string[] actualTerms,
			out string defaultTerm)
		{
			// Always reports no match, so every double parameter goes on to the base class's
			// GetTermination.
			displayTerms = null;
			actualTerms = null;
			defaultTerm = null;
			return false;
		}

		public override void GetTermination(
			IDoubleParameter obj,
			out string[] displayTerms,
			out string[] actualTerms,
			out string defaultTerm)
		{
			bool handled = DoSpecialTerminationForDoubleParameter(obj, out displayTerms, out actualTerms, out defaultTerm);
			if (handled)
			{
				return;
			}
			base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
		}
	}
}
