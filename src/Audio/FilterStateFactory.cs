/*
 * Defines the audio filter settings as enumerated parameters: high-pass, low-pass, band-pass,
 * de-emphasis and filter type. Each is bound to a [:SENSe]:MRECeive SCPI command and saved in
 * state files. All of the work happens once, when the constructor calls ConfigureComponent. After
 * that the class only holds the parameters it created, and each one is configured with the same
 * sequence of property settings.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using BriroDor.Application;

namespace BriroDor.Measurements.Audio
{
    [DesignerCategory("")]
    internal class FilterStateFactory : StateFactoryBase
    {
        private IEnumParameter _highPassFilter;
        private IEnumParameter _lowPassFilter;
        private IEnumParameter _bandPassFilter;
        private IEnumParameter _deEmphasis;
        private IEnumParameter _filterType;

        public FilterStateFactory(IDataDictionary data, string measNode) : base("FilterStateFactory")
        {
            ConfigureComponent(data, measNode);
        }

        private void ConfigureComponent(IDataDictionary data, string measNode)
        {
            // The high-pass, low-pass and band-pass filters default to their None or Off members,
            // and de-emphasis defaults to None. Only the filter type starts on a specific member,
            // Weighted_A.
            _highPassFilter = new EnumParameter<HighPassFilter>();
            _highPassFilter.CustomerVisible = true;
            _highPassFilter.Value = _highPassFilter.DefaultValue = HighPassFilter.None;
            _highPassFilter.DisabledErrorMessage = "";
            // The keys HPFilter, LPFilter, BPFilter and Deemphasis match entries in the
            // AudioTraceSerializer name table, which gives them display labels. FilterType has no
            // entry there.
            _highPassFilter.Key = "HPFilter";
            _highPassFilter.SaveRecallType = SaveRecallType.StateFile;
            SetScpiCommand(_highPassFilter, "[:SENSe]:MRECeive:HPFilter");

            _lowPassFilter = new EnumParameter<LowPassFilter>();
            _lowPassFilter.CustomerVisible = true;
            _lowPassFilter.Value = _lowPassFilter.DefaultValue = LowPassFilter.Off;
            _lowPassFilter.DisabledErrorMessage = "";
            _lowPassFilter.Key = "LPFilter";
            _lowPassFilter.SaveRecallType = SaveRecallType.StateFile;
            SetScpiCommand(_lowPassFilter, "[:SENSe]:MRECeive:LPFilter");

            _bandPassFilter = new EnumParameter<BandPassFilter>();
            _bandPassFilter.CustomerVisible = true;
            _bandPassFilter.Value = _bandPassFilter.DefaultValue = BandPassFilter.None;
            _bandPassFilter.DisabledErrorMessage = "";
            _bandPassFilter.Key = "BPFilter";
            _bandPassFilter.SaveRecallType = SaveRecallType.StateFile;
            SetScpiCommand(_bandPassFilter, "[:SENSe]:MRECeive:BPFilter");

            _deEmphasis = new EnumParameter<MmrDeEmphasis>();
            _deEmphasis.CustomerVisible = true;
            _deEmphasis.Value = _deEmphasis.DefaultValue = MmrDeEmphasis.None;
            _deEmphasis.DisabledErrorMessage = "";
            _deEmphasis.Key = "Deemphasis";
            _deEmphasis.SaveRecallType = SaveRecallType.StateFile;
            SetScpiCommand(_deEmphasis, "[:SENSe]:MRECeive:DEEMphasis");

            // The filter type is set independently of the individual filter choices above, and
            // nothing in this class links them.
            _filterType = new EnumParameter<MmrFilterType>();
            _filterType.CustomerVisible = true;
            _filterType.Value = _filterType.DefaultValue = MmrFilterType.Weighted_A;
            _filterType.DisabledErrorMessage = "";
            _filterType.Key = "FilterType";
            _filterType.SaveRecallType = SaveRecallType.StateFile;
            SetScpiCommand(_filterType, "[:SENSe]:MRECeive:FILTer:TYPE");
        }
    }
}
