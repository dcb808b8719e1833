/*
 * Supplies the termination terms offered when a parameter's value is entered, chosen by the
 * parameter's formatted value suffix. An integer parameter whose suffix is "PCG" or "x 64 chips"
 * gets a single term of that name, and any other integer gets one "Enter" term. A double parameter
 * with a "dB", "dBm" or "symb" suffix gets its own set, and every other double falls back to the
 * base provider.
 */
using System;
using System.Collections;


using Keysight.SA.Data;

using BriroDor.InstInterfaces;


namespace BriroDor.Measurements
{
    public class Cdma2kTerminationProvider : SOAppsTerminationProvider
    {
        /// <summary>
        /// Each set holds display terms, matching actual terms and a default term; here each has
        /// one display term whose actual text and default are empty. The sets are static, so all
        /// instances share them.
        /// </summary>
        public static TerminationSet TermPCG = new TerminationSet(new String[] { "PCG" }, new String[] { "" }, "");
        public static TerminationSet TermPNOffset = new TerminationSet(new String[] { "x 64 chips" }, new String[] { "" }, "");
        public static TerminationSet TermDbmOnly  = new TerminationSet(new String[] { "dBm" }, new String[] { "" }, "");
        public static TerminationSet TermDbOnly  = new TerminationSet(new String[] { "dB" }, new String[] { "" }, "");

        /// <summary>
        /// Suffix-to-set tables, one for integer parameters and one for double parameters; a suffix
        /// missing from a table makes the Hashtable indexer return null.
        /// </summary>
        private Hashtable m_specialIntCases;
        private Hashtable m_normalizeCases;

        public Cdma2kTerminationProvider(IDataDictionary data) : base(data) 
        {
            m_specialIntCases = new Hashtable();



            m_specialIntCases["PCG"]        = TermPCG;
            m_specialIntCases["x 64 chips"] = TermPNOffset;


            m_normalizeCases = new Hashtable();

            m_normalizeCases["dB"]   = TermDbOnly;
            m_normalizeCases["dBm"]  = TermDbmOnly;
            m_normalizeCases["symb"] = TermSymbols;

        }



        private bool DoSpecialTerminationForIntParameter(IIntParameter obj,
                                                         out string[] displayTerms, out string[] actualTerms,
                                                         out string defaultTerm)
        {
            // A null suffix makes the Hashtable lookup throw ArgumentNullException, and a value
            // that is not a TerminationSet counts as no match.
            Object foo = m_specialIntCases[obj.FormattedValueSuffix];
            TerminationSet ts = null;
            if (null != foo)
                ts = foo as TerminationSet;

            if (null == ts)
            {
                // Out parameters must be set on every path, so the no-match path nulls them before
                // returning false.
                displayTerms = null;
                actualTerms = null;
                defaultTerm = null;
                return false;
            }

            // Callers get the static set's own arrays, not copies.
            displayTerms = ts.displayTerms;
            actualTerms = ts.actualTerms;
            defaultTerm = ts.defaultTerm;
            return true;

        }
        public override void GetTermination(IIntParameter obj,
                                            out String[] displayTerms, out String[] actualTerms,
                                            out String defaultTerm)
        {
            Boolean done = DoSpecialTerminationForIntParameter(obj,
                                                               out displayTerms, out actualTerms,
                                                               out defaultTerm);
            if (done)
                return;


            // Example: an integer with suffix "dB" is not in the integer table, so it gets display
            // ["Enter"], actual [""] and default "".
            displayTerms = new String[] { "Enter" };
            actualTerms = new String[] { "" };
            defaultTerm = "";
        }


        private bool DoSpecialTerminationForDoubleParameter(IDoubleParameter obj,
                                                         out string[] displayTerms, out string[] actualTerms,
                                                         out string defaultTerm)
        {
            Object foo = m_normalizeCases[obj.FormattedValueSuffix];
            TerminationSet ts = null;
            if (null != foo)
                ts = foo as TerminationSet;

            if (null == ts)
            {
                displayTerms = null;
                actualTerms = null;
                defaultTerm = null;
                return false;
            }

            displayTerms = ts.displayTerms;
            actualTerms = ts.actualTerms;
            defaultTerm = ts.defaultTerm;
            return true;
        }

        public override void GetTermination(IDoubleParameter obj,
                                            out String[] displayTerms, out String[] actualTerms,
                                            out String defaultTerm)
        {

            Boolean done = DoSpecialTerminationForDoubleParameter(obj,
                                                               out displayTerms, out actualTerms,
                                                               out defaultTerm);
            if (done)
                return;

            // Example: a double with suffix "Hz" matches no entry and goes to the base provider.
            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);

        }

    }
}
