/*
 * Builds the one amplitude parameter this state factory exposes, the channel mean power in dBm.
 * The constructor first gives it generic defaults, then overwrites its key, step sizes, accuracy
 * and SCPI mapping with the measurement-specific ones, so the two setup steps must run in that
 * order.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


/****
 * MeasCore
 * --> SpuriousEmission
 ****/
namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// SpuriousEmissionDVBTHParameters Class
    /// </summary>
    public class SpuriousEmissionDVBTHParameters : StateFactoryBase
    {
        /// <summary>
        /// Channel mean power, limited to -250 to 250 and formatted with two decimals, so -30 is
        /// shown as "-30.00dBm".
        /// </summary>
        IAmplitudeParameter m_chMeanPower;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public SpuriousEmissionDVBTHParameters(IDataDictionary data)
            : base("SpuriousEmissionDVBTHParameters")
        {
            InitializeComponent();
            ConfigureComponent(data);
        }

        /// <summary>
        /// Initialize the required measurement parameters
        /// </summary>
        private void InitializeComponent()
        {
            m_chMeanPower = new AmplitudeParameter();
            m_chMeanPower.CustomerVisible = true;
            m_chMeanPower.DefaultValue = -30.0;
            m_chMeanPower.DisabledErrorMessage = "";
            m_chMeanPower.DisplayName = "CH Mean Power";
            m_chMeanPower.MinValue = -250;
            m_chMeanPower.MaxValue = 250;
            m_chMeanPower.DynamicMax = null;
            m_chMeanPower.DynamicMin = null;
            m_chMeanPower.EntryQuantizer = null;
            m_chMeanPower.FormatString = "{0:F2}dBm";
            m_chMeanPower.FormattedValue = "0.00 dBm";
            m_chMeanPower.Key = "power";
            m_chMeanPower.NanAllowed = false;
            m_chMeanPower.SaveRecallType = SaveRecallType.ConstView;
            _scpiExtender.SetScpiCommand(m_chMeanPower, null);
            _scpiExtender.SetScpiQuery(m_chMeanPower, null);
        }

        /// <summary>
        /// Configure the required measurement parameters
        /// </summary>
        /// <param name="data"></param>
        private void ConfigureComponent(IDataDictionary data)
        {
            // Replaces the placeholder key "power" set during initialization.
            m_chMeanPower.Key = DVBTHSpuriousEmissionNameStrings.CHMeanPowerForDVBTH;//Key will be the name of the parameter
            m_chMeanPower.SaveRecallType = SaveRecallType.ConstView;
            // A step change moves the value by 1.0 and an RpgProvider increment by 0.01, which
            // matches the two-decimal accuracy set next.
            m_chMeanPower.StepProvider = new ConstantStepProvider(1.0);
            m_chMeanPower.RpgProvider = new ConstantStepProvider(0.01);
            m_chMeanPower.Accuracy = AccuracyFactory.Fixed(2);
            m_chMeanPower.DefaultValue = -30.0;
            // Command and query share one path, replacing the null mappings from initialization;
            // the bracketed SENSe node is optional in SCPI, so both the short and the long form
            // reach this parameter.
            _scpiExtender.SetScpiCommand(m_chMeanPower, "[:SENSe]:SPURious:CARRier:POWer");
            _scpiExtender.SetScpiQuery(m_chMeanPower, "[:SENSe]:SPURious:CARRier:POWer");  
        }

    }
}
