using Keysight.SA.Data;

namespace BriroDor.Msr
{
    public class MsrChannelInfoParameterFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Two elements per array: index 0 holds the base-station default and index 1 the mask
        /// default, so sizes below 2 would break the indexing in CreateInfoBwParameterArray.
        /// </summary>
        private const int NUM_OF_SUBOP_CODE_ACP = 2;
        private const int NUM_OF_SUBOP_CODE_SEM = 2;
        /// <summary>
        /// Channel power has a single integration bandwidth, so it uses a plain parameter rather
        /// than an array.
        /// </summary>
        private const int NUM_OF_SUBOP_CODE_CHP = 1;

        public Keysight.SA.AppCommon.ScpiExtender ScpiExtender
        {
            get { return _scpiExtender; }
        }

        private Keysight.SA.Data.IFrequencyParameterArray _acpMeasNoiseBw;
        private Keysight.SA.Data.IFrequencyParameterArray _semIntegBw;
        private Keysight.SA.Data.IFrequencyParameter _chpIntegBw;

        /// <summary>
        /// Constructor
        /// </summary>
        public MsrChannelInfoParameterFactory(string scpiRoot, string formatName, MsrChannelInfoParameterAgrs args) : base("MsrChannelInfoParameterFactory" + formatName)
        {
            // Parameters must exist before CreateScpiNodes binds commands to them; reversing these
            // calls would register null objects.
            CreateDataObjects(args);
            CreateScpiNodes(scpiRoot);
        }

        /// <summary>
        /// Creating measurement parameter objects used by measurements.
        /// </summary>
        private void CreateDataObjects(MsrChannelInfoParameterAgrs args)
        {
            // The array sizes passed here must match the suffix ranges used in CreateScpiNodes,
            // since both come from the same constants.
            _acpMeasNoiseBw = CreateInfoBwParameterArray("ACP Measurement Noise BW", args.AcpNoiseBw, NUM_OF_SUBOP_CODE_ACP);
            _semIntegBw = CreateInfoBwParameterArray("SEM Integration BW", args.SemIntegBw, NUM_OF_SUBOP_CODE_SEM);
            _chpIntegBw = CreateInfoBwParameter("CHP Integration BW", args.ChpIntegBw);
        }

        /// <summary>
        /// Creates IFrequencyParameter object
        /// </summary>
        /// <param name="name">Name of the Parameter.</param>
        /// <param name="paramArg">Settings for the parameter to be created.</param>
        /// <returns>Returns the IFrequencyParameter with the given parameters.</returns>
        protected Keysight.SA.Data.IFrequencyParameter CreateInfoBwParameter(string name, MsrChannelInfoParameterArg paramArg)
        {
            // default
            IFrequencyParameter param = new FrequencyParameter();

            // The key comes from the caller, so each bandwidth gets its own fixed name such as
            // "CHP Integration BW".
            param.Key = name;

            // Toggle - formatting to that HWE shows: #Hz vs. Meascore #MHz
            param.FormatString = "{0:A5}Hz";

            // Initial display text only; the format string above produces later renderings.
            param.FormattedValue = "0.0000 Hz";

            // Default
            param.DefaultValue = paramArg.Default;

            // Min
            param.MinValue = paramArg.Min;

            // Max
            param.MaxValue = paramArg.Max;

            // Set to default
            param.Value = paramArg.Default;

            // RPG step
            param.StepProvider = new global::BriroDor.Measurements.SixPPDStepProvider();

            // Up Arrow/Down Arrow step
            param.RpgProvider = new global::BriroDor.Measurements.DigitStepProvider(3);

            // setting to save and load 
            param.SaveRecallType = 22;

            // Value starts at the default, so a caller must supply a default inside Min..Max.
            return param;
        }

        /// <summary>
        /// Creates IFrequencyParameterArray object
        /// </summary>
        /// <param name="name">Name of the Parameter.</param>
        /// <param name="paramArg">Settings for the parameter to be created.</param>
        /// <param name="size">Number of elements in the parameter array.</param>
        /// <returns>Returns the IFrequencyParameterArray with the given parameters.</returns>
        protected Keysight.SA.Data.IFrequencyParameterArray CreateInfoBwParameterArray(string name, MsrChannelInfoParameterArrayArg paramArg, int size)
        {
            // default
            IFrequencyParameterArray paramArray = new FrequencyParameterArray();

            // name
            paramArray.Key = name;

            // PARAM_ARR_SIZE
            paramArray.Size = size;

            // min
            paramArray.MinimumValue = paramArg.Min;

            // Max
            paramArray.MaximumValue = paramArg.Max;

            // setting to save and load 
            paramArray.SaveRecallType = 22;

            // Section for individual element in parameter array.
            // BITSND - Default
            paramArray[0].DefaultValue = paramArg.DefaultBs;
            // BITSND - Set to default
            paramArray[0].Value = paramArg.DefaultBs;

            // MASK - Default
            paramArray[1].DefaultValue = paramArg.DefaultMs;
            // MASK - Set to default
            paramArray[1].Value = paramArg.DefaultMs;

            // Formatting and step providers are per element; the array only carries the shared
            // limits.
            foreach (IFrequencyParameter param in paramArray)
            {
                // Toggle - formatting to that HWE shows: #Hz vs. Meascore #MHz
                param.FormatString = "{0:A5}Hz";

                // Same initial display text as the scalar parameter, keeping single and array
                // bandwidths consistent on screen.
                param.FormattedValue = "0.0000 Hz";

                // RPG step
                param.StepProvider = new global::BriroDor.Measurements.SixPPDStepProvider();

                // Up Arrow/Down Arrow step
                param.RpgProvider = new global::BriroDor.Measurements.DigitStepProvider(3);
            }

            // Both elements start at their own default values, which must lie within the shared
            // minimum and maximum.
            return paramArray;
        }

        /// <summary>
        /// Method to make SCPI commands.
        /// </summary>
        private void CreateScpiNodes(string scpiName)
        {
            // The number in angle brackets is the count of addressable suffixes, for example
            // CARRier<2> for the two ACP elements.
            SetScpiCommand(_acpMeasNoiseBw, scpiName + ":ACPower:CARRier<" + (NUM_OF_SUBOP_CODE_ACP).ToString() + ">:BANDwidth:INTegration", false);
            SetScpiCommand(_semIntegBw, scpiName + ":SEMask:BANDwidth<" + (NUM_OF_SUBOP_CODE_SEM).ToString() + ">:INTegration", false);
            // No suffix count here because the CHP bandwidth is a single value.
            SetScpiCommand(_chpIntegBw, scpiName + ":CHPower:BANDwidth:INTegration");
        }
    }
}
