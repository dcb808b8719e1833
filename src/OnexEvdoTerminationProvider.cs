/*
 * Chooses the unit terminations offered when int and double parameters are entered. Int parameters
 * are matched by their formatted value suffix (chips, symbols, slots). Double parameters
 * registered through AddToNormalizeCases get a set chosen from the current MeasType, with
 * overrides based on the key. Anything unmatched falls back to an Enter-only set for ints, or to
 * the base provider for doubles.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class OnexEvdoTerminationProvider : SOAppsTerminationProvider
    {
        /// <summary>
        /// Maps a formatted value suffix to the TerminationSet used for int parameters.
        /// </summary>
        private Hashtable m_specialIntCases;
        /// <summary>
        /// Holds the keys of double parameters whose terminations follow MeasType; the stored value
        /// only marks that a key is present.
        /// </summary>
        private Hashtable m_normalizeCases;
        /// <summary>
        /// Read at lookup time, so the choice follows the measurement type currently set; the
        /// constructor requires "MeasType" in the data.
        /// </summary>
        private IEnumParameter m_MeasType;

        public OnexEvdoTerminationProvider(IDataDictionary data)
            : base(data)
        {
            //init m_MeasType
            m_MeasType = data.SafeGet<IEnumParameter>("MeasType");

            //init m_specialIntCases
            m_specialIntCases = new Hashtable();
            m_specialIntCases["chips"] = TermChips;
            m_specialIntCases["symbols"] = TermSymbols;
            m_specialIntCases["slots"] = TermSlots;

            //init m_specialDoubleCases
            this.SpecialDoubleCases["dBm"] = TermDbm;

            //init m_normalizeCases
            m_normalizeCases = new Hashtable();
        }

        private bool DoSpecialTerminationForIntParameter(IIntParameter obj, out String[] displayTerms, out String[] actualTerms, out String defaultTerm)
        {
            // A suffix with no entry, or an entry that is not a TerminationSet, yields null
            // outputs and false.
            object o = m_specialIntCases[obj.FormattedValueSuffix];
            TerminationSet ts = null;
            if (o != null)
            {
                ts = o as TerminationSet;
            }
            if (ts == null)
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

        public override void GetTermination(IIntParameter obj, out String[] displayTerms, out String[] actualTerms, out String defaultTerm)
        {
            bool bSpecial = DoSpecialTerminationForIntParameter(obj, out displayTerms, out actualTerms, out defaultTerm);
            if (bSpecial) return;
            // The default offers a single "Enter" key whose actual term is empty.
            displayTerms = new string[1] { "Enter"};
            actualTerms = new string[1] { ""};
            defaultTerm = "";
        }

        /// <summary>
        /// Special cases for double
        /// return true if handled the obj, false if not.
        /// </summary>
        private bool DoSpecialTerminationForDoubleParameter(IDoubleParameter obj, out String[] displayTerms, out String[] actualTerms, out String defaultTerm)
        {
            // Only registered keys are considered; every other double parameter goes straight to
            // the base provider.
            object o = m_normalizeCases[obj.Key];
            TerminationSet ts = null;
            
            if (o != null)
            {
                // MeasType picks the base set. For example, under AbsoluteLog a key containing
                // "CdpYScaleDiv" gets dB instead of dBm. A MeasType value with no case leaves the
                // set empty unless a key override below applies.
                switch ((MeasType)m_MeasType.Value)
                {
                    case MeasType.RelativeLog:
                        ts = TermDb;
                        break;
                    case MeasType.AbsoluteLog:
                        if (obj.Key.Contains("CdpYScaleDiv"))
                        {
                            ts = TermDb;
                        }
                        else
                        {
                            ts = TermDbm;
                        }
                        break;
                    case MeasType.AbsoluteLinear:
                        ts = TermmW;
                        break;
                    case MeasType.RelativeLinear:
                        ts = TermEnter;
                        break;
                }

                // Key overrides run after the MeasType choice and in order, so the last match
                // wins: slots, then chips, then dB for the active-set threshold.
                if (obj.Key.Contains("SlotPower1") || obj.Key.Contains("SlotPower2"))
                {
                    ts = TermSlots;
                }

                if (obj.Key.Contains("CdpXScaleDivChipPower") || obj.Key.Contains("CdpXScaleRefChipPower"))
                {
                    ts = TermChips;
                }
                if (obj.Key.Contains("ActiveSetThreshold")  || obj.Key.Contains ("ActiveSetThreshold" ))
                {
                    ts = TermDb;
                }
            }

            if (ts == null)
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
        public override void GetTermination(IDoubleParameter obj, out String[] displayTerms, out String[] actualTerms, out String defaultTerm)
        {
            bool bSpecial = DoSpecialTerminationForDoubleParameter(obj, out displayTerms, out actualTerms, out defaultTerm);
            if (bSpecial)
            {
                return;
            }

            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        public void AddToNormalizeCases(string key)
        {
            // Registering the same key again only overwrites the entry, so repeated calls have no
            // further effect.
            m_normalizeCases[key] = TermNull;
        }

        #region term sets
        /// <summary>
        /// Display terms pair with actual terms by position; for example, "-dBm" pairs with "-".
        /// These are static fields shared by every provider instance.
        /// </summary>
        public static TerminationSet TermDbm = new TerminationSet(new string[] { "dBm", "-dBm" }, new string[] { "", "-" }, "");
        public static TerminationSet TermDb = new TerminationSet(new string[] { "dB", "-dB" }, new string[] { "", "-" }, "");
        public static TerminationSet TermNull = new TerminationSet(new string[] { "" }, new string[] { "" }, "");
        public static TerminationSet TermmW = new TerminationSet(new string[] { "mW" }, new string[] { "" }, "");
        public static TerminationSet TermEnter = new TerminationSet(new string[] { "Enter" }, new string[] { "" }, "");
        #endregion
    }
}
