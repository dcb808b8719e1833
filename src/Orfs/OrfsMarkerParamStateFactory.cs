/*
 * Builds the ORFS marker state by passing a twelve-marker layout, the RfEnvMod default trace and
 * the data handler to the common marker base. It then creates a twelve-element marker X
 * time/frequency array and three immediate actions (all off, peak maximum, peak minimum) that
 * forward to the handler. Their SCPI commands are bound under the measurement node and, when one
 * is given, an alias node. The nested providers step marker X by fractions of the dictionary's
 * "ActualSweepTime", looked up on first use and then cached.
 */
using System;
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.Orfs
{
    [DesignerCategory("")]
    public class OrfsMarkerParamStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// Shared by the base constructor, the X array size and the marker suffix in the SCPI
        /// paths, so all three stay in step.
        /// </summary>
        private const int MarkerCount = 12;

        const OrfsMeasurement.MarkerTrace DEFAULT_TRACE = OrfsMeasurement.MarkerTrace.RfEnvMod;

        private ImmediateAction m_markerMax;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerAllOff;
        private OrfsMarkerDataHandler m_dataHandler;
        private IDataDictionary m_dataDictionary;

        private ITimeFreqParameterArray m_markerXArrayTimeFreq;

        private string _measNode, _measAliasNode;


        public OrfsMarkerParamStateFactory(string measNode, string measAliasNode, OrfsMarkerDataHandler dataHandler, IDataDictionary dic)
            : base(measNode, MarkerCount, typeof(ExtendedDoubleParameterArray), typeof(ExtendedDoubleParameterArray), DEFAULT_TRACE, dataHandler)
        {
            m_dataHandler = dataHandler;

            m_dataDictionary = dic;

            _measNode = measNode;
            _measAliasNode = measAliasNode;

            // Runs last because it reads m_dataHandler, m_dataDictionary and both node strings,
            // which must already be assigned.
            CreateDataObjects();
        }


        private void CreateDataObjects()
        {
            m_markerXArrayTimeFreq = new TimeFreqParameterArray();
            m_markerXArrayTimeFreq.DefaultValue = 0;
            m_markerXArrayTimeFreq.Key = "MarkerXTimeFreq";
            m_markerXArrayTimeFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllSettingsOnly;
            // Size is set before the loop so that indexes 0 to MarkerCount - 1 exist when each
            // element is configured.
            m_markerXArrayTimeFreq.Size = MarkerCount;

            for (int i = 0; i < MarkerCount; ++i)
            {
                m_markerXArrayTimeFreq[i].Key = GetMarkerParamElementKey(i);

                m_markerXArrayTimeFreq[i].DisplayName = GetNormalMarkerDisplayName(i);
                m_markerXArrayTimeFreq[i].FormatString = "{0:A7}s";
                m_markerXArrayTimeFreq[i].NanAllowed = true;
                // NaN, allowed by the line above, is the starting X for every marker rather than a
                // numeric position.
                m_markerXArrayTimeFreq[i].DefaultValue = double.NaN;
                m_markerXArrayTimeFreq[i].Value = double.NaN;
                m_markerXArrayTimeFreq[i].MaxValue = double.MaxValue;
                m_markerXArrayTimeFreq[i].MinValue = double.MinValue;
                m_markerXArrayTimeFreq[i].AllowReentrantCalls = true;
                m_markerXArrayTimeFreq[i].RpgTicksPerRevolution = 160;

                // Each element gets its own provider pair, but all of them read the same
                // dictionary.
                m_markerXArrayTimeFreq[i].StepProvider = new OrfsMarkerXTimeDomainStepProvider(m_dataDictionary);
                m_markerXArrayTimeFreq[i].RpgProvider = new OrfsMarkerXTimeDomainRpgProvider(m_dataDictionary);

                // Times are formatted with nine fixed digits and frequencies with none.
                m_markerXArrayTimeFreq[i].TimeAccuracy= Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(9);
                m_markerXArrayTimeFreq[i].FrequencyAccuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);

            }
            m_markerAllOff = new ImmediateAction();
            m_markerAllOff.CallbackDelegate = new Action(m_dataHandler.MarkerAllOff);
            m_dataDictionary.Add("AllOffAction", m_markerAllOff);

            m_markerMax = new ImmediateAction();
            m_markerMax.IsArray = true;
            m_markerMax.CallbackDelegate = new Action<int>(m_dataHandler.SearchMaxPeak);
            m_dataDictionary.Add("PeakSearchAction", m_markerMax);
            

            m_markerMin = new ImmediateAction();
            m_markerMin.IsArray = true;
            m_markerMin.CallbackDelegate = new Action<int>(m_dataHandler.SearchMinPeak);

            // Runs after all three actions exist, since SetScpiCommand is passed the action
            // fields, which would still be null earlier.
            SetLocalMarkerScpiCommands(_measNode);

            // With a null alias only the primary node gets commands; otherwise the alias gets
            // these local commands plus the base class's marker commands for MarkerCount markers.
            if (_measAliasNode != null)
            {
                SetLocalMarkerScpiCommands(_measAliasNode);
                SetScpiCommands(_measAliasNode, MarkerCount);
            }
        }

        private void SetLocalMarkerScpiCommands(string measNode)
        {
            const int _markerCount = MarkerCount;
            var calcNode = ":CALCulate:";
            var markerAllOff = ":MARKer<>:AOFF";
            // For node N this yields ":CALCulate:N:MARKer<12>:MAXimum", while the all-off path
            // keeps an empty "<>".
            var markerMax = ":MARKer<" + _markerCount + ">:MAXimum";
            var markerMin = ":MARKer<" + _markerCount + ">:MINimum";
            SetScpiCommand(m_markerAllOff, calcNode + measNode + markerAllOff);
            SetScpiCommand(m_markerMax, calcNode + measNode + markerMax);
            SetScpiCommand(m_markerMin, calcNode + measNode + markerMin);
     
        }
        [DesignerCategory("")]
        public class OrfsMarkerXTimeDomainStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            ITimeParameter m_sweepTime;
            IDataDictionary m_data;

            public OrfsMarkerXTimeDomainStepProvider(IDataDictionary dic)
            {
                m_data = dic;
            }

            /// <summary>
            /// Returns the next available step value for spinbox.
            /// </summary>
            /// <param name="currentValue">The current value</param>
            /// <param name="stepCount">The number of steps to increment.  </param>
            /// <returns>Calculated next value</returns>
            public double GetNextValue(double currentValue, int stepCount)
            {
                // The sweep time parameter is fetched once and reused on later calls.
                if (m_sweepTime == null)
                {
                    m_sweepTime = DDUtil.NullCheck(m_data, "ActualSweepTime") as ITimeParameter;
                }

                // One step is a tenth of the sweep time, so with a 0.01 s sweep and stepCount 2
                // the marker moves from currentValue by 0.002 s; a negative count moves it back.
                return currentValue + (m_sweepTime.Value / 10) * stepCount; 
            }
        }

        [DesignerCategory("")]
        public class OrfsMarkerXTimeDomainRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            ITimeParameter m_sweepTime;
            IDataDictionary m_data;

            public OrfsMarkerXTimeDomainRpgProvider(IDataDictionary dic)
            {
                m_data = dic;
            }

            /// <summary>
            /// Returns the next available step value for RPG spinbox.
            /// </summary>
            /// <param name="currentValue">The current value</param>
            /// <param name="ticks">The number of rpg ticks </param>
            /// <returns>Calculated next RPG value</returns>
            public double GetNextValue(double currentValue, int ticks)
            {
                if (m_sweepTime == null)
                {
                    m_sweepTime = DDUtil.NullCheck(m_data, "ActualSweepTime") as ITimeParameter;
                }

                // One tick is a thousandth of the sweep time, so with a 0.01 s sweep each tick
                // moves 1e-5 s and a full 160-tick revolution moves 0.0016 s, 16% of the sweep.
                return currentValue + (m_sweepTime.Value / 1000) * ticks;
            }
        }
    }
}
