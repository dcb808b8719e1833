/*
 * Builds the bandwidth parameters for NR5G ACP noise, SEM integration and channel power
 * integration, and attaches SCPI commands to them under a root the caller gives. Callers pass
 * ranges and defaults in the argument structs. The constructor turns these into one scalar
 * parameter and two two-element arrays and then sets their SCPI nodes. The objects are exposed
 * through read-only properties, and all three are saved and recalled with state only.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Bundles the ranges and defaults for the three bandwidth settings. The array arguments feed
    /// the ACP and SEM arrays, and the single argument feeds channel power.
    /// </summary>
    public struct NR5GChannelInfoParameterAgrs
    {
        public NR5GChannelInfoParameterArrayArg AcpNoiseBw { get; set; }
        public NR5GChannelInfoParameterArrayArg SemIntegBw { get; set; }
        public NR5GChannelInfoParameterArg ChpIntegBw { get; set; }
        public double DefaultValueAcpNoiseBw;
        public double DefaultValueSemIntegBw;
        public double DefaultValueChpIntegBw;
    }

    public struct NR5GChannelInfoParameterArg
    {
        public double Default { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
    }

    /// <summary>
    /// DefaultBs seeds element 0 and DefaultMs seeds element 1 of an array. Min and Max are applied
    /// once to the whole array.
    /// </summary>
    public struct NR5GChannelInfoParameterArrayArg
    {
        public double DefaultBs { get; set; }
        public double DefaultMs { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
    }

    //Summary:
    //  Creates the channel bandwidth data objects used by the NR5G measurements.
    [System.ComponentModel.DesignerCategory("")]
    public class NR5GChannelInfoParameterFactory : StateFactoryBase
    {
        private IFrequencyParameterArray _acpMeasNoiseBw;
        private IFrequencyParameterArray _semIntegBw;
        private IFrequencyParameter _chpIntegBw;

        /// <summary>
        /// Exposes the base class's SCPI extender to callers.
        /// </summary>
        public ScpiExtender ScpiExtender { get { return _scpiExtender; } }

        public IFrequencyParameterArray ACPMeasNoiseBw { get { return _acpMeasNoiseBw; } }
        public IFrequencyParameterArray SEMIntegBw { get { return _semIntegBw; } }
        public IFrequencyParameter CHPIntegBw { get { return _chpIntegBw; } }

        #region Constructors

        //Summary:
        //  The required constructor for the StateFactoryBase.
        public NR5GChannelInfoParameterFactory(string scpiRoot, NR5GChannelInfoParameterAgrs args)
            : base("NR5GChannelInfoParameterFactory")
        {
            // The data objects must exist before the SCPI nodes, because CreateScpiNodes passes
            // the fields these calls fill. In the reverse order it would pass null.
            CreateDataObjects(args);
            CreateScpiNodes(scpiRoot);
        }

        #endregion

        #region IDataObjectFactory Interface Methods

        //Summary:
        //  Creates the channel bandwidth data objects.
        private void CreateDataObjects(NR5GChannelInfoParameterAgrs args)
        {
            // Both arrays are built with size 2. CreateInfoBwParameterArray needs at least that,
            // because it writes elements 0 and 1 directly.
            _acpMeasNoiseBw = CreateInfoBwParameterArray("ACP Measurement Noise BW", args.AcpNoiseBw, 2);
            _semIntegBw = CreateInfoBwParameterArray("SEM Integration BW", args.SemIntegBw, 2);
            _chpIntegBw = CreateInfoBwParameter("CHP Integration BW", args.ChpIntegBw);
        }

        /// <summary>
        /// Builds one bandwidth parameter whose default and starting value are both
        /// paramArg.Default. It uses 5-digit formatting, SixPPDStepProvider stepping and a
        /// DigitStepProvider(3) for the knob.
        /// </summary>
        protected IFrequencyParameter CreateInfoBwParameter(string name, NR5GChannelInfoParameterArg paramArg)
        {
            var parameter = new FrequencyParameter();

            parameter.Key = name;
            parameter.FormatString = "{0:A5}Hz";
            parameter.FormattedValue = "0.0000 Hz";
            parameter.DefaultValue = paramArg.Default;
            parameter.MinValue = paramArg.Min;
            parameter.MaxValue = paramArg.Max;
            parameter.Value = paramArg.Default;
            parameter.StepProvider = new SixPPDStepProvider();
            parameter.RpgProvider = new DigitStepProvider(3);
            parameter.SaveRecallType = SaveRecallType.StateOnly;

            return parameter;
        }

        protected IFrequencyParameterArray CreateInfoBwParameterArray(string name, NR5GChannelInfoParameterArrayArg paramArg, int size)
        {
            var paramArr = new FrequencyParameterArray();

            paramArr.Key = name;
            // Size is set before any element is indexed, and the writes to elements 0 and 1 below
            // require a size of at least 2.
            paramArr.Size = size;
            paramArr.MinimumValue = paramArg.Min;
            paramArr.MaximumValue = paramArg.Max;
            paramArr.SaveRecallType = SaveRecallType.StateOnly;

            paramArr[0].DefaultValue = paramArg.DefaultBs;
            paramArr[0].Value = paramArg.DefaultBs;
            paramArr[1].DefaultValue = paramArg.DefaultMs;
            paramArr[1].Value = paramArg.DefaultMs;

            // Formatting and step providers are set on each element, while range and save/recall
            // are set once on the array itself.
            foreach (IFrequencyParameter parameter in paramArr)
            {
                parameter.FormatString = "{0:A5}Hz";
                parameter.FormattedValue = "0.0000 Hz";
                parameter.StepProvider = new SixPPDStepProvider();
                parameter.RpgProvider = new DigitStepProvider(3);
            }

            return paramArr;
        }

        private void CreateScpiNodes(string scpiName)
        {
            // Every command starts with scpiName; for a root R, channel power becomes
            // R:CHPower:BANDwidth:INTegration. The two array commands insert
            // MeasurementConstants.ACP_OFFSET_NUM in angle brackets and pass true, unlike the
            // scalar command.
            SetScpiCommand(this._acpMeasNoiseBw, scpiName + ":ACPower:BANDwidth<" + MeasurementConstants.ACP_OFFSET_NUM + ">:INTegration", true);
            SetScpiCommand(this._semIntegBw, scpiName + ":SEMask:BANDwidth<" + MeasurementConstants.ACP_OFFSET_NUM + ">:INTegration", true);
            SetScpiCommand(this._chpIntegBw, scpiName + ":CHPower:BANDwidth:INTegration");
        }
        #endregion
    }
}
