/*
 * Reconfigures the demodulation settings that follow the modulation format. FirstChange first
 * enables or disables the equalizer controls and then recomputes the demodulation bandwidth and
 * center. Only in Vma mode does it go on to enable or disable reference and measurement filter
 * choices, couple offset-QPSK settings, fix PointsPerSymbol for EDGE, set IQ offset compensation
 * and limit the EVM normalization reference. Each format test goes through DDemodMeasUtils with
 * the whole dictionary, so those helpers decide which formats count as IQ, CPM/FM, EDGE and so on.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;
    
    /// <summary>
    /// When the ModFormat changes, the dependent demodulation settings are adjusted.
    /// </summary>
    public class ModulationFormatDepInfo : DataDepInfo
    {
        /// <summary>
        /// The superior list is empty, so no other parameter drives this object, and the class
        /// overrides only FirstChange.
        /// </summary>
        static private string[] _sups = new string[] { };
        private IDataDictionary _dict;

        private IEnumParameter _modFormat;
        private IEnumParameterArray _resultDataArray;
        private IEnumParameter _measFilterType;
        private IEnumParameter _refFilterType;

        private IBooleanParameter _eqFilterState;
        private IIntParameter _eqFilterLength;
        private IDoubleParameter _eqFilterConvergence;
        private IBooleanParameter _eqFilterHoldState;
        private IBooleanParameter _eqFilterReset;

        private IIntParameter _pointsPerSymbol;
        private IBooleanParameter _compensateIqOffset;
        private IFrequencyParameter _symbolRate;
        private IFrequencyParameter _resDemodBandwidth;
        private IFrequencyParameter _resDemodCenterFreq;
        private IEnumParameter _evmNormalizationRef;

        /// <summary>
        /// The mode passed at construction decides whether the Vma-only block in FirstChange runs
        /// at all.
        /// </summary>
        private MeasMode _measMode;

        public ModulationFormatDepInfo(IDataDictionary dict, MeasMode mode)
            : base(dict.SafeGet<IParameter>("ModulationFormat"), _sups, "ModulationFormat")
        {
            _dict = dict;
            _measMode = mode;
            
            _modFormat = dict.SafeGet<IEnumParameter>("ModulationFormat");
            _resultDataArray = dict.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _measFilterType = dict["MeasFilterType"] as IEnumParameter;
            _refFilterType = dict["RefFilterType"] as IEnumParameter;
            _symbolRate = dict["SymbolRate"] as IFrequencyParameter;
            _resDemodBandwidth = dict["ResDemodBandwidth"] as IFrequencyParameter;
            _resDemodCenterFreq = dict["ResDemodCenterFreq"] as IFrequencyParameter;

            _eqFilterState = dict.SafeGet<IBooleanParameter>("EqualizerState");
            _eqFilterLength = dict.SafeGet<IIntParameter>("EqualizerLength");
            _eqFilterHoldState = dict.SafeGet<IBooleanParameter>("EqualizerHoldState");
            _eqFilterConvergence = dict.SafeGet<IDoubleParameter>("EqualizerConvergence");
            _eqFilterReset = dict.SafeGet<IBooleanParameter>("EqualizerReset");
            
            _pointsPerSymbol = dict.SafeGet<IIntParameter>("PointsPerSymbol");
            _compensateIqOffset = dict.SafeGet<IBooleanParameter>("IsCompensateIqOffset");
            _evmNormalizationRef = dict.SafeGet<IEnumParameter>("EvmNormalizationReference");
        }
        
        /// <summary>
        /// The steps run in a fixed order: equalizer, then bandwidth, then the Vma block. The
        /// bandwidth step therefore reads PointsPerSymbol before the EDGE branch may set it to 1.
        /// </summary>
        public override void FirstChange()
        {
            //Adjust EqualizerState,EqualizerLength and EqualizerHoldState parameter
            if (DDemodMeasUtils.IsSupportEqualizer(_dict))
            {
                // Supported formats get all five equalizer controls enabled, and their current
                // values are kept.
                _eqFilterState.Enabled = true;
                _eqFilterLength.Enabled = true;
                _eqFilterHoldState.Enabled = true;
                _eqFilterConvergence.Enabled = true;
                _eqFilterReset.Enabled = true;
            }
            else
            {
                // Unsupported formats force the equalizer off and disable its four settings, but
                // EqualizerState itself stays enabled.
                _eqFilterState.Value = false;
                _eqFilterLength.Enabled = false;
                _eqFilterHoldState.Enabled = false;
                _eqFilterConvergence.Enabled = false;
                _eqFilterReset.Enabled = false;
            }            

            //Compute ResDemodBandwidth value and update          
            _resDemodBandwidth.Value =
                DDemodMeasUtils.IsIqModulation(_dict) ? _symbolRate.Value * _pointsPerSymbol.Value / 1.28 : _symbolRate.Value * _pointsPerSymbol.Value / 1.28 / 2;
            // Same computation as DemodBandwidthDepInfo.Adjust, so keep the two copies in step.
            // For example, SymbolRate 1e6 with PointsPerSymbol 4 gives 3.125e6 and center 0 for IQ
            // formats, and 1.5625e6 with center 781250 otherwise.
            _resDemodCenterFreq.Value =
                DDemodMeasUtils.IsIqModulation(_dict) ? 0 : _resDemodBandwidth.Value / 2;

            
            // Outside Vma mode only the equalizer and bandwidth updates above take place.
            if (_measMode == MeasMode.Vma)
            {
                // When demodulation are CPM/FM formats, RefFilterType could be changed.
                // The logic: If selected format is FM, the RefFilterType option will be disabled.
                // If Open Loop(CPM) will be set, the RefFilterType options will be enabled.
                if (DDemodMeasUtils.IsCpmFmFormat(_dict))
                {
                    // All three of these reference filter choices are switched together: on for
                    // CPM/FM formats and off for every other format.
                    _refFilterType.Members[RefFilterType.RectangularOneSymbolDuration].Enabled
                        = true;
                    _refFilterType.Members[RefFilterType.RaisedCosineThreeSymbolDuration].Enabled
                        = true;
                    _refFilterType.Members[RefFilterType.RaisedCosineFourSymbolDuration].Enabled
                        = true;
                }
                else
                {
                    _refFilterType.Members[RefFilterType.RectangularOneSymbolDuration].Enabled
                        = false;
                    _refFilterType.Members[RefFilterType.RaisedCosineThreeSymbolDuration].Enabled
                        = false;
                    _refFilterType.Members[RefFilterType.RaisedCosineFourSymbolDuration].Enabled
                        = false;
                }

                // RefFilterType: ShapedOffsetQpskTGIrig10604 will be enabled only in
                // Shaped OQPSK and OQPSK modulation formats.
                if (DDemodMeasUtils.IsShapedOqpskFormat(_dict))
                {
                    _refFilterType.Members[RefFilterType.ShapedOffsetQpskTGIrig10604].Enabled
                        = true;
                }
                else
                {
                    _refFilterType.Members[RefFilterType.ShapedOffsetQpskTGIrig10604].Enabled
                      = false;
                }

                if (DDemodMeasUtils.IsEdgeFormat(_dict))
                {
                    // The EDGE filter is enabled or disabled in both the measurement and the
                    // reference filter lists at once.
                    _measFilterType.Members[MeasFilterType.Edge].Enabled
                        = true;
                    _refFilterType.Members[RefFilterType.Edge].Enabled
                        = true;
                }
                else
                {
                    _measFilterType.Members[MeasFilterType.Edge].Enabled
                        = false;
                    _refFilterType.Members[RefFilterType.Edge].Enabled
                        = false;
                }

                // The coupling helper is called for both offset-QPSK variants.
                // PointsPerSymbolDepInfo also calls it when PointsPerSymbol changes under these
                // formats.
                if (DDemodMeasUtils.IsOffsetQpskFormat(_dict)
                    || DDemodMeasUtils.IsShapedOqpskFormat(_dict))
                {
                    // Ensure that MeasureFilter, ReferenceFilter and MeasurementLength are coupled.
                    DDemodMeasUtils.DoCouplingForOffsetQpsk(_dict);
                }

                if (DDemodMeasUtils.IsEdgeFormat(_dict))
                {
                    // EDGE pins PointsPerSymbol to 1 and locks it. Leaving EDGE re-enables it but
                    // keeps whatever value is current, including the forced 1.
                    _pointsPerSymbol.Value = 1;
                    _pointsPerSymbol.Enabled = false;
                }
                else
                {
                    _pointsPerSymbol.Enabled = true;
                }

                // Enabled first so that a disable left by a previous format is undone. The
                // branches below disable it again where it does not apply.
                _compensateIqOffset.Enabled = true;
                // If msk type1 or DVB modulation formats checked, the "Sync Search" will be
                // disabled since theses 2 formats don't support "CompensateIqOffset" function.
                if (DDemodMeasUtils.IsIqModulation(_dict))
                {
                    if (DDemodMeasUtils.IsMskType1Format(_dict)
                        || DDemodMeasUtils.IsDvbQamFormat(_dict))
                    {
                        // MSK type 1 and DVB-QAM force compensation off and lock it. Other IQ
                        // formats force it on, and non-IQ formats force it off and lock it.
                        _compensateIqOffset.Value = false;
                        _compensateIqOffset.Enabled = false;
                    }
                    else
                    {
                        _compensateIqOffset.Value = true;
                    }
                }
                else
                {
                    _compensateIqOffset.Value = false;
                    _compensateIqOffset.Enabled = false;
                }

                // Adjust the EVM Normalization Ref when ModulationFormat changed.
                switch ((ModulationFormat)_modFormat.Value)
                {
                    // Only the QAM, APSK and DVB-QAM formats listed here offer ReferenceRms as an
                    // EVM normalization choice.
                    case ModulationFormat.Qam16:
                    case ModulationFormat.Qam32:
                    case ModulationFormat.Qam64:
                    case ModulationFormat.Qam256:
                    case ModulationFormat.Qam128:
                    case ModulationFormat.Qam512:
                    case ModulationFormat.Qam1024:
                    case ModulationFormat.Apsk16:
                    case ModulationFormat.Apsk32:
                    case ModulationFormat.DvbQam16:
                    case ModulationFormat.DvbQam32:
                    case ModulationFormat.DvbQam64:
                    case ModulationFormat.DvbQam128:
                    case ModulationFormat.DvbQam256:
                        _evmNormalizationRef.Members[NormalizationReference.ReferenceRms].Enabled = true;
                        break;
                    default:
                        // The value is moved to ConstellationMaximum before ReferenceRms is
                        // disabled, so the parameter is not left holding a disabled member. Any
                        // other selected reference is kept.
                        if (NormalizationReference.ReferenceRms == 
                            (NormalizationReference)_evmNormalizationRef.Value)
                            _evmNormalizationRef.Value = NormalizationReference.ConstellationMaximum;
                        _evmNormalizationRef.Members[NormalizationReference.ReferenceRms].Enabled = false;
                        break;
                }
            }
        }
    }
}
