/*
 * Builds the Y-axis amplitude settings of the spurious emission display: reference level, scale
 * per division, auto scaling, internal preamp state and band, and reference position. The
 * constructor runs InitializeComponent first for the designer defaults and then
 * ConfigureComponent, whose keys, accuracies, providers and SCPI bindings overwrite or extend
 * those defaults. The reference level's knob and step providers are given the data dictionary and
 * the key "YScalePerDiv", which ConfigureComponent also assigns to m_scaleDiv, so they are tied to
 * the scale-per-division setting through that string.
 */
namespace BriroDor.Measurements.SpuriousEmission
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.Application.ResourceCatalog.files.Common;
    using BriroDor.Types;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    /// Y scale amplitude parameter state factory
    /// </summary>
    [DesignerCategory("")]
    public class SpuriousEmissionAmptdYScaleParamStateFactory : StateFactoryBase
    {
        #region constructors/initializers

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="measMode"></param>
        [SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
        public SpuriousEmissionAmptdYScaleParamStateFactory( 
                IDataDictionary data,
                MeasMode measMode )
            : base( "SpuriousEmissionAmptdYScaleParamStateFactory" )
        {
            // InitializeComponent must run first because ConfigureComponent casts and reconfigures
            // the objects it creates; with the order swapped those fields would still be null.
            InitializeComponent();
            ConfigureComponent( data, measMode );

        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
        private void InitializeComponent()
        {
            m_refValue = new AmplitudeParameter();
            m_scaleDiv = new RelativeAmplitudeParameter();
            m_internalPreampState = new BooleanParameter();
            m_autoScaling = new BooleanParameter();

            ((IScpiFactoryObject)m_refValue).CustomerVisible = true;
            ((IScpiFactoryObject)m_refValue).DisabledErrorMessage = "";
            ((IDataObject)m_refValue).DisplayNameGetMethod = () => {
                return SoftpanelResources.RefValue;
                };
            ((IDynamicMinMax<double,IDoubleParameter>)m_refValue).DynamicMax = null;
            ((IDynamicMinMax<double,IDoubleParameter>)m_refValue).DynamicMin = null;
            ((INumericParameter)m_refValue).EntryQuantizer = null;
            ((IDataObject)m_refValue).FormatString = "{0:A5}dBm";
            ((IParameter)m_refValue).FormattedValue = "0.0000 dBm";
            ((IAmplitudeBaseParameter)m_refValue).InternalUnit = AntennaAmplitudeUnit.dBm;
            ((ISetting)m_refValue).Key = "m_refValue";
            ((INumericParameter<double>)m_refValue).MaxValue = 250D;
            ((INumericParameter<double>)m_refValue).MinValue = -250D;
            ((IFloatingPointParameter<double>)m_refValue).NanAllowed = false;
            _scpiExtender.SetScpiCommand( (IParameter)m_refValue, null );
            _scpiExtender.SetScpiQuery( (IParameter)m_refValue, null );

            ((IScpiFactoryObject)m_scaleDiv).CustomerVisible = true;
            ((IParameter<double>)m_scaleDiv).DefaultValue = 10D;
            ((IScpiFactoryObject)m_scaleDiv).DisabledErrorMessage = "";
            ((IDataObject)m_scaleDiv).DisplayNameGetMethod = () => {
            return SoftpanelResources.ScalePerDiv;
            };
            
            ((IDynamicMinMax<double,IDoubleParameter>)m_scaleDiv).DynamicMax = null;
            ((IDynamicMinMax<double,IDoubleParameter>)m_scaleDiv).DynamicMin = null;
            ((INumericParameter)m_scaleDiv).EntryQuantizer = null;
            ((IDataObject)m_scaleDiv).FormatString = "{0:A5}dB";
            ((IParameter)m_scaleDiv).FormattedValue = "10.000 dB";
            ((ISetting)m_scaleDiv).Key = "m_scaleDiv";
            ((INumericParameter<double>)m_scaleDiv).MaxValue = 20D;
            ((INumericParameter<double>)m_scaleDiv).MinValue = 0.1D;
            ((IFloatingPointParameter<double>)m_scaleDiv).NanAllowed = false;
            _scpiExtender.SetScpiCommand( (IParameter)m_scaleDiv, null );
            _scpiExtender.SetScpiQuery( (IParameter)m_scaleDiv, null );
            ((IParameter<double>)m_scaleDiv).Value = 10D;

            ((IScpiFactoryObject)m_internalPreampState).CustomerVisible = true;
            ((IScpiFactoryObject)m_internalPreampState).DisabledErrorMessage = "";
            ((IDataObject)m_internalPreampState).DisplayName = "";
            ((IDataObject)m_internalPreampState).FormatProvider = null;
            ((IParameter)m_internalPreampState).FormattedValue = "Off";
            ((ISetting)m_internalPreampState).Key = "m_internalPreampState";
            _scpiExtender.SetScpiCommand( (IParameter)m_internalPreampState, null );
            _scpiExtender.SetScpiQuery( (IParameter)m_internalPreampState, null );
            ((IParameter<bool>)m_internalPreampState).Value = false;
            ((IWrapAround)m_internalPreampState).WrapAround = true;

            ((IScpiFactoryObject)m_autoScaling).CustomerVisible = true;
            ((IParameter<bool>)m_autoScaling).DefaultValue = true;
            ((IScpiFactoryObject)m_autoScaling).DisabledErrorMessage = "";
            ((IDataObject)m_autoScaling).DisplayName = "";
            ((IDataObject)m_autoScaling).FormatProvider = null;
            ((IParameter)m_autoScaling).FormattedValue = "On";
            ((ISetting)m_autoScaling).Key = "m_refValueMode";
            _scpiExtender.SetScpiCommand( (IParameter)m_autoScaling, null );
            _scpiExtender.SetScpiQuery( (IParameter)m_autoScaling, null );
            ((IParameter<bool>)m_autoScaling).Value = true;
            ((IWrapAround)m_autoScaling).WrapAround = true;

        }

        #endregion
        /// <summary>
        /// This method includes the custom (hand written) component configuration code.
        /// </summary>
        /// <param name="data"></param>
        private void ConfigureComponent( 
                IDataDictionary data,
                MeasMode measMode )
        {
            ((IFloatingPointParameter<double>)m_refValue).Accuracy = AccuracyFactory.Fixed( 2 );
            ((IAmplitudeBaseParameter)m_refValue).AmplitudeUnit = new AmplitudeUnitParameter(null);
            ((IParameter<AntennaAmplitudeUnit>)((IAmplitudeBaseParameter)m_refValue).AmplitudeUnit).DefaultValue = 0;
            ((IParameter<AntennaAmplitudeUnit>)((IAmplitudeBaseParameter)m_refValue).AmplitudeUnit).Value = AntennaAmplitudeUnit.dBm;
            ((ISetting)m_refValue).Key = "YRefValue";
            ((INumericParameter)m_refValue).RpgProvider = new RefValueRpgProvider( data, "YScalePerDiv" );
            ((INumericParameter)m_refValue).StepProvider = new RefValueStepProvider( data, "YScalePerDiv" );
            ((ISetting)m_refValue).SaveRecallType = 22;
            // new scpi is applied to all modes
            SetScpiCommand( m_refValue, ":DISPlay:SPURious:VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel" );
            // The same reference level is also bound to the command path without VIEW1.
            SetScpiCommand(m_refValue, ":DISPlay:SPURious:WINDow:TRACe:Y[:SCALe]:RLEVel");

            // The SENSe power level command is attached to the reference level as an alias.
            SetScpiCommandAlias(m_refValue, "[:SENSe]:SPURious:POWer[:RF]:LEVel");

            ((IFloatingPointParameter<double>)m_scaleDiv).Accuracy = AccuracyFactory.Fixed( 1 );
            ((ISetting)m_scaleDiv).Key = "YScalePerDiv";
            ((INumericParameter)m_scaleDiv).RpgProvider = new LinearSequenceProvider( 1 );
            ((INumericParameter)m_scaleDiv).StepProvider = new ThreePPDStepProvider();
            ((ISetting)m_scaleDiv).SaveRecallType = 22;
            // Scale per division gets both the VIEW1 and the plain window path, as the reference
            // level does; its key must stay "YScalePerDiv" because the reference level providers
            // are built with that string.
            SetScpiCommand(m_scaleDiv, ":DISPlay:SPURious:VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_scaleDiv, ":DISPlay:SPURious:WINDow:TRACe:Y[:SCALe]:PDIVision");

            ((ISetting)m_internalPreampState).Key = "Internal Preamp";
            ((IScpiFactoryObject)m_internalPreampState).DisabledErrorMessage = ApplicationResourceHelper.GetMessage( CommonResources.DependentOptionNotAvailable );
            ((ISetting)m_internalPreampState).SaveRecallType = 22;
            // Without the internal preamp no SCPI command is bound; the
            // DependentOptionNotAvailable message set just above is the state's disabled error
            // message in either case.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreampState, ScpiStrings.SensPowRfGainStat );
            }
            // The band parameter is created here rather than in InitializeComponent, so all of its
            // setup lives in this method.
            m_internalPreampBand = new EnumParameter<PreampBand>(false, null);
            ((IDataObject)m_internalPreampBand).DefaultValue = PreampBand.Low;
            ((IWrapAround)m_internalPreampBand).WrapAround = true;
            ((ISetting)m_internalPreampBand).Key = "Internal Preamp Band";
            ((IScpiFactoryObject)m_internalPreampBand).CustomerVisible = true;
            ((IScpiFactoryObject)m_internalPreampBand).DisabledErrorMessage = "";
            ((IDataObject)m_internalPreampBand).FormatProvider = null;
            // Members
            m_internalPreampBand.Members.Add(EnumUtils.CreateEnumMemberInfo(PreampBand.Low, 1, true));
            // Low and High are registered with 1 and 2 as their second argument; Low is both the
            // default and the starting value.
            m_internalPreampBand.Members.Add(EnumUtils.CreateEnumMemberInfo(PreampBand.High, 2, true));
            ((IParameter)m_internalPreampBand).FormattedValue = "Low";
            ((ISetting)m_internalPreampBand).SaveRecallType = 22;
            ((IDataObject)m_internalPreampBand).Value = PreampBand.Low;
            // The band gets its SCPI command under the same preamp check as the state.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }

            ((ISetting)m_autoScaling).Key = SpuriousEmissionNameStrings.AutoScaling;
            ((ISetting)m_autoScaling).SaveRecallType = 22;
            // Auto scaling gets the VIEW1 and plain COUPle paths plus the SENSe range-auto alias
            // below; its key was already replaced above, dropping the designer key
            // "m_refValueMode".
            SetScpiCommand(m_autoScaling, ":DISPlay:SPURious:VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_autoScaling, ":DISPlay:SPURious:WINDow:TRACe:Y[:SCALe]:COUPle");

            SetScpiCommandAlias(m_autoScaling, "[:SENSe]:SPURious:POWer[:RF]:RANGe:AUTO");

            // RefPosition
            m_refPosition = new EnumParameter<YRefPosition>(true, null);
            ((ISetting)m_refPosition).Key = "YRefPosition";
            ((IScpiFactoryObject)m_refPosition).CustomerVisible = true;
            ((IScpiFactoryObject)m_refPosition).DisabledErrorMessage = "";
            ((IDataObject)m_refPosition).DefaultValue = YRefPosition.Top;
            ((ISetting)m_refPosition).SaveRecallType = (int)0;
            ((IDataObject)m_refPosition).Value = YRefPosition.Top;
            ((IDataObject)m_refPosition).FormatProvider = null;
            ((IWrapAround)m_refPosition).WrapAround = true;
        }

        #endregion

        #region member data

        /// <summary>
        /// Reference level in dBm, limited to -250 to 250, NaN rejected, fixed two-digit accuracy.
        /// </summary>
        private AmplitudeParameter m_refValue;
        /// <summary>
        /// Scale per division in dB, 0.1 to 20, default 10, one-digit accuracy.
        /// </summary>
        private RelativeAmplitudeParameter m_scaleDiv;
        /// <summary>
        /// Internal preamp on/off, starting off.
        /// </summary>
        private BooleanParameter m_internalPreampState;
        /// <summary>
        /// Internal preamp band, Low or High.
        /// </summary>
        private EnumParameter<PreampBand> m_internalPreampBand;
        /// <summary>
        /// Auto scaling flag, default on.
        /// </summary>
        private BooleanParameter m_autoScaling;
        /// <summary>
        /// Reference position, default Top; its save-recall type is 0 where the others use 22.
        /// </summary>
        private EnumParameter<YRefPosition> m_refPosition;

        #endregion
    }
}
