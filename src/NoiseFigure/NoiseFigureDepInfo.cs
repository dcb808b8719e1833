/*
 * Dependency infos for noise figure settings, each bound to one data-dictionary parameter, with a
 * static superiors array naming the infos it depends on. Sweep time follows resolution bandwidth
 * while its auto flag is set. Sweep points are disabled in Fixed or List frequency mode. The noise
 * source model fixes ENR uncertainty and source match to per-model constants, leaving them
 * editable only for a User model. Plain input classes with no superiors exist so the RSS class can
 * list them; it feeds every input to SetFundamentals and writes the overall uncertainty plus four
 * contributions back.
 */
using System;
using System.Collections.Generic;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    #region Dependency Info classes

    /// <summary>
    /// Sweep time parameter: while its auto flag is set, Adjust recomputes it from resolution
    /// bandwidth and the measurement data. With the flag cleared, the value is left as entered.
    /// </summary>
    class AvgTimePPointDepInfo : DataObjDepInfo
    {
        private IBooleanParameter          m_autoAvgTimePPoint;
        private ITimeParameter             m_avgTimePPoint;
        private IFrequencyParameter        m_RBW;
        
        public AvgTimePPointDepInfo( IDataDictionary info )
            : base( info["Sweep Time"], info, sups, null)
        {
            m_autoAvgTimePPoint = info.SafeGet<IBooleanParameter>("Sweep Time Auto");
            
            m_avgTimePPoint = info.SafeGet<ITimeParameter>("Sweep Time");
            
            m_RBW = info.SafeGet<IFrequencyParameter>("Resolution Band Width");
        }

        public override void FirstChange()
        {
            // if we are modifying sweep time, we are no longer auto.
            m_autoAvgTimePPoint.Value = false;
        }

        public override void Adjust()
        {
            // Only in auto mode; a manual sweep time is never overwritten here.
            if ( m_autoAvgTimePPoint.Value )
            {
                m_avgTimePPoint.Value = NoiseFigureFunctions.GetSweepTime( m_RBW, _data );
            }
        }

        /// <summary>
        /// Static initializers run before any instance constructor, so this array is already set
        /// when the constructor passes it to base, even though it is declared later. RBWDepInfo is
        /// the only superior.
        /// </summary>
        static Type[] sups = new Type[] { typeof( RBWDepInfo ) };
    }

    /// <summary>
    /// Sweep time auto flag: when its first change leaves auto set, sweep time is recomputed from
    /// resolution bandwidth at once. When auto is off, sweep time keeps its current value.
    /// </summary>
    class AvgTimePPointAutoDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_autoAvgTimePPoint;
        private ITimeParameter    m_avgTimePPoint;
        private IFrequencyParameter        m_RBW;
        

        public AvgTimePPointAutoDepInfo( IDataDictionary info )
            :
            base( info["Sweep Time Auto"],
                info,
                sups,
                null)
        {
            m_autoAvgTimePPoint = info.SafeGet<IBooleanParameter>("Sweep Time Auto");
            
            m_avgTimePPoint = info.SafeGet<ITimeParameter>("Sweep Time");
            
            m_RBW = info.SafeGet<IFrequencyParameter>("Resolution Band Width");
        }

        public override void FirstChange()
        {
            // Reads the flag's current value, so turning auto off triggers no recomputation.
            if ( m_autoAvgTimePPoint.Value )
            {
                m_avgTimePPoint.Value = NoiseFigureFunctions.GetSweepTime( m_RBW, _data );
            }
        }

        /// <summary>
        /// Lists the sweep time info as a superior alongside RBW.
        /// </summary>
        static Type[] sups = new Type[] { typeof( AvgTimePPointDepInfo ),
                                          typeof( RBWDepInfo ) };


    }

    /// <summary>
    /// Gates only whether the sweep points parameter is enabled, based on frequency mode; its value
    /// is never changed here.
    /// </summary>
    class SweepPointsDepInfo : NFDataObjDepInfo
    {

        private IEnumParameter m_frequencyMode;
        private IIntParameter m_sweepPoints;

        public SweepPointsDepInfo( IDataDictionary info )
            :
            base( info["Sweep Points"],
                info,
                superiors,
                false,
                true
                )
        {
            m_frequencyMode = info.SafeGet<IEnumParameter>( NameStrings.FrequencyMode );
            m_sweepPoints = info.SafeGet<IIntParameter>( "Sweep Points" );
        }

        public override void Adjust()
        {
            // The enum value is cast and compared twice; Fixed and List are the only modes that
            // disable the parameter.
            if ( (NoiseFigureEnums.FreqMode)m_frequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed ||
                (NoiseFigureEnums.FreqMode)m_frequencyMode.Value == NoiseFigureEnums.FreqMode.List )
            {
                // Fixed Mode. Disable sweep points
                m_sweepPoints.Enabled = false;
                return;
            }

            // Any other mode re-enables it, undoing an earlier disable from Fixed or List.
            m_sweepPoints.Enabled = true;
        }
        /// <summary>
        /// The frequency mode info is the sole superior, since mode is the only input Adjust reads.
        /// </summary>
        static private Type[] superiors = new Type[] { typeof( FrequencyModeDepInfo ) };
    }

    /// <summary>
    /// Root for the noise source model parameter: no superiors and no adjustment. The ENR
    /// uncertainty, source match and RSS uncertainty infos list it as a superior.
    /// </summary>
    class NoiseSourceModelDepInfo : DataObjDepInfo
    {
        public NoiseSourceModelDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.NoiseSourceModel], dd, sups) { }

        static Type[] sups = new Type[] {};
    }


    /// <summary>
    /// ENR uncertainty follows the noise source model: editable for User, otherwise forced to a
    /// model constant and disabled.
    /// </summary>
    public class ENRUncertaintyDepInfo : DataObjDepInfo
    {
        private IEnumParameter   m_NoiseSourceModel;
        private IDoubleParameter m_ENRUncertainty;

        public ENRUncertaintyDepInfo( IDataDictionary dd )
            :
            base(   dd[NameStrings.ENRUncertainty],
                    dd,
                    sups )
        {
            m_NoiseSourceModel = dd.SafeGet<IEnumParameter>(NameStrings.NoiseSourceModel);
            
            m_ENRUncertainty = dd.SafeGet<IDoubleParameter>(NameStrings.ENRUncertainty);
        }

        public override void Adjust()
        {
            base.Adjust();
            // For a known noise source model, ENR uncertainty
            // will be a constant value based on the NoiseSourceModel.
            
            if ( (int)m_NoiseSourceModel.Value == (int)(NoiseFigureEnums.NoiseSourceModel.User))
            {
                m_ENRUncertainty.Enabled = true;
            }
            else
            {
                m_ENRUncertainty.Enabled = true;
                // Non-User models get a constant: 0.2 for the first two listed models and for any
                // unlisted model through default, 0.15 for the other three listed models. The
                // position of the default label does not affect matching.
                switch ( (NoiseFigureEnums.NoiseSourceModel)m_NoiseSourceModel.Value)
                {
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_346A :
                        m_ENRUncertainty.Value = 0.2;
                        break;
                    default :
                        m_ENRUncertainty.Value = 0.2;
                        break;
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_346C :
                        m_ENRUncertainty.Value = 0.2;
                        break;
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_N4000A :
                        m_ENRUncertainty.Value = 0.15;
                        break;
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_N4001A :
                        m_ENRUncertainty.Value = 0.15;
                        break;
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_N4002A :
                        m_ENRUncertainty.Value = 0.15;
                        break;
                }
                // Left disabled after the constant is written; only the User branch above enables
                // it again.
                m_ENRUncertainty.Enabled = false;
            }
        }

        static Type[] sups = new Type[] {typeof(NoiseSourceModelDepInfo)};
    }

    /// <summary>
    /// Source match follows the noise source model the same way: editable for User, otherwise a
    /// per-model constant and disabled.
    /// </summary>
    public class NoiseSourceMatchDepInfo : DataObjDepInfo
    {
        private IEnumParameter   m_NoiseSourceModel;
        private IDoubleParameter m_NoiseSourceMatch;

        public NoiseSourceMatchDepInfo( IDataDictionary dd )
            :
            base(   dd[NameStrings.NoiseSourceMatch],
                    dd,
                    sups)
        {
            m_NoiseSourceModel = dd.SafeGet<IEnumParameter>(NameStrings.NoiseSourceModel);
           
            m_NoiseSourceMatch = dd.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceMatch);
        }

        public override void Adjust()
        {
            base.Adjust();
            // For a known noise source model, noise source match
            // will be a constant value based on the NoiseSourceModel.
            if ( (int)m_NoiseSourceModel.Value == (int) NoiseFigureEnums.NoiseSourceModel.User )
            {
                m_NoiseSourceMatch.Enabled = true;
            }
            else
            {   
                m_NoiseSourceMatch.Enabled = true;
                // Each listed model has its own constant between 1.13 and 1.25; any other non-User
                // model gets the default 1.15.
                switch ( ( NoiseFigureEnums.NoiseSourceModel)m_NoiseSourceModel.Value)
                {
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_346A :
                        m_NoiseSourceMatch.Value = 1.15;
                        break;
                    default :
                        m_NoiseSourceMatch.Value = 1.15;
                        break;
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_346C :
                        m_NoiseSourceMatch.Value = 1.25;
                        break;
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_N4000A :
                        m_NoiseSourceMatch.Value = 1.13;
                        break;
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_N4001A :
                        m_NoiseSourceMatch.Value = 1.20;
                        break;
                    case NoiseFigureEnums.NoiseSourceModel.Agilent_N4002A :
                        m_NoiseSourceMatch.Value = 1.22;
                        break;
                }
                // Disabled once the constant is in place; the User branch re-enables it on a later
                // Adjust.
                m_NoiseSourceMatch.Enabled = false;
            }
        }
        
        static Type[] sups = new Type[] {typeof(NoiseSourceModelDepInfo)};
    }

    /// <summary>
    /// Like the seven classes after it, this only registers its parameter with no superiors and no
    /// Adjust. Its purpose is to give the RSS uncertainty info a type to list as a superior.
    /// </summary>
    class DUTNoiseFigureDepInfo : DataObjDepInfo
    {
        public DUTNoiseFigureDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.DUTNoiseFigure], dd, sups) { }

        static Type[] sups = new Type[] { };
    }

    class InstrNoiseFigureDepInfo : DataObjDepInfo
    {
        public InstrNoiseFigureDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.InstrNoiseFigure], dd, sups) { }

        static Type[] sups = new Type[] { };
    }

    class InstrNoiseFigureUncertaintyDepInfo : DataObjDepInfo
    {
        public InstrNoiseFigureUncertaintyDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.InstrNoiseFigureUncertainty], dd, sups) { }

        static Type[] sups = new Type[] { };
    }

    class DUTGainDepInfo : DataObjDepInfo
    {
        public DUTGainDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.DUTGain], dd, sups) { }

        static Type[] sups = new Type[] { };
    }

    class InstrGainUncertaintyDepInfo : DataObjDepInfo
    {
        public InstrGainUncertaintyDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.InstrGainUncertainty], dd, sups) { }

        static Type[] sups = new Type[] { };
    }

    class DUTInputMatchDepInfo : DataObjDepInfo
    {
        public DUTInputMatchDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.DUTInputMatch], dd, sups) { }

        static Type[] sups = new Type[] { };
    }

    class InstrInputMatchDepInfo : DataObjDepInfo
    {
        public InstrInputMatchDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.InstrInputMatch], dd, sups) { }

        static Type[] sups = new Type[] { };
    }

    class DUTOutputMatchDepInfo : DataObjDepInfo
    {
        public DUTOutputMatchDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.DUTOutputMatch], dd, sups) { }

        static Type[] sups = new Type[] { };
    }

    /// <summary>
    /// Combines all measurement inputs into an RSS noise figure uncertainty plus four contribution
    /// terms. Its superiors cover every input read in Adjust. This includes the DUT type, which
    /// steers the ENR routing, and the noise source model, which drives ENR uncertainty and source
    /// match.
    /// </summary>
    class RSSNoiseFigureUncertaintyDepInfo : DataObjDepInfo
    {
        // IParameters
        private IDoubleParameter m_DUTNoiseFigure;
        private IDoubleParameter m_InstrNoiseFigure;
        private IDoubleParameter m_DUTGain;
        private IDoubleParameter m_NoiseSourceMatch;
        private IDoubleParameter m_DUTInputMatch;
        private IDoubleParameter m_DUTOutputMatch;
        private IDoubleParameter m_InstrInputMatch;
        private IDoubleParameter m_InstrNoiseFigureUncertainty;
        private IDoubleParameter m_InstrGainUncertainty;
        private IDoubleParameter m_ENRUncertainty;
        private IEnumParameter   m_DUT;
        /// <summary>
        /// This and the four fields after it are outputs that Adjust writes; the other parameter
        /// fields are inputs it reads.
        /// </summary>
        private IDoubleParameter m_RSSNoiseFigureUncertainty;
        private IDoubleParameter m_NoiseSourceDUTMismatch;
        private IDoubleParameter m_NoiseSourceMXAMismatch;
        private IDoubleParameter m_MXAGainMeasUncert;
        private IDoubleParameter m_NoiseSourceENRUncert;

        /// <summary>
        /// Replaced on every Adjust; its results are read straight after construction.
        /// </summary>
        private SetFundamentals  m_fundamentals;

        public RSSNoiseFigureUncertaintyDepInfo( IDataDictionary dd )
            : base( dd[NameStrings.RSSNoiseFigureUncertainty], dd, sups)
        {
            // Parameters
            m_RSSNoiseFigureUncertainty = dd.SafeGet<IDoubleParameter>( NameStrings.RSSNoiseFigureUncertainty );
            m_NoiseSourceDUTMismatch    = dd.SafeGet<IDoubleParameter>( NameStrings.NoiseSourceDUTMismatch );
            m_NoiseSourceMXAMismatch    = dd.SafeGet<IDoubleParameter>( NameStrings.NoiseSourceMXAMismatch );
            m_MXAGainMeasUncert         = dd.SafeGet<IDoubleParameter>( NameStrings.MXAGainMeasUncert );
            m_NoiseSourceENRUncert      = dd.SafeGet<IDoubleParameter>( NameStrings.NoiseSourceENRUncert );

            // Inputs
            m_DUTNoiseFigure            = dd.SafeGet<IDoubleParameter>( NameStrings.DUTNoiseFigure );
            m_InstrNoiseFigure          = dd.SafeGet<IDoubleParameter>( NameStrings.InstrNoiseFigure );
            m_DUTGain                   = dd.SafeGet<IDoubleParameter>( NameStrings.DUTGain );
            m_NoiseSourceMatch          = dd.SafeGet<IDoubleParameter>( NameStrings.NoiseSourceMatch );
            m_DUTInputMatch             = dd.SafeGet<IDoubleParameter>( NameStrings.DUTInputMatch );
            m_DUTOutputMatch            = dd.SafeGet<IDoubleParameter>( NameStrings.DUTOutputMatch );
            m_InstrInputMatch           = dd.SafeGet<IDoubleParameter>( NameStrings.InstrInputMatch );
            m_InstrNoiseFigureUncertainty = dd.SafeGet<IDoubleParameter>( NameStrings.InstrNoiseFigureUncertainty );
            m_InstrGainUncertainty      = dd.SafeGet<IDoubleParameter>( NameStrings.InstrGainUncertainty );
            m_ENRUncertainty            = dd.SafeGet<IDoubleParameter>( NameStrings.ENRUncertainty );
            // Read by a literal key; its value chooses which side receives the ENR uncertainty in
            // Adjust.
            m_DUT                       = dd.SafeGet<IEnumParameter>( "DUT" );

        }

        public override void Adjust()
        {
            base.Adjust();
            // ENR uncertainty is routed to one of these two: the DUT term when the DUT type is
            // ActiveDUT, the instrument term for any other type; the other stays 0. For example,
            // 0.2 with ActiveDUT passes 0.2 and 0, besides the full value given in its own
            // argument.
            double avgENRUncertDUT = 0;
            double avgENRUncertInstr = 0;

            if ((BriroDor.Types.DUTTypes)m_DUT.Value == BriroDor.Types.DUTTypes.ActiveDUT)
            {
                avgENRUncertDUT = m_ENRUncertainty.Value;
            }
            else
            {
                avgENRUncertInstr = m_ENRUncertainty.Value;
            }
            
            // set fundamentals
            m_fundamentals = new SetFundamentals(m_DUTNoiseFigure.Value, 
                                                 m_InstrNoiseFigure.Value,
                                                 m_DUTGain.Value, 
                                                 m_NoiseSourceMatch.Value, 
                                                 m_DUTInputMatch.Value, 
                                                 m_DUTOutputMatch.Value, 
                                                 m_InstrInputMatch.Value, 
                                                 m_InstrNoiseFigureUncertainty.Value, 
                                                 m_InstrGainUncertainty.Value, 
                                                 m_ENRUncertainty.Value,
                                                 avgENRUncertDUT, 
                                                 avgENRUncertInstr);

            // noiseFigUncert goes to the RSS uncertainty parameter. contr1 to contr4 go, in that
            // order, to source-to-DUT mismatch, source-to-instrument mismatch, gain measurement
            // uncertainty and source ENR uncertainty.
            m_RSSNoiseFigureUncertainty.Value = m_fundamentals.noiseFigUncert;
            m_NoiseSourceDUTMismatch.Value = m_fundamentals.contr1;
            m_NoiseSourceMXAMismatch.Value = m_fundamentals.contr2;
            m_MXAGainMeasUncert.Value = m_fundamentals.contr3;
            m_NoiseSourceENRUncert.Value = m_fundamentals.contr4;
        }

        // all ParameterObjects that affect the calculation
        static Type[] sups =
            new Type[] {
                        typeof(DUTNoiseFigureDepInfo),
                        typeof(InstrNoiseFigureDepInfo),
                        typeof(DUTGainDepInfo),
                        typeof(NoiseSourceMatchDepInfo),
                        typeof(DUTInputMatchDepInfo),
                        typeof(DUTOutputMatchDepInfo),
                        typeof(InstrInputMatchDepInfo),
                        typeof(InstrNoiseFigureUncertaintyDepInfo),
                        typeof(InstrGainUncertaintyDepInfo),
                        typeof(ENRUncertaintyDepInfo),
                        typeof(DUTTypeDepInfo),
                        typeof(NoiseSourceModelDepInfo)
                       };
    }
    #endregion
}
