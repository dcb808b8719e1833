/*
 * Builds the frequency parameters for LTE-Advanced channel information and registers them for
 * SCPI. The constructor first creates two two-element parameter arrays (ACP measurement noise BW
 * and SEM integration BW) and one single parameter (CHP integration BW) from the limits and
 * defaults in the argument structs. It then attaches SCPI command paths under the given root. The
 * command step reads the fields that the first step fills, so the order matters. Read-only
 * properties expose the three parameters and the inherited ScpiExtender.
 */
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Bundles the three argument sets passed to the constructor; AcpNoiseBw, SemIntegBw and
    /// ChpIntegBw feed the three parameters created in CreateDataObjects.
    /// </summary>
    public struct LteAdvChannelInfoParameterAgrs
    {
        public double DefaultValueAcpNoiseBw;
        public double DefaultValueSemIntegBw;
        public double DefaultValueChpIntegBw;

        public LteAdvChannelInfoParameterArrayArg AcpNoiseBw { get; set; }
        public LteAdvChannelInfoParameterArrayArg SemIntegBw { get; set; }
        public LteAdvChannelInfoParameterArg ChpIntegBw { get; set; }

    }

    /// <summary>
    /// Limits for a two-element array: Min and Max apply to every element, while DefaultBs seeds
    /// element 0 and DefaultMs seeds element 1.
    /// </summary>
    public struct LteAdvChannelInfoParameterArrayArg
    {
        public double DefaultBs { get; set; }
        public double DefaultMs { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
    }

    /// <summary>
    /// Default, Min and Max for a single parameter; Default is used both as the default value and
    /// as the starting value.
    /// </summary>
    public struct LteAdvChannelInfoParameterArg
    {
        public double Default { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
    }

    [System.ComponentModel.DesignerCategory("")]
    public class LteAdvChannelInfoParameterFactory : StateFactoryBase
    {

        IFrequencyParameterArray _acpMeasNoiseBw;
        IFrequencyParameterArray _semIntegBw;
        IFrequencyParameter _chpIntegBw;

        public ScpiExtender ScpiExtender
        {
            get { return _scpiExtender; }
        }
        #region Frequency Parameter properties

        public IFrequencyParameterArray ACPMeasNoiseBw
        {
            get { return _acpMeasNoiseBw; }
        }

        public IFrequencyParameterArray SEMIntegBw
        {
            get { return _semIntegBw; }
        }

        public IFrequencyParameter CHPIntegBw
        {
            get { return _chpIntegBw; }
        }

        #endregion

        public LteAdvChannelInfoParameterFactory(string scpiRoot, LteAdvChannelInfoParameterAgrs args)
            : base("LteAdvChannelInfoParameterFactory")
        {
            CreateDataObjects(args);
            CreateScpiNodes(scpiRoot);
        }

        void CreateDataObjects(LteAdvChannelInfoParameterAgrs args)
        {
         
            // Size 2 is required by CreateInfoBwParameterArray, which writes defaults to elements
            // 0 and 1.
            _acpMeasNoiseBw = CreateInfoBwParameterArray("ACP Measurement Noise BW", args.AcpNoiseBw, 2);
            _semIntegBw = CreateInfoBwParameterArray("SEM Integration BW", args.SemIntegBw, 2);
            _chpIntegBw = CreateInfoBwParameter("CHP Integration BW", args.ChpIntegBw);
        }

        /// <summary>
        /// Create Parameter Objects
        /// </summary>
        /// 
        protected IFrequencyParameter CreateInfoBwParameter(string name, LteAdvChannelInfoParameterArg paramArg)
        {
            var infoParameter = new FrequencyParameter();
            infoParameter.Key = name;
            infoParameter.FormatString = "{0:A5}Hz";
            infoParameter.FormattedValue = "0.0000 Hz";
            infoParameter.DefaultValue = paramArg.Default;
            infoParameter.MinValue = paramArg.Min;
            infoParameter.MaxValue = paramArg.Max;
            infoParameter.Value = paramArg.Default;
            (infoParameter as INumericParameter).StepProvider = new SixPPDStepProvider();
            (infoParameter as INumericParameter).RpgProvider = new DigitStepProvider(3);
            infoParameter.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasSetup;
            return infoParameter;
        }

        /// <summary>
        /// Needs a size of at least 2, because elements 0 and 1 are indexed directly. Any further
        /// elements would get no default from here but would still get the formatting and step
        /// providers from the loop.
        /// </summary>
        protected IFrequencyParameterArray CreateInfoBwParameterArray(string name, LteAdvChannelInfoParameterArrayArg paramArg, int size)
        {
            var infoParameter = new FrequencyParameterArray();
            infoParameter.Key = name;
            infoParameter.Size = size;
            infoParameter.MinimumValue = paramArg.Min;
            infoParameter.MaximumValue = paramArg.Max;
            infoParameter.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasSetup;
            infoParameter[0].DefaultValue = paramArg.DefaultBs;
            infoParameter[0].Value = paramArg.DefaultBs;
            infoParameter[1].DefaultValue = paramArg.DefaultMs;
            infoParameter[1].Value = paramArg.DefaultMs;
            // Every element shares the same display format and step behaviour, matching the
            // single-parameter factory above.
            foreach (IFrequencyParameter parameter in infoParameter)
            {
                parameter.FormatString = "{0:A5}Hz";
                parameter.FormattedValue = "0.0000 Hz";
                parameter.StepProvider = new SixPPDStepProvider();
                parameter.RpgProvider = new DigitStepProvider(3);

            }
            return infoParameter;
        }

        void CreateScpiNodes(string scpiName)
        {
            // For a root "R", the array commands become "R:ACPower:BANDwidth<2>:INTegration" and
            // "R:SEMask:BANDwidth<2>:INTegration"; the CHP command has no index suffix and uses
            // the overload without the flag.
            SetScpiCommand(_acpMeasNoiseBw, scpiName + ":ACPower:BANDwidth<" + (2).ToString() + ">:INTegration", true); // Acp BW is Y so that it updates during single acquisition
            SetScpiCommand(_semIntegBw, scpiName + ":SEMask:BANDwidth<" + (2).ToString() + ">:INTegration", true);
            SetScpiCommand(_chpIntegBw, scpiName + ":CHPower:BANDwidth:INTegration");
        }


    }
}
