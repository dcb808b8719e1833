/*
 * Extends the base termination provider with three additions. Integer parameters get terms keyed
 * by their value suffix. A "dBm" suffix entry is added to the base double table. A set of double
 * parameter keys gets terms that follow a Normalize flag. Double lookups try the normalize keys
 * first, then the base suffix table, then the base "Enter" fallback.
 */
using System.Collections;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaTerminationProvider : SOAppsTerminationProvider
    {
        /// <summary>
        /// The base constructor runs first, so the base tables already exist when "dBm" is added to
        /// the double table through SpecialDoubleCases.
        /// </summary>
        public TdscdmaTerminationProvider(IDataDictionary data)
            : base(data)
        {

            m_Normalize = data.SafeGet<IBooleanParameter>("Normalize");

            m_specialIntCases = new System.Collections.Hashtable();
            m_specialIntCases["subframes"] = TermSubframes;
            m_specialIntCases["chips"] = TermChips;
            m_specialIntCases["symbols"] = TermSymbols;

            // Changes the base instance's own table, so the base double lookup now also matches a
            // "dBm" suffix, returning actual terms "" and "-".
            this.SpecialDoubleCases["dBm"] = TermDbm;

            // Starts empty; keys are added only through AddToNormalizeCases.
            m_normalizeCases = new System.Collections.Hashtable();

        }


        /// <summary>
        /// Same lookup pattern as the base helpers, keyed by the integer value's formatted suffix;
        /// for example suffix "subframes" yields the single label "subframes" with an empty actual
        /// term.
        /// </summary>
        private bool DoSpecialTerminationForIntParameter(IIntParameter obj,
            out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            object term = m_specialIntCases[obj.FormattedValueSuffix];
            TerminationSet termSet = null;
            if (null != term)
                termSet = term as TerminationSet;
            if (null == termSet)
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


        public override void GetTermination(IIntParameter obj,
            out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            if (DoSpecialTerminationForIntParameter(obj,
                out displayTerms, out actualTerms, out defaultTerm))
                return;
            //default
            displayTerms = new string[] { "Enter" };
            actualTerms = new string[] { "" };
            defaultTerm = "";
        }



        /// <summary>
        /// Private, so it does not override the base helper of the same name; GetTermination below
        /// calls this one and then the base. Only the key's presence matters: the stored TermNull
        /// is ignored, and Normalize is read on every call, giving dB terms when true and dBm terms
        /// when false.
        /// </summary>
        private bool DoSpecialTerminationForDoubleParameter(Keysight.SA.Data.IDoubleParameter obj,
            out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            object term = m_normalizeCases[obj.Key];
            TerminationSet termSet = null;
            if (null != term)
            {
                if (m_Normalize.Value)
                {
                    termSet = TermDb;
                }
                else
                {
                    termSet = TermDbm;
                }
            }
            if (null == termSet)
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




        public override void GetTermination(Keysight.SA.Data.IDoubleParameter obj,
            out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            if (DoSpecialTerminationForDoubleParameter(obj,
                out displayTerms, out actualTerms, out defaultTerm))
                return;

            // A miss falls through to the base, which tries its suffix table and then the "Enter"
            // default.
            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        /// <summary>
        /// Registers a parameter key for Normalize-dependent terms; adding the same key again only
        /// replaces the entry.
        /// </summary>
        public void AddToNormalizeCases(string key)
        {
            m_normalizeCases[key] = TermNull;
        }

        
        public static TerminationSet TermSubframes = new TerminationSet(
            new string[] { "subframes" },
            new string[] { "" },
            "");



        /// <summary>
        /// The actual terms are "" and "-", so the negative choice yields just a minus sign,
        /// whereas the base dB sets use full unit strings.
        /// </summary>
        public static TerminationSet TermDbm = new TerminationSet(
            new string[] { "dBm", "-dBm" },
            new string[] { "", "-" },
            "");

        public static TerminationSet TermDb = new TerminationSet(
            new string[] { "dB", "-dB" },
            new string[] { "", "-" },
            "");

        public static TerminationSet TermNull = new TerminationSet(
            new string[] { "" },
            new string[] { "" },
            "");

        private System.Collections.Hashtable m_specialIntCases;
        private System.Collections.Hashtable m_normalizeCases;
        IBooleanParameter m_Normalize;
    }
}
