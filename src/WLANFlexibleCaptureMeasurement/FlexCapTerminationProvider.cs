/*
 * Supplies unit terminations for measurement settings: the constructor fills a key-indexed table,
 * and each lookup copies a TerminationSet's display terms, actual terms and default term into out
 * parameters.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data; 
using BriroDor.Vsa;



namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    public class FlexCapTerminationProvider : SOAppsTerminationProvider
    {
        private Dictionary<string,TerminationSet> m_specialCases;

        public FlexCapTerminationProvider(IDataDictionary data) : base(data)
        {
            InitSpecials();
        }

        private void InitSpecials()
        {
            m_specialCases = new Dictionary<string,TerminationSet>();
            // Static initializers run before this constructor, so TermDbm is already set.
            m_specialCases["dBm"] = TermDbm;
        }

        private bool DoSpecialTermination(IDataObject obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            TerminationSet t;
            // obj must implement ISetting or the cast throws; a missing key or null entry returns
            // false with all outputs null.
            if (!m_specialCases.TryGetValue(((ISetting)obj).Key, out t) || t == null)
            {
            	defaultTerm = null;
                displayTerms = actualTerms = null;
                return false;
            }
            displayTerms = t.displayTerms;
            actualTerms = t.actualTerms;
            defaultTerm = t.defaultTerm;
            return true;
        }

        private bool DoSpecialTerminationForDoubleParameter(IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) 
        {
            TerminationSet t = null;
            
            // obj is never consulted, so every double parameter gets the dBm set.
            t = TermDbm;
                        
            displayTerms = t.displayTerms;
            actualTerms = t.actualTerms;
            defaultTerm = t.defaultTerm;
            return true;
        }
        
        /// <summary>
        /// Arrays pair by index: "-dBm" maps to "-".
        /// </summary>
        public static TerminationSet TermDbm = new TerminationSet(
            new string[] { "dBm", "-dBm" },
            new string[] { "", "-" },
            "");
    }
}
