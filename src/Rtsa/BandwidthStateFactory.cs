/*
 * Creates the RTSA resolution-bandwidth state: the filter shape, the RBW selection mode, a maximum
 * span-to-RBW ratio and six preset RBW values. When ConnectScpi is called, it maps the shape, the
 * selection mode and a caller-owned auto-select flag to SCPI commands, queries and aliases. The
 * constructor only fills in values, and nothing is bound to SCPI until ConnectScpi runs.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.AppCommon;

namespace BriroDor.Measurements.Rtsa
{
    [DesignerCategory("")]
    /// <summary>
    /// Class responsible for the bandwidth setting for the RTSA
    /// </summary>
    internal class BandwidthStateFactory : StateFactoryBase
    {
        private IEnumParameter m_rtsaRbwShape;
        private IEnumParameter m_rtsaRbws;
        private IDoubleParameter m_maxSpanRbwRatio;
        private IFrequencyParameter m_rbwOnKeys1;
        private IFrequencyParameter m_rbwOnKeys2;
        private IFrequencyParameter m_rbwOnKeys3;
        private IFrequencyParameter m_rbwOnKeys4;
        private IFrequencyParameter m_rbwOnKeys5;
        private IFrequencyParameter m_rbwOnKeys6;

        /// <summary>
        /// Constructor for the BandwidthStateFactory
        /// </summary>
        public BandwidthStateFactory()
			: base("BandwidthStateFactory")
		{
            // The initializer sets only DefaultValue, so Value is copied from it on the next line;
            // without that the parameter would keep whatever value its type starts with.
            m_rtsaRbwShape = new EnumParameter<RtsaFilterType>(true)
            {
                Key = "RtsaRBWShape",
                DefaultValue = RtsaFilterType.Gaussian50Mhz
            };
            m_rtsaRbwShape.Value = m_rtsaRbwShape.DefaultValue;

            m_rtsaRbws = new EnumParameter<RtsaBWType>(true)
            {
                Key = "RtsaRBWs",
                DefaultValue = RtsaBWType.Manual
            };
            m_rtsaRbws.Value = m_rtsaRbws.DefaultValue;

            m_maxSpanRbwRatio = new DoubleParameter { Key = "RtsaMaxRatio" };
            // The chained assignment sets DefaultValue to 400 first and then gives Value the same
            // 400.
            m_maxSpanRbwRatio.Value = m_maxSpanRbwRatio.DefaultValue = 400;

            // Each of the six preset RBWs doubles the one before: 400 kHz, 800 kHz, 1.6 MHz, 3.2
            // MHz, 6.4 MHz and 12.8 MHz, that is 400e3 times 2 to the powers 0 through 5, each
            // shown through the {0:A3}Hz format.
            m_rbwOnKeys1 = new FrequencyParameter { Key = "RtsaRbwOnKeys1", FormatString = "{0:A3}Hz" };
            m_rbwOnKeys1.Value = m_rbwOnKeys1.DefaultValue = 400e3;
            m_rbwOnKeys2 = new FrequencyParameter { Key = "RtsaRbwOnKeys2", FormatString = "{0:A3}Hz" };
            m_rbwOnKeys2.Value = m_rbwOnKeys2.DefaultValue = 800e3;
            m_rbwOnKeys3 = new FrequencyParameter { Key = "RtsaRbwOnKeys3", FormatString = "{0:A3}Hz" };
            m_rbwOnKeys3.Value = m_rbwOnKeys3.DefaultValue = 1.6e6;
            m_rbwOnKeys4 = new FrequencyParameter { Key = "RtsaRbwOnKeys4", FormatString = "{0:A3}Hz" };
            m_rbwOnKeys4.Value = m_rbwOnKeys4.DefaultValue = 3.2e6;
            m_rbwOnKeys5 = new FrequencyParameter { Key = "RtsaRbwOnKeys5", FormatString = "{0:A3}Hz" };
            m_rbwOnKeys5.Value = m_rbwOnKeys5.DefaultValue = 6.4e6;
            m_rbwOnKeys6 = new FrequencyParameter { Key = "RtsaRbwOnKeys6", FormatString = "{0:A3}Hz" };
            m_rbwOnKeys6.Value = m_rbwOnKeys6.DefaultValue = 12.8e6;
		}

        /// <summary>
        /// Connects the ScpiCommands for the bandwidth settings
        /// </summary>
        /// <param name="rbwMode">The parameter holding the automatic rbw selection state</param>
        /// <param name="scpiExtender">The extender that registers the commands</param>
        public void ConnectScpi(IBooleanParameter rbwMode, ScpiExtender scpiExtender)
        {
            // Each setting gets the same path for its command and its query, plus an alias spelled
            // BWIDth instead of BANDwidth, so both spellings reach one parameter.
            const string rtsaRbwSelect = "[:SENSe]:BANDwidth[:RESolution]:SELect";
            // This expands to [:SENSe]:BANDwidth[:RESolution]:SELect:AUTO[:STATe], the auto-select
            // node under the select command.
            const string rtsaRbwAutoSelect = rtsaRbwSelect + ":AUTO[:STATe]";
            const string rtsaRbwShapeCommand = "[:SENSe]:BANDwidth:SHAPe";

            // rbw select
            scpiExtender.SetScpiCommand(m_rtsaRbws, rtsaRbwSelect);
            scpiExtender.SetScpiQuery(m_rtsaRbws, rtsaRbwSelect);
            scpiExtender.SetScpiAlias(m_rtsaRbws, "[:SENSe]:BWIDth[:RESolution]:SELect", true, true);

            // rbw select auto
            scpiExtender.SetScpiCommand(rbwMode, rtsaRbwAutoSelect);
            // rbwMode is created elsewhere and passed in, and this method only registers it, so
            // that one flag serves both AUTO paths.
            scpiExtender.SetScpiQuery(rbwMode, rtsaRbwAutoSelect);
            scpiExtender.SetScpiAlias(rbwMode, "[:SENSe]:BWIDth[:RESolution]:SELect:AUTO[:STATe]", true, true);

            // rbw shape
            scpiExtender.SetScpiCommand(m_rtsaRbwShape, rtsaRbwShapeCommand);
            scpiExtender.SetScpiQuery(m_rtsaRbwShape, rtsaRbwShapeCommand);
            scpiExtender.SetScpiAlias(m_rtsaRbwShape, "[:SENSe]:BWIDth:SHAPe", true, true);
        }
    }
}
