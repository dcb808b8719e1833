/*
 * Maps a parameter's formatted value suffix to a TerminationSet and hands its terms back through
 * three out parameters. The constructor fills two suffix-keyed tables: m_specialIntCases and the
 * inherited SpecialDoubleCases. Each GetTermination overload first tries its private helper, which
 * looks the suffix up in m_specialIntCases and copies the set's three fields out on a hit. On a
 * miss, the int overload returns a single "Enter" term, and the double overload defers to the base
 * provider.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    public class WLANTerminationProvider : SOAppsTerminationProvider
    {
        /// <summary>
        /// Single-unit sets: one entry in the first array, paired by index with an empty string in
        /// the second array, and an empty third argument.
        /// </summary>
        public static TerminationSet TermSubCarr = new TerminationSet(new string[] { "subcarr" }, new string[] { "" }, "");
        public static TerminationSet TermSymbol = new TerminationSet(new string[] { "symbol" }, new string[] { "" }, "");
        public static TerminationSet TermUs = new TerminationSet(new string[] { "us" }, new string[] { "" }, "");
        public static TerminationSet TermNs = new TerminationSet(new string[] { "ns" }, new string[] { "" }, "");
        public static TerminationSet TermMHz = new TerminationSet(new string[] { "MHz" }, new string[] { "" }, "");
        public static TerminationSet TermdB = new TerminationSet(new string[] { "dB" }, new string[] { "" }, "");
        /// <summary>
        /// Pairs by index "W" with "W" and "dBm" with "dBm", and unlike the other sets, its third
        /// argument is "dBm" rather than empty.
        /// </summary>
        public static TerminationSet TermWdBm = new TerminationSet(new string[] { "W", "dBm" }, new string[] { "W", "dBm" }, "dBm");
        /// <summary>
        /// Multi-unit sets pair by index, so the base unit maps to an empty string: "s" pairs with
        /// "" here, and "Hz" pairs with "" in TermHzAll.
        /// </summary>
        public static TerminationSet TermSecondAll = new TerminationSet(new string[] { "ks", "s", "ms", "us", "ns" }, new string[] { "ks", "", "ms", "us", "ns" }, "");
        public static TerminationSet TermHzAll = new TerminationSet(new string[] { "GHz", "MHz", "kHz", "Hz" }, new string[] { "GHz", "MHz", "kHz", "" }, "");
        public static TerminationSet TermNull = new TerminationSet(new string[] { "" }, new string[] { "" }, "");
        /// <summary>
        /// Suffix-to-TerminationSet table read by both private lookup helpers; the constructor
        /// stores only the "symbol" key in it.
        /// </summary>
        private Hashtable m_specialIntCases;

        public WLANTerminationProvider(IDataDictionary data)
            : base(data)
        {
            m_specialIntCases = new Hashtable();

            // Keys are FormattedValueSuffix texts; "s" and "Hz" map to the multi-unit sets, while
            // "symbol" goes into m_specialIntCases instead of SpecialDoubleCases.
            SpecialDoubleCases["subcarr"] = TermSubCarr;
            m_specialIntCases["symbol"] = TermSymbol;
            SpecialDoubleCases["us"] = TermUs;
            SpecialDoubleCases["ns"] = TermNs;
            SpecialDoubleCases["MHz"] = TermMHz;
            SpecialDoubleCases["dB"] = TermdB;
            SpecialDoubleCases["s"] = TermSecondAll;
            SpecialDoubleCases["Hz"] = TermHzAll;
        }

        //For int parameter.
        private bool DoSpecialTerminationForIntParameter(Keysight.SA.Data.IIntParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // Hashtable returns null for a missing key, and the as cast yields null for a value
            // that is not a TerminationSet, so both reach the not-found branch; a null suffix
            // makes the indexer throw ArgumentNullException.
            TerminationSet t = m_specialIntCases[obj.FormattedValueSuffix] as TerminationSet;
            // Return if not found.
            if (t == null)
            {
                displayTerms = null;
                actualTerms = null;
                defaultTerm = null;
                return false;
            }
            displayTerms = t.displayTerms;
            actualTerms = t.actualTerms;
            defaultTerm = t.defaultTerm;
            return true;
        }
        public override void GetTermination(Keysight.SA.Data.IIntParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // Example: a suffix of "symbol" returns TermSymbol's arrays, and any other suffix
            // falls through to the fallback below.
            bool ret = DoSpecialTerminationForIntParameter(obj, out displayTerms, out actualTerms, out defaultTerm);
            // Return if find the case.
            if (ret)
            {
                return;
            }

            // The fallback gives one "Enter" term paired with an empty string, plus TermNull's
            // default term.
            displayTerms = new String[] { "Enter" };
            actualTerms = new String[] { "" };
            defaultTerm = TermNull.defaultTerm;
            return;
        }

        //For double parameter
        private bool DoSpecialTerminationForDoubleParameter(Keysight.SA.Data.IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // Same lookup and not-found handling as the int helper, keyed by the double
            // parameter's suffix.
            TerminationSet t = m_specialIntCases[obj.FormattedValueSuffix] as TerminationSet;
            // Return if not found.
            if (t == null)
            {
                displayTerms = null;
                actualTerms = null;
                defaultTerm = null;
                return false;
            }
            displayTerms = t.displayTerms;
            actualTerms = t.actualTerms;
            defaultTerm = t.defaultTerm;
            return true;
        }
        public override void GetTermination(Keysight.SA.Data.IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // A miss passes all three out values to the base overload, which must assign them
            // again and so replaces the nulls the helper set.
            bool ret = DoSpecialTerminationForDoubleParameter(obj, out displayTerms, out actualTerms, out defaultTerm);
            // Return if find the case.
            if (ret)
            {
                return;
            }
            // Otherwise, it should be handled by the parent termination provider.
            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }
    }
}
