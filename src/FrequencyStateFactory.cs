/*
 * Builds on the shared frequency state factory once the base constructor has created its center
 * and step parameters. The default center starts at 1,000,000,000, is snapped through the platform
 * database, and is written to the hardware center parameter. When that parameter is an
 * InputFreqSetParameter, the default is also written to its Input1 sub-parameter. The center step
 * defaults to 5,000,000. An "InfoBandwidth" frequency parameter is then built, its stepping is
 * chosen from the arbitrary-sample-rate state, and it is registered under a SCPI command and an
 * alias.
 */
using System.Collections;
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.Physics;
using ResCat = BriroDor.Application.ResourceCatalog;
using BriroDor.Measurements;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    internal class FrequencyStateFactory : SharedFreqStateFactory
    {
        private IFrequencyParameter _infoBw;

        public FrequencyStateFactory(IDataDictionary data, string measNode, IApplication app,
            Hashtable parametersToExclude, bool supportBbiq, bool supportExtMixing) :
                base(data, app, parametersToExclude, supportBbiq, supportExtMixing)
        {
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            double defaultCenter = FreqAdjUtilities.SnapToValidRFCenterFreq(1000 * 1000 * 1000, platformDatabase);
            // Only an InputFreqSetParameter has per-input sub-parameters, so the Input1 default is
            // set only when the cast succeeds.
            InputFreqSetParameter hwsp = _centerHW as InputFreqSetParameter;
            if (hwsp != null)
            {
                IFrequencyParameter mainHW = (IFrequencyParameter)hwsp.GetParameter(SignalInput.Input1);
                mainHW.Value = mainHW.DefaultValue = defaultCenter;
            }
            _centerHW.Value = _centerHW.DefaultValue = defaultCenter;
            _cfStep.FormatString = "{0:A5}Hz";
            _cfStep.DefaultValue = 5.0*1000*1000;
            _cfStep.Value = _cfStep.DefaultValue;
            // The RBW flattop table from the platform database is extended with a six-per-decade
            // sequence, and the result becomes the explicit list of bandwidth values.
            double[] ufbwSequence = InfoBwUtils.ExtendSequenceForBBIQ((double[])platformDatabase["RbwFlattopTable"],
                platformDatabase, CommonPPDSequence.sixPPD);
            ExplicitSequenceProvider infoBwSequenceProvider =
                new ExplicitSequenceProvider(new ExplicitSequence(ufbwSequence));

            _infoBw = new FrequencyParameter();
            _infoBw.Key = "InfoBandwidth";
            _infoBw.DisplayName = "ResolutionBandwidth";
            _infoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(platformDatabase, true, false);
            // Bandwidth is bounded below by 1000 and above by the platform's maximum info BW, and
            // both starts at and defaults to 5,000,000.
            _infoBw.MinValue = 1000;
            _infoBw.DefaultValue = 5.0 * 1000 * 1000;
            _infoBw.Value = _infoBw.DefaultValue;
            _infoBw.FormatString = "{0:A5}Hz";
            _infoBw.DisplayName = "Information BW";
            _infoBw.FormattedValue = "5.0000 MHz";
            _infoBw.RpgTicksPerRevolution = 24;


            // The arbitrary-sample-rate state is read only once, here, and decides which stepping
            // providers the parameter gets.
            bool arbAvtive = IFPathStateHelpers.IsArbitrarySampleRateActive(data);

            if (!arbAvtive)
            {
                // One explicit-sequence provider serves for step keys, knob turns and entry
                // quantizing, so all three move along the same table.
                _infoBw.StepProvider = infoBwSequenceProvider;
                _infoBw.RpgProvider = infoBwSequenceProvider;
                _infoBw.EntryQuantizer = infoBwSequenceProvider;
            }
            else
            {
                // With an arbitrary sample rate, stepping uses generic per-decade sequences, 6 for
                // step keys and 24 for the knob, and no entry quantizer is set.
                _infoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                _infoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                _infoBw.EntryQuantizer = null;
            }

            // Both SCPI paths embed measNode. For example, node "X" gives
            // "[:SENSe]:X:BANDwidth[:RESolution]" and the alias "[:SENSe]:X:BWIDth[:RESolution]".
            SetScpiCommand(_infoBw,
                "[:SENSe]:" + measNode + ":BANDwidth[:RESolution]");


            SetScpiCommandAlias(_infoBw, "[:SENSe]:" + measNode + ":BWIDth[:RESolution]");
        }
    }
}
