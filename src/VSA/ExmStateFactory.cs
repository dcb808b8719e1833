/*
 * Creates the input settings for an external mixer: a bias value and its on/off switch, an IF
 * cable loss, a mixer model choice, a subband count, and a harmonic number plus LO doubler flag
 * for each of two subbands. The constructor only builds these parameters. It gives each one a key
 * from NameStringExm and sets its current value to its default. It attaches no event handlers and
 * sets up no SCPI commands. Each parameter is identified only by the key string it gets here, so a
 * key in NameStringExm must not be renamed on one side alone.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
#region ExmStateFactory

    /// <summary>
    /// This Utility manages application parameters which are not specific to any one measurement. Settings which are
    /// VSA specific go in the VsaStateFactoryBase class since it is not directly derived from ApplicationBase.
    /// </summary>
    class ExmStateFactory : VsaStateFactoryBase
    {
        #region Private Data

        #region private EXM parameters

        // EXM
        //uA
        private IDoubleParameter _InpExmBias;
        private IBooleanParameter _InpExmBiasEnabled;
        private IDoubleParameter _InpExmCableIFLoss;
        private IEnumParameter _InpExmMixerSelection;
        private IIntParameter _InpExmSubbandCount;
        private IIntParameter _InpExmHarmonic1;
        private IIntParameter _InpExmHarmonic2;
        private IBooleanParameter _InpExmLODoublerOn1;
        private IBooleanParameter _InpExmLODoublerOn2;
        #endregion

        #endregion

        /// <summary>
        /// Constructor for EXM parameters.
        /// </summary>
        /// <param name="meas"></param>
        public ExmStateFactory(VsaMeasurementBase meas) : base(meas, "ExmStateFactory")
        {
            #region EXM Parameters

            // Of the parameters built below, only the bias and the IF cable loss are given
            // SaveRecallType.Application. The others keep whatever save/recall type a new
            // parameter object starts with.
            _InpExmBias = new DoubleParameter();
            _InpExmBias.Key = NameStringExm.InpExmBias;
            _InpExmBias.DefaultValue = 0.0;
            _InpExmBias.Value = _InpExmBias.DefaultValue;
            _InpExmBias.SaveRecallType = SaveRecallType.Application;

            _InpExmBiasEnabled = new BooleanParameter();
            _InpExmBiasEnabled.Key = NameStringExm.InpExmBiasEnabled;
            _InpExmBiasEnabled.DefaultValue = false;
            _InpExmBiasEnabled.Value = _InpExmBiasEnabled.DefaultValue;

            _InpExmCableIFLoss = new DoubleParameter();
            _InpExmCableIFLoss.Key = NameStringExm.InpExmCableIFLoss;
            _InpExmCableIFLoss.DefaultValue = 0.0;
            _InpExmCableIFLoss.Value = _InpExmCableIFLoss.DefaultValue;
            _InpExmCableIFLoss.SaveRecallType = SaveRecallType.Application;

            // The mixer selection is typed by VsaExmSelectionType, so its value is one of that
            // enum's members. It starts at A11970.
            _InpExmMixerSelection = new EnumParameter<VsaExmSelectionType>();
            _InpExmMixerSelection.Key = NameStringExm.InpExmMixerSelection;
            _InpExmMixerSelection.DefaultValue = VsaExmSelectionType.A11970;
            _InpExmMixerSelection.Value = _InpExmMixerSelection.DefaultValue;

            // The default of 2 subbands matches the two harmonic and LO doubler pairs defined
            // below. The keys for those pairs share a prefix and end in .Sb1 or .Sb2 to tell the
            // subbands apart.
            _InpExmSubbandCount = new IntParameter();
            _InpExmSubbandCount.Key = NameStringExm.InpExmSubbandCount;
            _InpExmSubbandCount.DefaultValue = 2;
            _InpExmSubbandCount.Value = _InpExmSubbandCount.DefaultValue;

            // The harmonic defaults differ per subband: -6 for subband 1 and -8 for subband 2.
            // Unlike the fast capture settings, no MinValue or MaxValue is assigned here.
            _InpExmHarmonic1 = new IntParameter();
            _InpExmHarmonic1.Key = NameStringExm.InpExmHarmonic1;
            _InpExmHarmonic1.DefaultValue = -6;
            _InpExmHarmonic1.Value = _InpExmHarmonic1.DefaultValue;

            _InpExmHarmonic2 = new IntParameter();
            _InpExmHarmonic2.Key = NameStringExm.InpExmHarmonic2;
            _InpExmHarmonic2.DefaultValue = -8;
            _InpExmHarmonic2.Value = _InpExmHarmonic2.DefaultValue;

            _InpExmLODoublerOn1 = new BooleanParameter();
            _InpExmLODoublerOn1.Key = NameStringExm.InpExmLODoublerOn1;
            _InpExmLODoublerOn1.DefaultValue = false;
            _InpExmLODoublerOn1.Value = _InpExmLODoublerOn1.DefaultValue;

            _InpExmLODoublerOn2 = new BooleanParameter();
            _InpExmLODoublerOn2.Key = NameStringExm.InpExmLODoublerOn2;
            _InpExmLODoublerOn2.DefaultValue = false;
            _InpExmLODoublerOn2.Value = _InpExmLODoublerOn2.DefaultValue;

            #endregion

        }
    }

    #endregion

    #region NameString

    /// <summary>
    /// Identifiers and default values needed to define parameters
    /// </summary>
    public class NameStringExm
    {
        #region private Data

        // EXM
        public static readonly string InpExmBias = "InpExmBias";
        public static readonly string InpExmBiasEnabled = "InpExmBiasEnabled";
        public static readonly string InpExmCableIFLoss = "InpExmCableIFLoss";
        public static readonly string InpExmMixerSelection = "InpExmMixerSelection";
        public static readonly string InpExmSubbandCount = "InpExmSubbandCount";
        public static readonly string InpExmHarmonic1 = "InpExmHarmonic.Sb1";
        public static readonly string InpExmHarmonic2 = "InpExmHarmonic.Sb2";
        public static readonly string InpExmLODoublerOn1 = "InpExmLODoublerOn.Sb1";
        public static readonly string InpExmLODoublerOn2 = "InpExmLODoublerOn.Sb2";
        #endregion

    }

    #endregion
}
