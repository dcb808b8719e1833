/*
 * Sets up the averaging parameters for a measurement and registers their SCPI commands under a
 * measurement node. The constructor takes each parameter from the shared data dictionary when one
 * with the same key exists and otherwise creates a fresh one. Initialize then applies ranges,
 * defaults and current values to all of them. SetupScp registers the commands last, and for the
 * "TXPower" node it adds "BPOWer" aliases too.
 */
namespace BriroDor.Measurements.TxPower
{
    using Keysight.SA.Data;
    using BriroDor.Instrument.Shared;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using System.ComponentModel;

    [DesignerCategory("")]
    public class StateFactoryAverage : StateFactoryBase
    {
        #region Protected members
        /// <summary>
        /// These fields may refer to parameters owned by the shared dictionary, so changes made
        /// here are seen by other users of that entry.
        /// </summary>
        protected IExpRepeatParameter m_averageMode;
        protected IBooleanParameter m_averageState;
        protected IIntParameter m_averageNumber;
        protected IIntParameter m_averageCounter;
        #endregion

        #region Public methods

        public StateFactoryAverage(IDataDictionary data, string measNode)
            : base("StateFactoryAverage")
        {
            // Reusing an existing entry lets this factory share one parameter with other code that
            // already registered the key.
            if (data.Contains("Average Counter"))
            {
                m_averageCounter = data["Average Counter"] as IIntParameter;
            }
            else
            {
                m_averageCounter = new IntParameter();
                m_averageCounter.Key = "Average Counter";
            }

            if (data.Contains("Average Number"))
            {
                m_averageNumber = data["Average Number"] as IIntParameter;
            }
            else
            {
                m_averageNumber = new IntParameter();
                m_averageNumber.Key = "Average Number";
            }

            if (data.Contains("Average Mode"))
            {
                m_averageMode = data["Average Mode"] as IExpRepeatParameter;
            }
            else
            {
                m_averageMode = new ExpRepeatParameter();
                m_averageMode.Key = "Average Mode";
            }

            if (data.Contains("Average State"))
            {
                m_averageState = data["Average State"] as IBooleanParameter;

            }
            else
            {
                m_averageState = new BooleanParameter();
                m_averageState.Key = "Average State";
            }

            // Initialize must run before SetupScp because it creates m_AverageType, which SetupScp
            // registers; in the other order that field would still be null.
            Initialize();
            SetupScp(measNode);
        }

        /// <summary>
        /// Unlike the other four parameters, this one is never taken from the data dictionary;
        /// Initialize always creates a new one.
        /// </summary>
        private IEnumParameter m_AverageType;
        #endregion

        /// <summary>
        /// Sets ranges, defaults and current values, and this also overwrites any values on
        /// parameters that came from the dictionary.
        /// </summary>
        private void Initialize()
        {
            // Average Counter
            m_averageCounter.FormatString = "{0:A4}";
            m_averageCounter.FormattedValue = "1"; // default Avg display. Before run and when retrieved from memory.
            // The counter range is 0 to 100000 and it starts at 1; SaveRecallType.Ignored keeps it
            // out of saved state.
            m_averageCounter.MaxValue = 100000;
            m_averageCounter.MinValue = 0;
            m_averageCounter.DefaultValue = 1;
            m_averageCounter.Value = 1;
            m_averageCounter.SaveRecallType = SaveRecallType.Ignored;

            m_averageNumber.FormatString = "{0:G}"; // Default formatter (use NumberFormatRounding)
            // The average number is limited to 1 through 10000 and starts at its default of 50.
            m_averageNumber.MaxValue = 10000;
            m_averageNumber.MinValue = 1;
            m_averageNumber.DisplayName = "Avg Number";
            m_averageNumber.DefaultValue = 50;
            m_averageNumber.Value = m_averageNumber.DefaultValue;
            m_averageNumber.SaveRecallType = SaveRecallType.Ignored;

            m_averageState.FormatProvider = null;
            m_averageState.FormatString = null;
            m_averageState.FormattedValue = "On";
            m_averageState.WrapAround = true;
            m_averageState.DefaultValue = true;
            m_averageState.Value = m_averageState.DefaultValue;
            m_averageState.SaveRecallType = SaveRecallType.Ignored;

            m_averageMode.FormatProvider = null;
            m_averageMode.FormatString = "";
            m_averageMode.FormattedValue = "Exponential";
            m_averageMode.WrapAround = true;
            m_averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
            m_averageMode.Value = m_averageMode.DefaultValue;
            m_averageMode.SaveRecallType = SaveRecallType.Ignored;

            m_AverageType = new EnumParameter<AverageTypeTxp>();
            m_AverageType.Key = "Average Type Txp";
            m_AverageType.DefaultValue = AverageTypeTxp.Rms;
            m_AverageType.Value = m_AverageType.DefaultValue;
        }

        /// <summary>
        /// For node "TXPower" the count command becomes "[:SENSe]:TXPower:AVERage:COUNt".
        /// </summary>
        private void SetupScp(string node)
        {
            string back = "[:SENSe]:" + node;
            SetScpiCommand(m_averageMode, back + ":AVERage:TCONtrol");
            SetScpiCommand(m_averageState, back + ":AVERage[:STATe]");
            SetScpiCommand(m_averageNumber, back + ":AVERage:COUNt");
            SetScpiCommand(m_AverageType, back + ":AVERage:TYPE");


            // Only the "TXPower" node also answers to the BPOWer forms, so
            // "[:SENSe]:BPOWer:AVERage:COUNt" reaches the same average number parameter.
            if(node == "TXPower")
            {
                const string alias = "[:SENSe]:BPOWer:AVERage";

                _scpiExtender.SetScpiAlias(m_averageMode, alias + ":TCONtrol", true, true);
                _scpiExtender.SetScpiAlias(m_averageState, alias + "[:STATe]", true, true);
                _scpiExtender.SetScpiAlias(m_averageNumber, alias + ":COUNt", true, true);
                _scpiExtender.SetScpiAlias(m_AverageType, alias + ":TYPE", true, true);
            }
        }
    }
}
