/*
 * Keeps the LTE-Advanced carrier layout in step with the preset inputs, and exposes the
 * per-carrier ETC2 bandwidth over SCPI. The constructor looks up the preset selector and each
 * input the preset calculation reads. InitializeCarrierConfigPresetEvents then hooks a single
 * handler to all of them, so any change reruns the layout through LteAdvCarrierPresetUtil inside a
 * deferred dependency resolve. DisposeCarrierConfigPresetEvents removes the same handlers.
 * AddCCConfigPresetETC2Scpi adds a suffixed CARRier node whose query reads one element of the ETC2
 * bandwidth array and whose command writes it through SetETC2CarrierBWs.
 */
using System;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.LteAdv
{
    public class LteAdvCarrierPresetConfigUtil
    {
        /// <summary>
        /// Kept so the SCPI query and SetETC2CarrierBWs can look up the ETC2 bandwidth array by
        /// name at call time rather than through _etc2Bw.
        /// </summary>
        private IDataDictionary _dic;
        /// <summary>
        /// Used to ignore changes during a state recall and to bracket the preset calculation with
        /// deferred and normal dependency resolution.
        /// </summary>
        private IApplication _parent;
        private IEnumParameter _carrierConfigPreset;
        private IIntParameter _etc1MaxCarriers;
        private IIntParameter _etc2MaxCarriers;
        private IFrequencyParameter _chanSpacingDelta;
        private IFrequencyParameter _maxBsRfBw;
        private IEnumParameter _etc1Bw;
        private IEnumParameter _etc1BwNarrow;
        private IEnumParameterArray _etc2Bw;
        private IEnumParameter _etc3Bw;
        private IEnumParameter _etc2BwSide;
        /// <summary>
        /// Built on the same dictionary. Its ExecCarrierConfigPreset reads these inputs again by
        /// name, so the fields cached here are used only for subscribing and unsubscribing events.
        /// </summary>
        private LteAdvCarrierPresetUtil _carrierPresetUtil;

        /// <summary>
        /// The lookups happen once here. InitializeCarrierConfigPresetEvents must be called
        /// afterwards before any input change has an effect.
        /// </summary>
        public LteAdvCarrierPresetConfigUtil(IDataDictionary dic, IApplication parent)
        {
            _dic = dic;
            _parent = parent;

            _carrierPresetUtil = new LteAdvCarrierPresetUtil(dic);

            _carrierConfigPreset = dic.SafeGet<IEnumParameter>("ComponentCarrierConfigPreset");
            _etc1MaxCarriers = dic.SafeGet<IIntParameter>("ETC1MaxCarriers");
            _etc2MaxCarriers = dic.SafeGet<IIntParameter>("ETC2MaxCarriers");
            _chanSpacingDelta = dic.SafeGet<IFrequencyParameter>("ChanSpacingDelta");
            _maxBsRfBw = dic.SafeGet<IFrequencyParameter>("MaxBsRfBw");

            _etc1Bw = dic.SafeGet<IEnumParameter>("ETC1ChannelBw");
            _etc1BwNarrow = dic.SafeGet<IEnumParameter>("ETC1ChannelBwNarrow");
            _etc2Bw = dic.SafeGet<IEnumParameterArray>("ETC2CarrierBwArray");
            _etc2BwSide = dic.SafeGet<IEnumParameter>("ETC2CarrierSide");
            _etc3Bw = dic.SafeGet<IEnumParameter>("ETC3ChannelBw");
        }

        public ScpiTree TreeForSCPI { get; set; }

        /// <summary>
        /// Every watched parameter shares this handler. During a state recall it returns at once,
        /// so recalled carrier offsets and bandwidths are not replaced by a freshly computed
        /// preset. Dependency resolution is deferred while ExecCarrierConfigPreset writes the
        /// carrier count, offsets, bandwidths and allocation, and then runs once with the Normal
        /// type.
        /// </summary>
        private void OnCarrierConfigPresetChanged(object s, EventArgs e)
        {
            if (_parent.IsStateRecalling == true)
            {
                return;
            }

            _parent.DependencyDeferResolve();

            _carrierPresetUtil.ExecCarrierConfigPreset();

            _parent.DependencyResolve(DependencyResolveType.Normal);
        }

        /// <summary>
        /// Call on initialize of LteAdvancedModeDependency
        /// </summary>
        public void InitializeCarrierConfigPresetEvents()
        {
            // Only the preset selector is hooked to DataTouched as well as ValueChanged. The other
            // inputs trigger the calculation on ValueChanged alone.
            _carrierConfigPreset.DataTouched += OnCarrierConfigPresetChanged;
            _carrierConfigPreset.ValueChanged += OnCarrierConfigPresetChanged;
            _etc1MaxCarriers.ValueChanged += OnCarrierConfigPresetChanged;
            _etc2MaxCarriers.ValueChanged += OnCarrierConfigPresetChanged;
            _chanSpacingDelta.ValueChanged += OnCarrierConfigPresetChanged;
            _maxBsRfBw.ValueChanged += OnCarrierConfigPresetChanged;
            _etc1Bw.ValueChanged += OnCarrierConfigPresetChanged;
            _etc1BwNarrow.ValueChanged += OnCarrierConfigPresetChanged;
            _etc3Bw.ValueChanged += OnCarrierConfigPresetChanged;
            _etc2BwSide.ValueChanged += OnCarrierConfigPresetChanged;
            // Each ETC2 array element is subscribed separately, because every ETC2 carrier's
            // spacing shifts the positions of the carriers after it.
            foreach (IEnumParameter eBw in _etc2Bw)
            {
                eBw.ValueChanged += OnCarrierConfigPresetChanged;
            }
        }

        /// <summary>
        /// Call from the Measurement.DisposeDataDictionary()  DisposeInputSignalEvents() 
        /// </summary>
        public void DisposeCarrierConfigPresetEvents()
        {
            // This must mirror InitializeCarrierConfigPresetEvents. A handler left attached would
            // keep this object reachable from the parameter and keep recomputing presets after
            // disposal.
            if (_carrierConfigPreset != null)
            {
                _carrierConfigPreset.DataTouched -= OnCarrierConfigPresetChanged;
                _carrierConfigPreset.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            if (_etc1MaxCarriers != null)
            {
                _etc1MaxCarriers.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            if (_etc2MaxCarriers != null)
            {
                _etc2MaxCarriers.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            if (_chanSpacingDelta != null)
            {
                _chanSpacingDelta.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            if (_maxBsRfBw != null)
            {
                _maxBsRfBw.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            if (_etc1Bw != null)
            {
                _etc1Bw.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            if (_etc1BwNarrow != null)
            {
                _etc1BwNarrow.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            if (_etc3Bw != null)
            {
                _etc3Bw.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            if (_etc2BwSide != null)
            {
                _etc2BwSide.ValueChanged -= OnCarrierConfigPresetChanged;
            }
            foreach (IEnumParameter eBw in _etc2Bw)
            {
                if (eBw != null)
                {
                    eBw.ValueChanged -= OnCarrierConfigPresetChanged;
                }
            }
        }

        /// <summary>
        /// Generate scpi commands for Carrier Config Preset ETC2 Configuration
        /// </summary>
        public void AddCCConfigPresetETC2Scpi()
        {
            // TreeForSCPI must be assigned before this call, and the CCARrier node must already
            // exist. The CONFig, ETC2 and BANDwidth levels below it are found or created, giving
            // [:SENSe]:CCARrier:CONFig:ETC2:BANDwidth:CARRier<n>.
            ScpiNode sensNode = TreeForSCPI.FindNode("[:SENSe]:CCARrier"); //declared in [] for scpi verification
            ScpiNode configNode = ApplicationBase.FindOrCreateScpiNode(sensNode, "CONFig");
            ScpiNode etc2Node = ApplicationBase.FindOrCreateScpiNode(configNode, "ETC2");
            ScpiNode bandwidthNode = ApplicationBase.FindOrCreateScpiNode(etc2Node, "BANDwidth");

            // The same suffix and bandwidth elements are handed to both actions and to the SCPI
            // parameter. This is how the parsed carrier number and bandwidth reach the actions.
            var carrierNumberSetting = new NumericSuffixDataElement(5);
            var bwSetting = new EnumDataElement(LteBWType.Mhz20);

            // The suffix is 1-based, so CARRier3 reads element 2 of the array, which is fetched
            // from the dictionary on every query.
            var etc2CarrierBwQueryAction = new QueryUIAction(new Func<int, LteBWType>(index => (LteBWType)_dic.SafeGet<IEnumParameterArray>("ETC2CarrierBwArray")[index - 1].Value),
                bwSetting, carrierNumberSetting);
            // Writes go through SetETC2CarrierBWs so that disabled carriers are rejected instead
            // of being set.
            var etc2CarrierBwCmdAction = new CommandUIAction(new Action<int, LteBWType>(SetETC2CarrierBWs), null, carrierNumberSetting, bwSetting);

            var bwParam = new EnumParameter(bwSetting);
            var carrierQuery = new ScpiQuery(null, etc2CarrierBwQueryAction, bwParam);
            var carrierCommand = new ScpiCommand(new ScpiParameter[] { bwParam }, etc2CarrierBwCmdAction);

            var carrier1 = new ScpiNode("CARRier", carrierCommand, carrierQuery)
            {
                NumericSuffix = carrierNumberSetting
            };

            bandwidthNode.AddChild(carrier1);
        }

        /// <summary>
        /// Wrapper routine for ETC2 Carrier Numbers 2 through 10
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        private void SetETC2CarrierBWs(int index, LteBWType value)
        {
            // Element index−1 is written only when it is enabled. Otherwise the value is dropped
            // and a SettingsConflict error is posted; for example, CARRier4 with element 3
            // disabled leaves the array unchanged. A successful write raises ValueChanged on that
            // element, which, once events are initialized, recomputes the whole preset.
            var arrayParam = _dic.SafeGet<IEnumParameterArray>("ETC2CarrierBwArray");
            if (arrayParam[index - 1].Enabled)
            {
                arrayParam[index - 1].Value = value;
            }
            else
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.InvalidParamInModeMsg);
            }
        }
    }
}
