/*
 * Builds the averaging settings for a measurement: mode, on/off state, average count and a running
 * counter. Each of the four is taken from the given dictionary when an entry with its key exists.
 * Otherwise a new parameter is created with that key, and this constructor does not add it to the
 * dictionary. All four are then reset to fixed defaults. Only mode, state and count are bound to
 * SCPI commands, under the measurement node and again under the alias node when one is given.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Device;
using Keysight.SA.Data;
using System.ComponentModel;


namespace BriroDor.Measurements.TxSpur
{
    [DesignerCategory("")]
    public class AverageStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Each field either points at an object shared through the parent dictionary or at a local
        /// one, so a change made through it is seen by every other holder of that dictionary entry.
        /// </summary>
        protected IExpRepeatParameter m_averageMode;
        protected IBooleanParameter m_averageState;
        protected IIntParameter m_averageNumber;
        protected IIntParameter m_averageCounter;

        /// <summary>
        /// A dictionary entry must implement the interface its field expects; if it does not, the
        /// `as` cast leaves the field null and Initialize throws on its first property write.
        /// </summary>
        public AverageStateFactory(InstInterfaces.IDataDictionary parent,string measNode, string aliasNode = null) : base("AverageStateFactory")
        {
            if (parent.Contains("Average Counter"))
            {
                m_averageCounter = parent["Average Counter"] as IIntParameter;
            }
            else
            {
                m_averageCounter = (IIntParameter)new IntParameter();
                m_averageCounter.Key = "Average Counter";
            }
            if (parent.Contains("Average Number"))
            {
                m_averageNumber = parent["Average Number"] as IIntParameter;
            }
            else
            {
                m_averageNumber = (IIntParameter)new IntParameter();
                m_averageNumber.Key = "Average Number";
            }
            if (parent.Contains("Average Mode"))
            {
                m_averageMode = parent["Average Mode"] as IExpRepeatParameter;
            }
            else
            {
                m_averageMode = new ExpRepeatParameter();
                m_averageMode.Key = "Average Mode";
            }
            if (parent.Contains("Average State"))
            {
                m_averageState = parent["Average State"] as IBooleanParameter;
            }
            else
            {
                m_averageState = (IBooleanParameter)new BooleanParameter();
                m_averageState.Key = "Average State";
            }
            // Runs for reused entries as well, so any value already stored in the parent
            // dictionary is overwritten with the defaults below.
            Initialize();
            SetupScpiCommand(measNode);
            if (aliasNode != null)
                SetupScpiCommand(aliasNode);
        }

        private void Initialize()
        {
            // The counter allows 0 to 100000 and starts at 1, while the average number allows 1 to
            // 10000 and starts at 30.
            m_averageCounter.FormatString = "{0:A4}";
            m_averageCounter.FormattedValue = "1";
            m_averageCounter.MaxValue = 100000;
            m_averageCounter.MinValue = 0;
            m_averageCounter.DefaultValue = 1;
            m_averageCounter.Value = 1;
            // Every parameter here is marked NoSaveRecall, so none of the averaging settings take
            // part in save and recall.
            m_averageCounter.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            m_averageNumber.FormatString = "{0:G}";
            m_averageNumber.MaxValue = 10000;
            m_averageNumber.MinValue = 1;
            m_averageNumber.DefaultValue = 30;
            m_averageNumber.Value = 30;
            m_averageNumber.DisplayName = "Avg/Hold Number";
            m_averageNumber.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            m_averageState.FormatProvider = null;
            m_averageState.FormatString = null;
            m_averageState.FormattedValue = "On";
            m_averageState.WrapAround = true;
            m_averageState.DefaultValue = true;
            m_averageState.Value = true;
            m_averageState.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            m_averageMode.FormatProvider = null;
            m_averageMode.FormatString = "";
            m_averageMode.FormattedValue = "Exponential";
            m_averageMode.WrapAround = true;
            m_averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
            m_averageMode.Value = ExpRepeatParameter.ExpRepeat.Exponential;
            m_averageMode.SaveRecallType = SaveRecallTypes.NoSaveRecall;
        }

       
        /// <summary>
        /// Square brackets mark optional SCPI keywords; for node "X" the count command is
        /// "[:SENSe]:X:AVERage:COUNt", which accepts both ":SENS:X:AVER:COUN" and ":X:AVER:COUN".
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            string cmdNode = "[:SENSe]:"+node;
            SetScpiCommand(m_averageMode,cmdNode + ":AVERage:TCONtrol");
            SetScpiCommand(m_averageState,cmdNode + ":AVERage[:STATe]");
            // The average counter gets no command, so it is not reachable through SCPI.
            SetScpiCommand(m_averageNumber,cmdNode + ":AVERage:COUNt");
        }
       
    }
}
