/*
 * Creates the phase noise optimization state: an integer option level, its auto flag, and a
 * GUI-only balance-low flag. The constructor stores its inputs, then InitializeComponent builds
 * the parameters and ConfigureComponent renames the two SCPI-visible ones and binds their SCPI
 * paths. That order is required because ConfigureComponent dereferences fields set by
 * InitializeComponent. The option's upper limit and the balance flag's default both depend on
 * whether the platform's LO mapping reports spur avoidance.
 */
namespace BriroDor.Measurements
{
    using System.Collections;
    using System.ComponentModel;
    using Agilent.Physics;
    using BriroDor.PlatformDatabase;
    using BriroDor.Types;
    using BriroDor.Application;
    using BriroDor.Physics;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using BriroDor.Application.ResourceCatalog.files;

    /// <summary>
    /// Summary description for Options
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // Represses the Visual Studio Designer
    public class PhaseNoiseOptionStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Option level range is 1 to 3, or 1 to 5 when the LO mapping has spur avoidance. It
        /// starts at 3 in both cases.
        /// </summary>
        private IIntParameter m_phNoiseOpt;
        private IBooleanParameter m_phNoiseOptAuto;
        private IBooleanParameter m_phaseNoiseOptionBalanceLow;
        private IDataDictionary m_data;
        /// <summary>
        /// This flag only has an effect when spur avoidance is present. Otherwise the balance-low
        /// default stays false.
        /// </summary>
        private bool m_usePhaseNoiseBalanceLow;

        /// <summary>
        /// With null data there is no LO mapping, so the option tops out at 3 and balance low is
        /// off. A null SCPI node selects the generic command paths.
        /// </summary>
        public PhaseNoiseOptionStateFactory()
            : this(null, null, false)
        { }

        /// <summary>
        /// Create the phase noise optimization state variables.
        /// </summary>
        public PhaseNoiseOptionStateFactory(IDataDictionary data, string measScpiNode, bool usePhaseNoiseBalanceLow = false)
            : base("PhaseNoiseOptionStateFactory")
        {
            m_data = data;
            m_usePhaseNoiseBalanceLow = usePhaseNoiseBalanceLow;
            InitializeComponent();
            ConfigureComponent(measScpiNode);
        }

        #region InitializeComponent
        /// <summary>
        /// Creates the phase noise option state variables.
        /// </summary>
        private void InitializeComponent()
        {
            var platformDb = m_data?.SafeGet<Hashtable>("PlatformDatabase");
            var loMapping = platformDb?["LOMapping"] as ILoMapping;
            bool hasSpurAvoidance = loMapping != null && loMapping.HasSpurAvoidance;
            //
            // m_phNoiseOpt
            // 
            this.m_phNoiseOpt = new IntParameter()
            {
                CustomerVisible = true,
                DefaultValue = 3,
                DisabledErrorMessage = "",
                DisplayName = "",
                EntryQuantizer = null,
                FormatString = "{0:D}",
                FormattedValue = "3",
                Key = "m_phNoiseOpt",
                // Determine the max phase noise option from the LO mapping
                MaxValue = (hasSpurAvoidance) ? 5 : 3, 
                MinValue = 1, 
                SaveRecallType = SaveRecallType.FrameworkOnly,
                Value = 3, };
            this._scpiExtender.SetScpiCommand(this.m_phNoiseOpt);
            this._scpiExtender.SetScpiQuery(this.m_phNoiseOpt);


            // 
            // m_phNoiseOptAuto
            // 
            this.m_phNoiseOptAuto = new BooleanParameter
            {
                DefaultValue = true,
				CustomerVisible = true,
                DisabledErrorMessage = "",
                DisplayName = "",
                FormatProvider = null,
                FormattedValue = "On",
                Key = "m_phNoiseOptAuto",
                SaveRecallType = SaveRecallType.FrameworkOnly,
                Value = true,
                WrapAround = true,
            };
            this._scpiExtender.SetScpiCommand(this.m_phNoiseOptAuto);
            this._scpiExtender.SetScpiQuery(this.m_phNoiseOptAuto);

            // 
            // m_phaseNoiseOptionBalanceLow
            // 
            this.m_phaseNoiseOptionBalanceLow = new BooleanParameter
            {
                Key = "Phase Noise Option Balance Low",
                DefaultValue = hasSpurAvoidance && m_usePhaseNoiseBalanceLow, //this is balancing the LO start high or low for farther out IF spurs

                SaveRecallType = SaveRecallType.GuiOnly,
            };
            this.m_phaseNoiseOptionBalanceLow.Value = this.m_phaseNoiseOptionBalanceLow.DefaultValue;
        }
        #endregion

        /// <summary>
        /// SCPI paths are bound only when phase noise optimization is available or can be upgraded.
        /// A null or empty node gives the generic path. Otherwise the node is inserted after SENSe,
        /// so "ACP" yields "[:SENSe]:ACP:FREQuency:SYNThesis[:STATe]".
        /// </summary>
        private void ConfigureComponent(string measScpiNode)
        {
            // This replaces the key "m_phNoiseOpt" that InitializeComponent assigned.
            m_phNoiseOpt.Key = "Phase Noise Opt";
            m_phNoiseOpt.SaveRecallType = SaveRecallType.FrameworkOnly;
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
            {
                if (measScpiNode == null || measScpiNode == "")
                {
                    this.SetScpiCommand(m_phNoiseOpt, "[:SENSe]:FREQuency:SYNThesis[:STATe]");
                }
                else
                {
                    this.SetScpiCommand(m_phNoiseOpt, $@"[:SENSe]:{measScpiNode}:FREQuency:SYNThesis[:STATe]");
                }
            }

            m_phNoiseOptAuto.Key = "Phase Noise Opt Auto";
            m_phNoiseOptAuto.SaveRecallType = SaveRecallType.FrameworkOnly;
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
            {
                if (measScpiNode == null || measScpiNode == "")
                {
                    this.SetScpiCommand(m_phNoiseOptAuto, "[:SENSe]:FREQuency:SYNThesis:AUTO[:STATe]");
                }
                else
                {
                    this.SetScpiCommand(m_phNoiseOptAuto, $@"[:SENSe]:{measScpiNode}:FREQuency:SYNThesis:AUTO[:STATe]");
                }
            }
        }
    }
}
