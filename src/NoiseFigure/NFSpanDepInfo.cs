/*
 * Keeps a band's span, center, start and stop frequencies consistent during dependency resolution;
 * three subclasses bind the RF, LO and IF parameter sets. Adjust turns span off in Fixed or List
 * frequency mode. Otherwise it places start and stop around the center when a center frequency
 * started the change, or derives span from center and start for any other instigator. Each written
 * value is read back to catch clipping.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NFSpanDepInfo : NFDataObjDepInfo
    {
        protected Keysight.SA.Data.IFrequencyParameter m_Span;
        protected Keysight.SA.Data.IFrequencyParameter m_Center;
        protected Keysight.SA.Data.IFrequencyParameter m_Start;
        protected Keysight.SA.Data.IFrequencyParameter m_Stop;
        protected Keysight.SA.Data.IEnumParameter m_FrequencyMode;
        /// <summary>
        /// When the span write in Adjust is clipped, an instigator of this type makes Adjust move
        /// stop instead of start.
        /// </summary>
        protected Type m_ExpectedInstigatorType;

        protected NFSpanDepInfo( object param, IDataDictionary info, Type[] sups )
            : base( param, info, sups, false, true )
        {
        }

        public override void Adjust()
        {

            base.Adjust();

            // The dependency info that started this resolution pass; its type chooses which values
            // are derived below.
            global::Common.DR.DependencyInfo dependencyInfo = base._dependencyResolver.Instigator;
            double span = Math.Abs( m_Span.Value );
            NoiseFigureEnums.FreqMode freqMode = (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value;

            // Start and stop keep their enabled state here, and no value is changed.
            if ( freqMode == NoiseFigureEnums.FreqMode.Fixed || freqMode == NoiseFigureEnums.FreqMode.List )
            {
                // Fixed Mode. Disable Span
                m_Span.Enabled = false;
                return;
            }

            // Saved so they can be restored at the end, because all three parameters are enabled
            // while values are written.
            bool startEnabled = m_Start.Enabled;
            bool stopEnabled = m_Stop.Enabled;

            m_Start.Enabled = true;
            m_Stop.Enabled = true;
            m_Span.Enabled = true;

            // Center changed: span is kept and each edge is read back in case it was clipped.
            // Example with center 100 and span 300: start is asked for -50. If it clips to 0, span
            // becomes 200 and stop 200. If stop then clips to 150, span becomes 100 and start 50.
            if ( dependencyInfo is RFCFDepInfo ||
                dependencyInfo is LOCFDepInfo ||
                dependencyInfo is IFCFDepInfo )
            {
                double currStart = m_Center.Value - ( span / 2 );
                m_Start.Value = currStart;
                // In case we were out of range, it will be clipped.
                if ( m_Start.Value > currStart )
                {
                    span = Math.Abs( 2 * ( m_Center.Value - m_Start.Value ) );
                    // A span below 10 is raised to 10. When the span parameter already holds the
                    // recomputed value, there is no write and no floor.
                    if ( m_Span.Value != span )
                    {
                        if ( span >= 0 && span < 10 )
                            span = 10;
                        m_Span.Value = span;
                    }
                    m_Stop.Value = m_Start.Value + span;
                }

                // Uses the span as possibly reduced by the start clip above.
                double currStop = m_Center.Value + ( span / 2 );
                m_Stop.Value = currStop;

                // In case we were out of range, it will be clipped.
                if ( m_Stop.Value < currStop )
                {
                    span = Math.Abs( 2 * ( m_Stop.Value - m_Center.Value ) );
                    if ( m_Span.Value != span )
                    {
                        if ( span >= 0 && span < 10 )
                            span = 10;
                        m_Span.Value = span;
                    }
                    m_Start.Value = m_Stop.Value - span;
                }
            }
            else
            {
                // Span is twice the center-to-start distance, e.g. center 100 and start 40 give
                // 120. If that clips to 100, stop moves to 150 when this band's start info started
                // the change, so start is not rewritten; otherwise start moves to 50.
                span = Math.Abs( 2 * ( m_Center.Value - m_Start.Value ) );
                m_Span.Value = span;
                // In case we were out of range, it will be clipped.
                if ( m_Span.Value != span )
                {
                    if ( m_ExpectedInstigatorType.IsInstanceOfType( dependencyInfo ) )
                        m_Stop.Value = m_Center.Value + m_Span.Value / 2;
                    else
                        m_Start.Value = m_Center.Value - m_Span.Value / 2;
                }
            }

            m_Start.Enabled = startEnabled;
            m_Stop.Enabled = stopEnabled;
        }
    }

    /// <summary>
    /// RF band: binds the RF span, center, start and stop parameters, with the RF center frequency
    /// info as sole superior.
    /// </summary>
    public class RFSpanDepInfo : NFSpanDepInfo
    {
        public RFSpanDepInfo( IDataDictionary info )
            : base( info[NameStrings.RFSpan], info, new Type[] { typeof( RFCFDepInfo ) } )
        {
            m_ExpectedInstigatorType = typeof( RFStartDepInfo ); // Used in Adjust to prevent oscillations

            m_Span = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( NameStrings.RFSpan );
            m_Center = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "RFCenterFreq" );
            m_Start = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "RFFreqStart" );
            m_Stop = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "RFFreqStop" );
            m_FrequencyMode = info.SafeGet<Keysight.SA.Data.IEnumParameter>( NameStrings.FrequencyMode );
        }
    }

    /// <summary>
    /// Same wiring for the LO band.
    /// </summary>
    public class LOSpanDepInfo : NFSpanDepInfo
    {
        public LOSpanDepInfo( IDataDictionary info )
            : base( info[NameStrings.LOSpan], info, new Type[] { typeof( LOCFDepInfo ) } )
        {
            m_ExpectedInstigatorType = typeof( LOStartDepInfo );

            m_Span = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( NameStrings.LOSpan );
            m_Center = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "LOCenterFreq" );
            m_Start = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "LOFreqStart" );
            m_Stop = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "LOFreqStop" );
            m_FrequencyMode = info.SafeGet<Keysight.SA.Data.IEnumParameter>( NameStrings.FrequencyMode );
        }
    }
    
    /// <summary>
    /// Same wiring for the IF band.
    /// </summary>
    public class IFSpanDepInfo : NFSpanDepInfo
    {
        public IFSpanDepInfo( IDataDictionary info )
            : base( info[NameStrings.IFSpan], info, new Type[] { typeof( IFCFDepInfo ) } )
        {
            m_ExpectedInstigatorType = typeof( IFStartDepInfo );

            m_Span = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( NameStrings.IFSpan );
            m_Center = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "IFCenterFreq" );
            m_Start = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "IFFreqStart" );
            m_Stop = info.SafeGet<Keysight.SA.Data.IFrequencyParameter>( "IFFreqStop" );
            m_FrequencyMode = info.SafeGet<Keysight.SA.Data.IEnumParameter>( NameStrings.FrequencyMode );
        }
    }

}
