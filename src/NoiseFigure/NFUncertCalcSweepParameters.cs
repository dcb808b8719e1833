using System;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Encapsulates sweep related parameters for uncertainty calculation.
    /// </summary>
    public class NFUncertCalcSweepParameters : IUncertCalcSweepParameters
    {
        IUncertCalcParameters m_Parameters;
        IUncertCalcSweepDutParameterGroup m_SweepDutParams;

        Keysight.SA.Data.IDoubleParameter m_SweepValue;
        Keysight.SA.Data.IDoubleParameter m_SweepLower;
        Keysight.SA.Data.IDoubleParameter m_SweepUpper;
        Keysight.SA.Data.IIntParameter m_SweepPoints;
        Keysight.SA.Data.IEnumParameter m_SweepParamType;

        IUncertCalcSweepParamUpperLowerResolver m_UpperLowerResolver;

        /// <summary>
        /// Event raised whenver the parameter data changes
        /// </summary>
        public event EventHandler ParameterChanged;

        /// <summary>
        /// Sweep parameter group for device-under-test values.
        /// </summary>
        public IUncertCalcDutParameterGroup DUT { get { return m_SweepDutParams; } set { /* Not supported, everything via ctor */ } }

        /// <summary>
        /// Sweep parameter group for noise source values.
        /// Only sweeping of DUT params is currently suppported, so this is retrieved from the non-sweep helper group.
        /// </summary>
        public IUncertCalcNSParameterGroup NoiseSource { get { return m_Parameters.NoiseSource; } set { /* Not supported, everything via ctor */ } }

        /// <summary>
        /// Sweep parameter group for instrument values.
        /// Only sweeping of DUT params is currently suppported, so this is retrieved from the non-sweep helper group.
        /// </summary>
        public IUncertCalcInstParameterGroup Instrument { get { return m_Parameters.Instrument; } set { /* Not supported, everything via ctor */ } }

        /// <summary>
        /// Sweep parameter group for external preamp values.
        /// Sweeping of DUT params is currently suppported, so this is retrieved from the non-sweep helper group.
        /// </summary>
        public IUncertCalcExtPreampParameterGroup ExtPreamp { get { return m_Parameters.ExtPreamp; } set { /* Not supported, everything via ctor */ } }

        /// <summary>
        /// Sweep parameters - sweep points
        /// </summary>
        public Keysight.SA.Data.IIntParameter Points { get { return m_SweepPoints; } }

        /// <summary>
        /// Sweep parameter - which param we're sweeping
        /// </summary>
        public Keysight.SA.Data.IEnumParameter SweepParamType { get { return m_SweepParamType; } }

        /// <summary>
        ///  Sweep parameter - Lower sweep limit value
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter Lower { get { return m_SweepLower; } }
        /// <summary>
        /// /// Sweep parameter - Upper sweep limit value
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter Upper { get { return m_SweepUpper; } }

        /// <summary>
        /// Initializes an instance of the <see cref="NFUncertCalcSweepParameters"/> class.
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="dut"></param>
        /// <param name="parameters"></param>
        public NFUncertCalcSweepParameters(BriroDor.InstInterfaces.IDataDictionary dic, IUncertCalcDutParameterGroup dut, IUncertCalcParameters parameters)
        {
            // This must be assigned before the DUT group is built and before ConnectEvents runs,
            // because both read m_Parameters.DUT.
            m_Parameters = parameters;

            // A group that can already sweep is reused as it is. Any other group is wrapped, so
            // the non-swept values still come from the non-sweep DUT group.
            if (dut is IUncertCalcSweepDutParameterGroup)
            {
                m_SweepDutParams = (IUncertCalcSweepDutParameterGroup)dut;
            }
            else
            {
                m_SweepDutParams = new NFUncertCalcSweepDutParameterGroup(dic, m_Parameters.DUT);
            }

            // The parameter objects have to be fetched before ConnectEvents, which skips any of
            // them that are still null.
            InitDataObject(dic);

            if (m_SweepParamType != null)
            {
                m_SweepDutParams.SweepParamType = (NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParamType.Value;
            }

            ConnectEvents();
        }

        void ConnectEvents()
        {
            if(m_SweepParamType != null)
            {
                m_SweepParamType.ValueChanged += new EventHandler(SweepParamTypeValueChanged);
            }

            // Points, lower and upper share one anonymous handler that only raises
            // ParameterChanged. Because it is anonymous, it cannot be unsubscribed later.
            EventHandler sweepParamChanged = delegate(object sender, EventArgs args)
            {
                OnParameterChanged();
            };

            if(m_SweepPoints != null)
            {
                m_SweepPoints.ValueChanged += sweepParamChanged;
            }

            if(m_SweepLower != null)
            {
                m_SweepLower.ValueChanged += sweepParamChanged;
            }

            if(m_SweepUpper != null)
            {
                m_SweepUpper.ValueChanged += sweepParamChanged;
            }

            // A DUT value change re-derives the limits only when that value is the one being
            // swept. These handlers cast m_SweepParamType.Value without a null check.
            if(m_Parameters.DUT != null)
            {
                m_Parameters.DUT.NF.ValueChanged += new EventHandler(NFValueChanged);
                m_Parameters.DUT.Gain.ValueChanged += new EventHandler(GainValueChanged);
                m_Parameters.DUT.InputMatch.ValueChanged += new EventHandler(InputMatchValueChanged);
                m_Parameters.DUT.OutputMatch.ValueChanged += new EventHandler(OutputMatchValueChanged);
            }
        }

        void OutputMatchValueChanged(object sender, EventArgs e)
        {
            if ((NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParamType.Value == NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch)
            {
                UpdateUpperLower(NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch);
            }
        }

        void InputMatchValueChanged(object sender, EventArgs e)
        {
            if ((NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParamType.Value == NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch)
            {
                UpdateUpperLower(NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch);
            }
        }

        void GainValueChanged(object sender, EventArgs e)
        {
            if ((NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParamType.Value == NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain)
            {
                UpdateUpperLower(NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain);
            }
        }

        void NFValueChanged(object sender, EventArgs e)
        {
            if ((NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParamType.Value == NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF)
            {
                UpdateUpperLower(NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF);
            }
        }

        /// <summary>
        /// The wrapped DUT group has to be told the new type before the limits are recomputed, so
        /// that NF, Gain and the other properties redirect to the right parameter.
        /// </summary>
        void SweepParamTypeValueChanged(object sender, EventArgs e)
        {
            var newVal = (NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParamType.Value;
            m_SweepDutParams.SweepParamType = newVal;
            // The limits are recomputed from the newly selected parameter's current DUT value.
            // Writing them may raise ParameterChanged through the lower and upper handlers before
            // the explicit call below.
            UpdateUpperLower(newVal);
            OnParameterChanged();
        }

        void InitDataObject(BriroDor.InstInterfaces.IDataDictionary dic)
        {
            // m_SweepValue is the same dictionary entry that the DUT sweep group exposes as the
            // swept parameter.
            m_SweepValue = dic.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.UncertaintyCalcSweepValue);
            m_SweepLower = dic.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.UncertaintyCalcSweepParamLower);
            m_SweepUpper = dic.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.UncertaintyCalcSweepParamUpper);
            m_SweepPoints = dic.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.UncertaintyCalcSweepPoints);
            m_SweepParamType = dic.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.UncertaintyCalcSweepParamType);
        }

        /// <summary>
        /// OnParameterChanged event
        /// </summary>
        protected virtual void OnParameterChanged()
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null delegate.
            EventHandler handler = ParameterChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resets the sweep values.
        /// </summary>
        public void Initialize()
        {
            // These are not supported as the sweep value is directly a file source DUT param
            // No initialize required
        }

        /// <summary>
        /// Update not used
        /// </summary>
        /// <param name="freq"></param>
        public void Update(double freq)
        {
            // These are not supported as the sweep value is directly a file source DUT param

            return;
        }

        /// <summary>
        /// Advances the sweep value 
        /// </summary>
        public void Next()
        {
            // The step spreads Points samples evenly across [Lower, Upper], with both ends
            // included. For example, Lower 1, Upper 3 and 5 points give a step of 0.5, which
            // yields 1, 1.5, 2, 2.5, 3. The step is negative when Lower is greater than Upper.
            double incremant = (m_SweepUpper.Value - m_SweepLower.Value) / (m_SweepPoints.Value - 1);

            // This test decides the direction of the sweep. It also decides what counts as being
            // before the start, so that the first call from below jumps to Lower plus one step.
            if (m_SweepLower.Value <= m_SweepUpper.Value)
            {
                if (m_SweepValue.Value < m_SweepLower.Value)
                {
                    m_SweepValue.Value = m_SweepLower.Value + incremant;
                }
                else
                {
                    m_SweepValue.Value += incremant;

                    // The value is clamped to Upper so that floating point drift cannot carry the
                    // last point past the limit. Further calls keep returning Upper.
                    if (m_SweepValue.Value > m_SweepUpper.Value)
                    {
                        m_SweepValue.Value = m_SweepUpper.Value;
                    }
                }
            }
            else
            {
                // On a descending sweep a value above Lower has not started yet. The step is
                // negative, so adding it moves toward Upper.
                if (m_SweepValue.Value > m_SweepLower.Value)
                {
                    m_SweepValue.Value = m_SweepLower.Value + incremant;
                }
                else
                {
                    m_SweepValue.Value += incremant;

                    if (m_SweepValue.Value < m_SweepUpper.Value)
                    {
                        m_SweepValue.Value = m_SweepUpper.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the sweep value back to its min value
        /// </summary>
        public void Reset()
        {
            // The sweep starts exactly at Lower. The first Next then adds one step, because the
            // value is no longer below Lower.
            m_SweepValue.Value = m_SweepLower.Value;
        }

        /// <summary>
        /// How to update the lower/upper sweep params when the user changes the selected one or modifies its value.
        /// </summary>
        public IUncertCalcSweepParamUpperLowerResolver UpperLowerResolver
        {
            get
            {
                return m_UpperLowerResolver;
            }
            set
            {
                m_UpperLowerResolver = value;
            }
        }
        void UpdateUpperLower(NoiseFigureEnums.UncertaintyCalcSweepParamType sweeepParamType)
        {
            // Any type that is not listed falls into the default branch and is treated as NF.
            double currValue = 0;

            switch (sweeepParamType)
            {
                default: // = case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF:
                    currValue = m_Parameters.DUT.NF.Value;
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain:
                    currValue = m_Parameters.DUT.Gain.Value;
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch:
                    currValue = m_Parameters.DUT.InputMatch.Value;
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch:
                    currValue = m_Parameters.DUT.OutputMatch.Value;
                    break;
            }

            if(m_UpperLowerResolver != null)
            {
                // This flag is set while the limits are written. The resolver's change handler
                // copies them into the per-parameter limits, but it does not mark them as user
                // overrides.
                m_UpperLowerResolver.ChangingSweepParam = true;  // defer
                // Lower is written before Upper. If the new Lower is above the old Upper, the
                // resolver's crossover check bumps Upper, and the next line then overwrites that
                // Upper.
                m_SweepLower.Value = m_UpperLowerResolver.GetLower(sweeepParamType, currValue);
                m_SweepUpper.Value = m_UpperLowerResolver.GetUpper(sweeepParamType, currValue);
                m_UpperLowerResolver.ChangingSweepParam = false;
            }
        }
    }
}
