/*
 * Sets up the spurious emission marker parameters on top of CommonMarkerStateFactory: the base
 * receives twelve markers, the amplitude and frequency array types, Trace01 and the data handler,
 * and this class adds an any-marker-on flag, a per-marker function-on array and a per-marker
 * continuous peak search array. InitializeComponent creates and sizes these objects;
 * ConfigureComponent then assigns their shared keys, binds continuous peak search to SCPI and
 * gives each marker X parameter knob and step providers that read that marker's range from the
 * data handler.
 */
namespace BriroDor.Measurements.SpuriousEmission
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Marker parameter state factory
    /// </summary>
    [DesignerCategory("")]
    public class SpuriousEmissionMarkerStateFactory : CommonMarkerStateFactory
    {
        #region public members/interface
        /// <summary>
        /// Trace choices for a marker, Trace01 through Trace20; Trace01 is the value passed to the
        /// base.
        /// </summary>
        public enum MarkerTraceEnum
        {
            Trace01,
            Trace02,
            Trace03,
            Trace04,
            Trace05,
            Trace06,
            Trace07,
            Trace08,
            Trace09,
            Trace10,
            Trace11,
            Trace12,
            Trace13,
            Trace14,
            Trace15,
            Trace16,
            Trace17,
            Trace18,
            Trace19,
            Trace20,
        }

        /// <summary>
        /// number of markers
        /// </summary>
        public static readonly int c_NumberOfMarkers = 12;
        #endregion

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        [SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
        public SpuriousEmissionMarkerStateFactory(
            string scpiNode,
            SpuriousEmissionMarkerDataHandler dataHandler,
            IDataDictionary data)
            : base(scpiNode, c_NumberOfMarkers,
            typeof(ExtendedAmplitudeParameterArray),
            typeof(ExtendedFrequencyParameterArray),
            MarkerTraceEnum.Trace01,
            dataHandler,
            data)
        {
            // ConfigureComponent relies on the arrays created and sized here, so it must come
            // second.
            InitializeComponent();
            ConfigureComponent(dataHandler, data);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_isAnyMarkerOn = new BooleanParameter();
            m_isMarkerFctnOnArray = new BooleanParameterArray();
            m_ContinuousPeakSearch = new BooleanParameterArray();

            ((IScpiFactoryObject)m_isAnyMarkerOn).CustomerVisible = true;
            ((IScpiFactoryObject)m_isAnyMarkerOn).DisabledErrorMessage = "";
            ((IDataObject)m_isAnyMarkerOn).DisplayName = "";
            ((IDataObject)m_isAnyMarkerOn).FormatProvider = null;
            ((IParameter)m_isAnyMarkerOn).FormattedValue = "Off";
            ((ISetting)m_isAnyMarkerOn).Key = "m_isAnyMarkerOn";
            ((ISetting)m_isAnyMarkerOn).SaveRecallType = 22;
            _scpiExtender.SetScpiCommand((IParameter)m_isAnyMarkerOn, null);
            _scpiExtender.SetScpiQuery((IParameter)m_isAnyMarkerOn, null);
            ((IParameter<bool>)m_isAnyMarkerOn).Value = false;
            ((IWrapAround)m_isAnyMarkerOn).WrapAround = true;
            _scpiExtender.SetArrayScpiCommand((IParameterArray)m_isMarkerFctnOnArray, null, false);
            _scpiExtender.SetArrayScpiQuery((IParameterArray)m_isMarkerFctnOnArray, null, false);
            ((IScpiFactoryObject)m_isMarkerFctnOnArray).CustomerVisible = true;
            ((IParameterArray<bool>)m_isMarkerFctnOnArray).DefaultValue = false;
            ((IScpiFactoryObject)m_isMarkerFctnOnArray).DisabledErrorMessage = "";
            ((ISetting)m_isMarkerFctnOnArray).Key = "m_isMarkerFctnOnArray";
            ((ISetting)m_isMarkerFctnOnArray).SaveRecallType = 22;
            ((IParameterArray)m_isMarkerFctnOnArray).Size =12;
            _scpiExtender.SetArrayScpiCommand((IParameterArray)m_ContinuousPeakSearch, null, false);
            _scpiExtender.SetArrayScpiQuery((IParameterArray)m_ContinuousPeakSearch, null, false);
            ((IScpiFactoryObject)m_ContinuousPeakSearch).CustomerVisible = true;
            ((IParameterArray<bool>)m_ContinuousPeakSearch).DefaultValue = false;
            ((IScpiFactoryObject)m_ContinuousPeakSearch).DisabledErrorMessage = "";
            ((ISetting)m_ContinuousPeakSearch).Key = "m_ContinuousPeakSearch";
            ((ISetting)m_ContinuousPeakSearch).SaveRecallType = 22;
            ((IParameterArray)m_ContinuousPeakSearch).Size = 12;
        }

        /// <summary>
        /// This method includes the custom (hand written) component configuration code.
        /// </summary>
        /// <param name="data"></param>
        private void ConfigureComponent(SpuriousEmissionMarkerDataHandler dataHandler, IDataDictionary data)
        {

            ((ISetting)m_isAnyMarkerOn).Key = SpuriousEmissionNameStrings.IsAnyMarkerOn;
            ((ISetting)m_isAnyMarkerOn).SaveRecallType = 22;
            ((ISetting)m_isMarkerFctnOnArray).Key = SpuriousEmissionNameStrings.IsMarkerFctnOnArray;
            ((ISetting)m_isMarkerFctnOnArray).SaveRecallType = 22;
            ((ISetting)m_ContinuousPeakSearch).Key = SpuriousEmissionNameStrings.ContinuousPeakSearch;
            ((ISetting)m_ContinuousPeakSearch).SaveRecallType = 0;

            SetScpiCommand(m_ContinuousPeakSearch, ":CALCulate:SPURious:MARKer<12>:CPEak[:STATe]", true, true, false);

            // The loop runs to c_NumberOfMarkers but indexes arrays whose Size is the literal 12,
            // so the two must stay equal.
            for (int i = 0; i < c_NumberOfMarkers; i++)
            {
                ((IParameter<bool>)m_ContinuousPeakSearch[i]).DefaultValue = false;
                ((IParameter<bool>)m_ContinuousPeakSearch[i]).Value = false;
                // Example: a marker range of 1 GHz to 2 GHz with 1001 range points moves the knob
                // 1 MHz per tick, span/(points-1), while the step provider moves 100 MHz, span/10.
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(i, dataHandler, data);
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(i, dataHandler);
            }

        }

        #region member data

        private BooleanParameter m_isAnyMarkerOn;
        private BooleanParameterArray m_isMarkerFctnOnArray;
        private BooleanParameterArray m_ContinuousPeakSearch;

        #endregion
    }
}
