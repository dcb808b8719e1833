/*
 * Extends the automatic bandwidth state for the harmonics measurement. The RBW parameter gets an
 * entry quantizer, knob provider and step provider, each built from the same data dictionary.
 * Three parameters are created locally: an RBW shape fixed to Gaussian, a video bandwidth held at
 * one value, and a video-bandwidth auto flag. Each video parameter gets a SCPI command under
 * BANDwidth and an alias under BWIDth.
 */
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Harmonics
{
    [System.ComponentModel.DesignerCategory("")]
    internal class BandwidthStateFactory : BandwidthStateAuto
    {
        IFrequencyParameter m_vbw;
        IBooleanParameter m_vbwAuto;
        IEnumParameter m_rbwShape;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BandwidthStateFactory"/> class.
        /// </summary>
        /// <param name="state"></param>
        public BandwidthStateFactory(IDataDictionary state) : base(state)
        {
            _RBW.EntryQuantizer = new RbwEntryQuantizer(state);
            _RBW.RpgProvider = new RbwRpgProvider(state);
            _RBW.StepProvider = new RbwStepProvider(state);

            m_rbwShape = new EnumParameter<FilterType>(true, null);
            m_rbwShape.Key = "Resolution Bandwidth Shape";
            m_rbwShape.Value = FilterType.Gaussian;
            // Uses the enum's default save/recall type rather than naming one.
            m_rbwShape.SaveRecallType = default(ParameterSaveRecallType);

            m_vbw = new FrequencyParameter();
            m_vbw.Key = "Video Bandwidth";
            // Min, max and value are all 50e6, so the video bandwidth has a range of exactly one
            // value.
            m_vbw.MinValue = 50e6;
            m_vbw.MaxValue = 50e6;
            m_vbw.Value = 50e6;

            m_vbwAuto = new BooleanParameter(); // Yes not exported, but just in case future requirements.
            m_vbwAuto.Key = "Video Bandwidth Auto";
            m_vbwAuto.DefaultValue = true;

            SetScpiCommand(m_vbw, "[:SENSe]:HARMonics:BANDwidth:VIDeo");
            SetScpiCommandAlias(m_vbw, "[:SENSe]:HARMonics:BWIDth:VIDeo");

            SetScpiCommand(m_vbwAuto, "[:SENSe]:HARMonics:BANDwidth:VIDeo:AUTO");
            SetScpiCommandAlias(m_vbwAuto, "[:SENSe]:HARMonics:BWIDth:VIDeo:AUTO");
        }
    }
}
