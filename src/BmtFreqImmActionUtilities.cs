/*
 * Registers six SCPI immediate actions that each copy one BMT frequency into the Center Frequency
 * parameter. Three use the ARFCn node and three use the RFCHannel node as aliases. The constructor
 * fetches both parameters from the data dictionary and wraps them in one BmtFreqImmActions
 * instance. It then creates and registers each action, and finally InitializeImmediateAction binds
 * every action's callback to that shared instance. Only the three ARFCn actions are exposed as
 * properties.
 */
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Encapsulates the functionality of "set center frequency to bmt frequency"
    /// and builds the ImmediateActionSpecs
    /// </summary>
    public class BmtFreqImmActionUtilities
    {
        private IFrequencyParameter m_centerFrequency;
        private IDoubleParameterArray m_bmtFrequencyArray;
        /// <summary>
        /// The single shared target of all six callbacks, so every action reads and writes the same
        /// two parameter objects fetched in the constructor.
        /// </summary>
        private BmtFreqImmActions m_bmtFreqImmActions;

        private ImmediateAction m_bmtFreqBottom;
        /// <summary>
        /// set center frequency equal to bmt frequency bottom.
        /// "[:SENSe]:CHANnel:ARFCn:BOTTom"
        /// </summary>
        public ImmediateAction BmtFreqBottom
        {
          get
          {
              return m_bmtFreqBottom;
          }
          private set
          {
              m_bmtFreqBottom = value;
          }
        }

        private ImmediateAction m_bmtFreqMiddle;
        /// <summary>
        /// set center frequency equal to bmt frequency middle.
        /// "[:SENSe]:CHANnel:ARFCn:MIDDle"
        /// </summary>
        public ImmediateAction BmtFreqMiddle
        {
            get
            {
                return m_bmtFreqMiddle;
            }
            private set
            {
                m_bmtFreqMiddle = value;
            }
        }

        private ImmediateAction m_bmtFreqTop;
        /// <summary>
        /// set center frequency equal to bmt frequency top.
        /// "[:SENSe]:CHANnel:ARFCn:TOP"
        /// </summary>
        public ImmediateAction BmtFreqTop
        {
            get
            {
                return m_bmtFreqTop;
            }
            private set
            {
                m_bmtFreqTop = value;
            }
        }

        /// <summary>
        /// The paths are joined at compile time, so BmtFrequencyBottom is
        /// "[:SENSe]:CHANnel:ARFCn:BOTTom". Each alias differs only by using :RFCHannel in place of
        /// :ARFCn.
        /// </summary>
        internal class ScpiStrings
        {
          private const string nodeSense = "[:SENSe]";
          private const string nodeChannel = ":CHANnel";
          private const string nodeArfcn = ":ARFCn";
          private const string nodeRfChannel = ":RFCHannel";
          internal const string BmtFrequencyBottom = nodeSense + nodeChannel + nodeArfcn + ":BOTTom";
          internal const string BmtFrequencyMiddle = nodeSense + nodeChannel + nodeArfcn + ":MIDDle";
          internal const string BmtFrequencyTop = nodeSense + nodeChannel + nodeArfcn + ":TOP";
          internal const string BmtFrequencyBottomAlias = nodeSense + nodeChannel + nodeRfChannel + ":BOTTom";
          internal const string BmtFrequencyMiddleAlias = nodeSense + nodeChannel + nodeRfChannel + ":MIDDle";
          internal const string BmtFrequencyTopAlias = nodeSense + nodeChannel + nodeRfChannel + ":TOP";
        }

        /// <summary>
        /// The alias actions have no public properties. They exist only so the RFCHannel spellings
        /// reach the same behaviour as their ARFCn counterparts.
        /// </summary>
        private ImmediateAction m_bmtFreqBottomAlias;
        private ImmediateAction m_bmtFreqMiddleAlias;
        private ImmediateAction m_bmtFreqTopAlias;

        public BmtFreqImmActionUtilities(ScpiExtender scpiExtender, BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // The lookup keys must match the dictionary entry names exactly. Both results are
            // passed straight into BmtFreqImmActions without further checks.
            m_centerFrequency = dict.SafeGet<IFrequencyParameter>("Center Frequency");
            m_bmtFrequencyArray = dict.SafeGet<IDoubleParameterArray>("BmtFrequency");
            // Built before any action so that InitializeImmediateAction has an instance whose
            // methods it can bind.
            m_bmtFreqImmActions = new BmtFreqImmActions(m_centerFrequency, m_bmtFrequencyArray);

            //BmtFreqBottom
            m_bmtFreqBottom = new ImmediateAction();
            m_bmtFreqBottom.CustomerVisible = true;
            m_bmtFreqBottom.DisabledErrorMessage = "";
            m_bmtFreqBottom.IsArray = false;
            // The command is registered here, but the callback is attached later in
            // InitializeImmediateAction, after all six actions exist.
            scpiExtender.SetImmediateActionCommand(m_bmtFreqBottom, ScpiStrings.BmtFrequencyBottom);

            //BmtFreqMiddle
            m_bmtFreqMiddle = new ImmediateAction();
            m_bmtFreqMiddle.CustomerVisible = true;
            m_bmtFreqMiddle.DisabledErrorMessage = "";
            m_bmtFreqMiddle.IsArray = false;
            scpiExtender.SetImmediateActionCommand(m_bmtFreqMiddle, ScpiStrings.BmtFrequencyMiddle);

            //BmtFreqTop
            m_bmtFreqTop = new ImmediateAction();
            m_bmtFreqTop.CustomerVisible = true;
            m_bmtFreqTop.DisabledErrorMessage = "";
            m_bmtFreqTop.IsArray = false;
            scpiExtender.SetImmediateActionCommand(m_bmtFreqTop, ScpiStrings.BmtFrequencyTop);

            m_bmtFreqBottomAlias = new ImmediateAction();
            m_bmtFreqBottomAlias.CustomerVisible = true;
            m_bmtFreqBottomAlias.DisabledErrorMessage = "";
            m_bmtFreqBottomAlias.IsArray = false;
            scpiExtender.SetImmediateActionCommand(m_bmtFreqBottomAlias, ScpiStrings.BmtFrequencyBottomAlias);

            m_bmtFreqMiddleAlias = new ImmediateAction();
            m_bmtFreqMiddleAlias.CustomerVisible = true;
            m_bmtFreqMiddleAlias.DisabledErrorMessage = "";
            m_bmtFreqMiddleAlias.IsArray = false;
            scpiExtender.SetImmediateActionCommand(m_bmtFreqMiddleAlias, ScpiStrings.BmtFrequencyMiddleAlias);

            m_bmtFreqTopAlias = new ImmediateAction();
            m_bmtFreqTopAlias.CustomerVisible = true;
            m_bmtFreqTopAlias.DisabledErrorMessage = "";
            m_bmtFreqTopAlias.IsArray = false;
            scpiExtender.SetImmediateActionCommand(m_bmtFreqTopAlias, ScpiStrings.BmtFrequencyTopAlias);

            // Must run after all six actions are constructed, since it sets a member on each one
            // and would hit a null field if called earlier.
            InitializeImmediateAction();

        }

        /// <summary>
        /// Initializing all the immediate actions
        /// </summary>
        private void InitializeImmediateAction()
        {
            // Bottom, Middle and Top read BmtFrequency entries 0, 1 and 2 respectively, so the
            // array needs at least three entries when an action fires. The value is read at
            // invocation time, so the current BMT entry is used, not one captured during
            // construction.
            m_bmtFreqBottom.CallbackDelegate = new BmtImmediateDelegate(m_bmtFreqImmActions.SetBottomFrequencyToCenter);
            m_bmtFreqMiddle.CallbackDelegate = new BmtImmediateDelegate(m_bmtFreqImmActions.SetMiddleFrequencyToCenter);
            m_bmtFreqTop.CallbackDelegate = new BmtImmediateDelegate(m_bmtFreqImmActions.SetTopFrequencyToCenter);
            // Aliases bind the same methods as their primaries. For example, both ...:ARFCn:BOTTom
            // and ...:RFCHannel:BOTTom set the center frequency to entry 0.
            m_bmtFreqBottomAlias.CallbackDelegate = new BmtImmediateDelegate(m_bmtFreqImmActions.SetBottomFrequencyToCenter);
            m_bmtFreqMiddleAlias.CallbackDelegate = new BmtImmediateDelegate(m_bmtFreqImmActions.SetMiddleFrequencyToCenter);
            m_bmtFreqTopAlias.CallbackDelegate = new BmtImmediateDelegate(m_bmtFreqImmActions.SetTopFrequencyToCenter);
        }

        /// <summary>
        /// A parameterless, void signature matching the three BmtFreqImmActions setters, which lets
        /// them be wrapped as callbacks.
        /// </summary>
        private delegate void BmtImmediateDelegate();
    }
}
