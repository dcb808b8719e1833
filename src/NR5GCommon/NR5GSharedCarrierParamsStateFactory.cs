/*
 * Builds and configures the shared CarrierRefFreq parameter for NR5G measurements. The constructor
 * stores the dictionary and platform database, then calls CreateDataObjects. That method reuses a
 * CarrierRefFreq found in the dictionary, or creates one: an input frequency set when baseband IQ
 * or external mixing is supported, otherwise a plain frequency parameter. Either kind then gets
 * its key, display text, step providers, SCPI command and query, platform-based limits and a
 * snapped default. After that, an input set gets per-input defaults, while a plain parameter gets
 * fixed platform bounds and a 1e9 default.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.NR5GCommon
{
    [DesignerCategory("")]
    public class NR5GSharedCarrierParamsStateFactory : BriroDor.Application.StateFactoryBase
    {
        public const string RefCarrierScpiString = "[:SENSe]:CCARrier<>:REFerence";
        public const string RFBWCenterFreqScpiString = "[:SENSe]:CCARrier<>:RFBWidth:CENTer";
        public const double CarrierRefFreqDefVal = 1e9;
        protected bool m_supportBBIQ;
        protected bool m_supportExtMixing;
        private IFrequencyParameter _refCarrierFreq;
        private readonly System.Collections.Hashtable _platformDB;
        private IDataDictionary data;
        private System.Collections.Hashtable m_platform;

        /// <summary>
        /// Delegates to the dictionary constructor with the measurement's DataDictionary.
        /// </summary>
        public NR5GSharedCarrierParamsStateFactory(MeasurementBase measBase, bool supportBBIQ = false, bool supportExtMixing = false)
            : this ( measBase.DataDictionary, supportBBIQ, supportExtMixing)
        {
        }

        public NR5GSharedCarrierParamsStateFactory(IDataDictionary dic, bool supportBBIQ = false, bool supportExtMixing = false) 
            : base("NR5GSharedCarrierParamsStateFactory")
        {
            // A null dictionary leaves data and _platformDB null, but CreateDataObjects reads data
            // unconditionally, so a non-null dictionary is required in practice.
            if (dic != null)
            {
                _platformDB = dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                data = dic;
            }
            m_supportBBIQ = supportBBIQ;
            m_supportExtMixing = supportExtMixing;
            Utils.AssertUtil.DebugAssert("Platform DB is null.", _platformDB != null);
            CreateDataObjects();
        }

        protected void CreateDataObjects()
        {
            var refFreqStepProvider = StepFactory.Fixed(5e6);
            var refFreqRpgProvider = StepFactory.Fixed(5000);

            Utils.ActiveIFDatabase activeIFDB = null;
            // The active IF database is fetched only when baseband IQ or external mixing is
            // supported. Otherwise it stays null and defVal below remains 0.
            if (m_supportBBIQ || m_supportExtMixing)
            {
                activeIFDB = data.SafeGet<Utils.ActiveIFDatabase>("ActiveIFDB");
            }

            m_platform = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            // Each platform entry is unboxed straight to double, so these keys must exist and hold
            // boxed doubles or the casts throw.
            var refFreqMin = (double)m_platform["FreqMin"];
            var refFreqMax = (double)m_platform["FreqMax"];
            var refFreqDefault = (double)m_platform["CFDefault"];
            var bbiqFreqDefault = (double)m_platform["StopDefault"];
            var defVal = 0d; ;
            if (activeIFDB != null)
            {
                defVal = (double)activeIFDB.PDB["BbiqCFDefault"];
            }

            // Search for the ref carrier freq from the Data Dictionary. If it was not there and
            // BBIQ or external mixing is supported, create an input freq set parameter; otherwise
            // create a plain frequency parameter.
            _refCarrierFreq = data.SafeGetIfExists<IFrequencyParameter>("CarrierRefFreq");
            // An input freq set parameter holds a separate value per input and is only created
            // when one is not already in the dictionary. When one is found, it is kept and
            // configured below.
            if (null == _refCarrierFreq && (m_supportBBIQ || m_supportExtMixing))
            {
                _refCarrierFreq = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:CCARrier<>", ":REFerence",
                    activeIFDB, "NR5G") as IFrequencyParameter;
            }
            else if (null == _refCarrierFreq)
            {
                _refCarrierFreq = new FrequencyParameter();
            }
            _refCarrierFreq.Key = "CarrierRefFreq";
            _refCarrierFreq.SaveRecallType = (SaveRecallType)22;
            _refCarrierFreq.FormatString = "{0:A13}Hz";
            _refCarrierFreq.DisplayName = "Carrier Ref Freq";
            _refCarrierFreq.Accuracy = AccuracyFactory.Complex(12, 0);
            _refCarrierFreq.StepProvider = refFreqStepProvider;
            _refCarrierFreq.RpgProvider = refFreqRpgProvider;
            // The same SCPI string serves as both the set command and the query form.
            _scpiExtender.SetScpiCommand(_refCarrierFreq, RefCarrierScpiString);
            _scpiExtender.SetScpiQuery(_refCarrierFreq, RefCarrierScpiString);

            FreqAdjUtilities.OffsetMaxValueFromDbMax(_refCarrierFreq, _platformDB, 5d);
            FreqAdjUtilities.OffsetMinValueFromDbMin(_refCarrierFreq, _platformDB, 5d);
            // SnapToValidRFCenterFreq adjusts the 1e9 default against the platform database before
            // it becomes the RF input default and value.
            var snappedCarrierRefFreq = FreqAdjUtilities.SnapToValidRFCenterFreq(CarrierRefFreqDefVal, _platformDB);
            FreqAdjUtilities.InitializeDefaultAndValue(_refCarrierFreq, snappedCarrierRefFreq, SignalInput.RFInput);

            // If we are an Input Freq Set Parameter, edit the defaults and values to match 
            // what our application wants.
            var set = _refCarrierFreq as InputFreqSetParameter;
            if (set != null)
            {
                // The RF input gets the unsnapped 1e9 default, replacing the snapped value set
                // above, and its value is reset to that default.
                var rf = set.GetFreqParm(SignalInput.RFInput);
                rf.DefaultValue = CarrierRefFreqDefVal;
                rf.Value = rf.DefaultValue;

                // The BBIQ input takes BbiqCFDefault from the active IF database, or 0 when no
                // such database was fetched.
                var bbiq = set.GetFreqParm(SignalInput.BBIQInput);
                bbiq.DefaultValue = defVal;
                bbiq.Value = bbiq.DefaultValue;

                set.CreateScpi(_scpiExtender);
            }
            else
            {
                // For a plain parameter, the platform FreqMin and FreqMax replace any bounds the
                // FreqAdjUtilities calls set, and the 1e9 default replaces the snapped one. Value
                // is then reset to that default, so whatever this formatted text set does not
                // survive.
                _refCarrierFreq.FormattedValue = "10.000000000 GHz";
                ((INumericParameter<double>)_refCarrierFreq).MaxValue = refFreqMax;
                ((INumericParameter<double>)_refCarrierFreq).MinValue = refFreqMin;
                ((IParameter<double>)_refCarrierFreq).DefaultValue = CarrierRefFreqDefVal;
                _refCarrierFreq.Value = _refCarrierFreq.DefaultValue;
                _refCarrierFreq.SaveRecallType = (SaveRecallType)22;
                // The command is registered again here through the factory's own SetScpiCommand,
                // after the extender call above.
                SetScpiCommand(_refCarrierFreq, RefCarrierScpiString);
            }

        }
    }
}
