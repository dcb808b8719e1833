/*
 * Supplies the termination choices (the unit labels shown to the user and the suffix each one
 * sends) for integer and double parameter entry, on top of SOAppsTerminationProvider. Integer
 * parameters are looked up by their formatted value suffix in a private table; a miss gives a
 * single "Enter" choice. Double parameters always go to the base class, which reads the
 * SpecialDoubleCases entries the constructor registers for seconds, hertz and blocks.
 */
using System.Collections;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    // This class patches the regular stuff that the SO Apps are needing, moving this into this MA class because
    // we're doing a quick fix.  Help with generalization for other measurements would be appreciated.
    public class BtTerminationProvider : SOAppsTerminationProvider
    {
        /// <summary>
        /// Maps a formatted value suffix to the TerminationSet for integer parameters; a value
        /// stored here that is not a TerminationSet counts as no match.
        /// </summary>
        private Hashtable m_specialIntCases;

        public BtTerminationProvider(IDataDictionary data)
            : base(data)
        {
            m_specialIntCases = new Hashtable();

            // Static field initializers run before any instance constructor, so these sets are
            // already built when they are stored here.
            SpecialDoubleCases["s"] = TermSecondAll;
            SpecialDoubleCases["Hz"] = TermHzAll;
            SpecialDoubleCases["Blocks"] = TermBlocks;
        }

        bool DoSpecialTerminationForIntParameter(IIntParameter obj, out string[] displayTerms,
            out string[] actualTerms, out string defaultTerm)
        {
            // The Hashtable indexer returns null for a missing key rather than throwing, which
            // leads to the no-match branch below.
            object intCase = m_specialIntCases[obj.FormattedValueSuffix];
            TerminationSet tSet = null;
            if(intCase != null)
            {
                tSet = intCase as TerminationSet;
            }

            if (tSet == null)
            {
                displayTerms = null;
                actualTerms = null;
                defaultTerm = null;
                return false;
            }

            displayTerms = tSet.displayTerms;
            actualTerms = tSet.actualTerms;
            defaultTerm = tSet.defaultTerm;

            return true;
        }

        public override void GetTermination(IIntParameter obj, 
            out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            bool doSpecial = DoSpecialTerminationForIntParameter(obj, out displayTerms, out actualTerms, out defaultTerm);

            if (doSpecial) return;

            // Fallback for integers: a single "Enter" key whose actual suffix is empty, so the
            // typed number is used unchanged.
            displayTerms = new string[] { "Enter" };
            actualTerms = new string[] { "" };
            defaultTerm = "";
        }

        /// <summary>
        /// Always reports no match, so every double parameter falls through to the base termination
        /// logic.
        /// </summary>
        bool DoSpecialTerminationForDoubleParameter(IDoubleParameter obj, out string[] displayTerms,
            out string[] actualTerms, out string defaultTerm)
        {
            displayTerms = null;
            actualTerms = null;
            defaultTerm = null;

            return false;
        }

        public override void GetTermination(IDoubleParameter obj,
            out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            bool doSpecial = DoSpecialTerminationForDoubleParameter(obj, out displayTerms, out actualTerms, out defaultTerm);

            if (doSpecial) return;

            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        /// <summary>
        /// The display and actual arrays are parallel by position: "ms" sends "ms", while the base
        /// unit "s" sends an empty suffix.
        /// </summary>
        public static TerminationSet TermSecondAll = new TerminationSet(
            new string[] { "ks", "s", "ms", "us", "ns" },
            new string[] { "ks", "", "ms", "us", "ns" },
            "");

        public static TerminationSet TermHzAll = new TerminationSet(
            new string[] { "GHz", "MHz", "kHz", "Hz" },
            new string[] { "GHz", "MHz", "kHz", "" },
            "");

        public static TerminationSet TermBlocks = new TerminationSet(
            new string[] { "Blocks" },
            new string[] { "" },
            "");

        /// <summary>
        /// Both arrays hold one empty term, giving a termination set with no visible unit.
        /// </summary>
        public static TerminationSet TermNull = new TerminationSet(
            new string[] { "" },
            new string[] { "" },
            "");

    }

}
