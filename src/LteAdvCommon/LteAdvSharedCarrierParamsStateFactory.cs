/*
 * Sets up the shared carrier reference frequency parameter, stored under "CarrierRefFreq", for
 * LTE-A measurements. The constructor reads the platform database from the data dictionary and
 * stores the baseband IQ and external mixing flags. It then calls CreateDataObjects, which reuses
 * an existing CarrierRefFreq or creates one, and sets its display, step, limits, SCPI bindings and
 * default value. When either flag is set, an input-dependent parameter is built from the active IF
 * database, so the RF1 and Baseband inputs each get their own default.
 */
using System.ComponentModel;
using System.Collections;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.LteAdvCommon{
[DesignerCategory("")] //to avoid warning
public class LteAdvSharedCarrierParamsStateFactory : StateFactoryBase
{
	/// <summary>
	/// Used as both the SCPI command and the SCPI query path of the reference frequency parameter.
	/// </summary>
	public const string RefCarrierScpiString = "[:SENSe]:CCARrier<>:REFerence";
	public const string RFBWCenterFreqScpiString = "[:SENSe]:CCARrier<>:RFBWidth:CENTer";
	/// <summary>
	/// Default reference frequency of 1E9 Hz. It is snapped to a valid RF center before
	/// InitializeDefaultAndValue and is also set directly as the default in both branches at the
	/// end of CreateDataObjects.
	/// </summary>
	public const double CarrierRefFreqDefVal = 1E+9;

	protected bool m_supportBBIQ;
	protected bool m_supportExtMixing;

	private IFrequencyParameter _refCarrierFreq;
	private readonly Hashtable _platformDB;
	private IDataDictionary data;
	private Hashtable m_platform;

	/// <summary>
	/// Delegates to the dictionary constructor, using the measurement's own DataDictionary.
	/// </summary>
	public LteAdvSharedCarrierParamsStateFactory( MeasurementBase measBase
                                                , bool supportBBIQ = false
                                                , bool supportExtMixing = false )
        : this( measBase.DataDictionary, supportBBIQ, supportExtMixing )
    {
	}

	public LteAdvSharedCarrierParamsStateFactory( IDataDictionary dic
                                                , bool supportBBIQ = false
                                                , bool supportExtMixing = false )
        : base("LteAdvSharedCarrierParamsStateFactory")
	{
		// With a null dictionary, both _platformDB and data stay null, yet CreateDataObjects reads
		// from data, so a dictionary is required.
		if (dic != null)
		{
			_platformDB = dic.SafeGet<Hashtable>("PlatformDatabase");
			data = dic;
		}
        m_supportBBIQ = supportBBIQ;
        m_supportExtMixing = supportExtMixing;

		AssertUtil.DebugAssert("Platform DB is null.", _platformDB != null);
		CreateDataObjects();
	}

	protected void CreateDataObjects()
	{
		// fsp becomes the step provider, fixed at 5E6, and frp becomes the Rpg provider, fixed at
		// 5000.
		var fsp = StepFactory.Fixed(5E6);
		var frp = StepFactory.Fixed(5000);	

		ActiveIFDatabase aIfdb=null;

        // The IF database is fetched only when one of the flags is set; otherwise aIfdb stays null
        // and bbiqCFDefault stays 0.
        if (m_supportBBIQ || m_supportExtMixing)
        {
			aIfdb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
		}

		m_platform = data.SafeGet<Hashtable>("PlatformDatabase");

		double freqMin = (double)m_platform["FreqMin"];
		double freqMax = (double)m_platform["FreqMax"];

		double cfDefault = (double)m_platform["CFDefault"];
		double stopDefault = (double)m_platform["StopDefault"];

		double bbiqCFDefault = 0;
		if ( aIfdb != null)
		{
			bbiqCFDefault = (double)aIfdb.PDB["BbiqCFDefault"];
		}

		// Fetches an existing CarrierRefFreq. The branches below only create a new one when
		// none exists.
		_refCarrierFreq = data.SafeGetIfExists<IFrequencyParameter>("CarrierRefFreq");

        // Reference Frequency for Carrier
		if (_refCarrierFreq == null && (m_supportBBIQ || m_supportExtMixing))
		{
            _refCarrierFreq = InputFreqSetParameter.CreateInputFreqSetParameter(
                "[:SENSe]:CCARrier<>", ":REFerence", aIfdb, "LTEA");
		}
        else if (_refCarrierFreq == null)
        {
            _refCarrierFreq = new FrequencyParameter();
        }

        // These settings apply whether the parameter was reused or newly created.
        _refCarrierFreq.Key = "CarrierRefFreq";
        _refCarrierFreq.SaveRecallType = 22;
        _refCarrierFreq.FormatString = "{0:A13}Hz";
        _refCarrierFreq.DisplayName = "Carrier Ref Freq";
		_refCarrierFreq.Accuracy = AccuracyFactory.Complex(12);
        _refCarrierFreq.StepProvider = fsp;
        _refCarrierFreq.RpgProvider = frp;

        _scpiExtender.SetScpiCommand(_refCarrierFreq, RefCarrierScpiString);
        _scpiExtender.SetScpiQuery(_refCarrierFreq, RefCarrierScpiString);
        // Limits are first offset by 5.0 from the platform database maximum and minimum, and the
        // default is snapped to a valid RF center before being applied to RF1.
        FreqAdjUtilities.OffsetMaxValueFromDbMax(_refCarrierFreq, _platformDB, 5.0);
        FreqAdjUtilities.OffsetMinValueFromDbMin(_refCarrierFreq, _platformDB, 5.0);
        double value = FreqAdjUtilities.SnapToValidRFCenterFreq(CarrierRefFreqDefVal, _platformDB);
        FreqAdjUtilities.InitializeDefaultAndValue(_refCarrierFreq, value, SignalInput.RF1);

        // For an input-dependent parameter, RF1 gets 1E9 and Baseband gets the IF database's
        // BbiqCFDefault, and each input's value is reset to its default before the SCPI bindings
        // are created.
        var irfParm = _refCarrierFreq as InputFreqSetParameter;
        if (irfParm != null)
        {
            var freqset = irfParm.GetFreqParm(SignalInput.RF1);

            freqset.DefaultValue = CarrierRefFreqDefVal;
			freqset.Value = freqset.DefaultValue;

            var baseband = irfParm.GetFreqParm(SignalInput.Baseband);
			baseband.DefaultValue = bbiqCFDefault;
			baseband.Value = baseband.DefaultValue;

			irfParm.CreateScpi( _scpiExtender );
        }
        else
		{
			// For a plain parameter, these assignments replace the earlier offset limits with the
			// platform's FreqMin and FreqMax, and set the value to the unsnapped 1E9 default.
			_refCarrierFreq.FormattedValue = "10.000000000 GHz";
			_refCarrierFreq.MaxValue = freqMax;
			_refCarrierFreq.MinValue = freqMin;
			_refCarrierFreq.DefaultValue = CarrierRefFreqDefVal;
			_refCarrierFreq.Value = _refCarrierFreq.DefaultValue;
            _refCarrierFreq.SaveRecallType = 22;
            SetScpiCommand(_refCarrierFreq, RefCarrierScpiString);
        }
    }
} //end class
} //end measurement.namespace
