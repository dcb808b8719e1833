/*
 * Builds remote fetch output for a flexible capture sequence in a float segment. Result
 * definitions are registered by key, and the SequenceDescriptor must be supplied through the
 * write-only Sequence property before any fetch. Full fetches nest headers: sequence integrity and
 * acquisition count, then for each acquisition its integrity and step count, then for each step
 * its integrity and measurement bitmap, then for each enabled measurement its integrity, result
 * length and normal results. Specified fetches read one measurement of one step and output named
 * results, all results, normal results or a combined integrity value. Public acquisition and step
 * numbers are 1-based and are converted to 0-based indexes.
 */
using System;
using System.Collections.Generic;
using BriroDor.MAC.Sequencer;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.FlexibleCaptureMeasurement;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public class FlexCapRemoteResultManager
    {
        /// <summary>
        /// Keyed by mode name plus measurement name; the prefix is empty for definitions added
        /// without a mode.
        /// </summary>
        private Dictionary<string, IFlexCapRemoteResultDefinition> m_Dict;
        private SequenceDescriptor m_Sequence;

        public FlexCapRemoteResultManager()
        {
            this.m_Dict = new Dictionary<string, IFlexCapRemoteResultDefinition>();
        }

        public SequenceDescriptor Sequence {
            set { this.m_Sequence = value; }
        }

        public void AddRemoteResultDefinition( IFlexCapRemoteResultDefinition resultDef )
        {
            // The empty prefix suits measurement types that are looked up by MeasurementName
            // alone.
            this.AddRemoteResultDefinition( "", resultDef );
        }

        public void AddRemoteResultDefinition( string modeName, IFlexCapRemoteResultDefinition resultDef )
        {
            // Dictionary.Add throws if a key is registered twice. Cdma2000, FftWifi, FftIsdb and
            // Bluetooth Optr definitions need their mode name here, because the lookups below
            // prefix ModeName for those types.
            m_Dict.Add( modeName + resultDef.MeasurementName, resultDef );
        }

        public void GetSequenceRemoteResults( FlexCapArraySegment<float> resultArray )
        {
            // Example: one acquisition with one step measuring only Gpow gives sequence integrity,
            // 1, acquisition integrity, 1, step integrity, bitmap, measurement integrity,
            // ResultLength, and then ResultLength values.
            resultArray.Add( ( float ) m_Sequence.SequenceIntegrity );
            resultArray.Add( m_Sequence.NumberOfAcquisitions );
            for ( int acqNumber = 0; acqNumber < m_Sequence.NumberOfAcquisitions; acqNumber++ ) {

                // The index is passed as a 1-based number because the callee subtracts one.
                GetAcquisitionRemoteResults( acqNumber + 1, resultArray );
            }
        }

        public void GetAcquisitionRemoteResults( int acqNumber, FlexCapArraySegment<float> resultArray )
        {
            AcquisitionDescriptor aqDescriptor = this.m_Sequence.Acquisition( acqNumber - 1 );
            resultArray.Add( ( float ) aqDescriptor.AcquisitionIntegrity );
            resultArray.Add( aqDescriptor.NumberOfLogicalAnalysisSteps );

            for ( int anlaysisStepNumber = 0; anlaysisStepNumber < aqDescriptor.NumberOfLogicalAnalysisSteps; anlaysisStepNumber++ ) {

                // Passes the descriptor itself so the acquisition is not looked up again; the step
                // number is 1-based like the public one.
                GetAnalysisStepRemoteResults( aqDescriptor, anlaysisStepNumber + 1, resultArray );
            }
        }

        public void GetAnalysisStepRemoteResults( int acqNumber, int analysisStepNumber, FlexCapArraySegment<float> resultArray )
        {
            AcquisitionDescriptor aqDescriptor = this.m_Sequence.Acquisition( acqNumber - 1 );
            AnalysisStepDescriptor asDescriptor = aqDescriptor.LogicalAnalysisStep( analysisStepNumber - 1 );
            GetAnalysisStepRemoteResults( asDescriptor, resultArray );
        }

        public void GetSpecifiedRemoteResults( int acqNumber, int analysisStepNumber, FlexCapArraySegment<float> resultArray,
                                               ListSequencerMeasBitMap measBitMap, string resultName )
        {
            IntegrityResult overallIntegrity = IntegrityResult.Valid;

            AcquisitionDescriptor aqDescriptor = this.m_Sequence.Acquisition( acqNumber - 1 );
            AnalysisStepDescriptor asDescriptor = aqDescriptor.LogicalAnalysisStep( analysisStepNumber - 1 );

            // A nonzero result means the requested measurement is enabled in this step. Otherwise
            // an InvalidMessageByte error is posted and nothing is appended.
            if ( ( asDescriptor.MeasurementBitmap & ( int ) measBitMap & ( int ) measBitMap ) != 0 ) {
                //query measurement
                MeasurementDescriptorBase md = asDescriptor.GetMeasurement( measBitMap );

                // Only these six flags from the sequence, acquisition and step levels are carried
                // into the measurement's integrity; all other higher-level flags are dropped.
                overallIntegrity = ( this.m_Sequence.SequenceIntegrity | aqDescriptor.AcquisitionIntegrity | asDescriptor.AnalysisStepIntegrity )
                    & ( IntegrityResult.RFOverlpod | IntegrityResult.TimeInterleavedGlitch | IntegrityResult.SweepNotAvailableYet
                    | IntegrityResult.ProbeOverDriven | IntegrityResult.AutorangeNotDone | IntegrityResult.NoValidMeasurement );

                GetSpecifiedRemoteResults( md, resultName, resultArray, overallIntegrity );

            } else {
                //error
                IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
                string message = measBitMap + " not Exist.";
                service.PostErrorMsg( Keysight.Ccl.Api.ScpiStatusNumber.InvalidMessageByte, message + FlexCapCommonFunctions.buildErrorString( acqNumber, analysisStepNumber ) );
            }
        }

        private void GetAnalysisStepRemoteResults( AcquisitionDescriptor ad, int analysisStepNumber, FlexCapArraySegment<float> resultArray )
        {
            AnalysisStepDescriptor asDescriptor = ad.LogicalAnalysisStep( analysisStepNumber - 1 );
            GetAnalysisStepRemoteResults( asDescriptor, resultArray );
        }

        /// <summary>
        /// Measurements are written in this fixed order, each only if its bit is set. A reader must
        /// walk the bitmap in the same order to parse the segment.
        /// </summary>
        private void GetAnalysisStepRemoteResults( AnalysisStepDescriptor asd, FlexCapArraySegment<float> resultArray )
        {
            resultArray.Add( ( float ) asd.AnalysisStepIntegrity );
            resultArray.Add( asd.MeasurementBitmap );

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Ampd ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Ampd, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Gpow ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Gpow, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Ohdr ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Ohdr, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Optr ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Optr, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Wdma ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Wdma, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Gdma ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Gdma, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Psd ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Psd, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Apd ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Apd, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.FftWifi ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.FftWifi, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Cdma2000 ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Cdma2000, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.FftIsdb ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.FftIsdb, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Dtv ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Dtv, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.PulsedRf ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.PulsedRf, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.PulsedRfProfile ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.PulsedRfProfile, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.NR ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.NR, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.NRSpectrum ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.NRSpectrum, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.V2x ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.V2x, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Oefdd ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Oefdd, resultArray );
            }

            if ( ( asd.MeasurementBitmap & ( int ) ListSequencerMeasBitMap.Oetdd ) != 0 ) {
                GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.Oetdd, resultArray );
            }
        }

        private void GetMeasurementRemoteResults( AnalysisStepDescriptor asd, ListSequencerMeasBitMap measBitMap, FlexCapArraySegment<float> resultArray )
        {
            MeasurementDescriptorBase md = asd.GetMeasurement( measBitMap );
            GetMeasurementRemoteResults( md, resultArray );
        }

        private void GetMeasurementRemoteResults( int acqNumber, int anlaysisStepNumber, ListSequencerMeasBitMap measBitMap, FlexCapArraySegment<float> resultArray )
        {
            // Looks the measurement up through the sequence rather than a step descriptor, and
            // passes the numbers through unchanged.
            MeasurementDescriptorBase md = this.m_Sequence.GetMeasurement( acqNumber, anlaysisStepNumber, measBitMap );
            GetMeasurementRemoteResults( md, resultArray );
        }

        private void GetSpecifiedRemoteResults( MeasurementDescriptorBase md, string queryName, FlexCapArraySegment<float> resultArray, IntegrityResult overallIntegrity )
        {
            IFlexCapRemoteResultDefinition resDef;

            // These types, and Optr in Bluetooth mode, use the mode-prefixed key that matches
            // AddRemoteResultDefinition(modeName, ...). Every other type uses the bare name. A
            // missing key throws KeyNotFoundException from the indexer.
            if ( md.NumericMeasurementType == ListSequencerMeasBitMap.Cdma2000 || md.NumericMeasurementType == ListSequencerMeasBitMap.FftWifi || md.NumericMeasurementType == ListSequencerMeasBitMap.FftIsdb ||
                   ( md.NumericMeasurementType == ListSequencerMeasBitMap.Optr && md.ModeName == FlexCapConstants.BT_MODE_NAME ) /*Is Bluetooth?*/ ) {
                resDef = m_Dict[ md.ModeName + md.MeasurementName ];
            } else {
                resDef = m_Dict[ md.MeasurementName ];
            }

            AssertUtil.DebugAssert( "GetMeasurementRemoteResults", resDef != null );
            // Debug check that the definition found describes this descriptor's measurement type.
            AssertUtil.DebugAssert( "GetMeasurementRemoteResults", resDef.MeasBitmap == md.NumericMeasurementType );

            // Uppercasing here lets names match the definition's uppercase keys. For example, " a,
            // b " becomes "A, B", and each part is trimmed again after the split.
            queryName = queryName.Trim().ToUpper();
            if ( queryName == FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_DEFAULT ) {
                resDef.GetNormalRemoteResult( md, resultArray );
            } else if ( queryName == FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_ALL ) {
                resDef.GetAllRemoteResult( md, resultArray );
            } else if ( queryName == FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_INTEGRITY ) {
                // Outputs a single float: the measurement's own flags OR'd with the masked
                // higher-level flags.
                resultArray.Add( ( float ) ( md.MeasurementIntegrity | overallIntegrity ) );
            } else {
                string[] queryNameArray = queryName.Split( ',' );
                foreach ( string renstr in queryNameArray ) {
                    // An unknown name resizes the segment to zero and stops, so the result is
                    // empty rather than partial; the definition has already posted the error.
                    if ( !resDef.GetSpecifiedRemoteResult( md, renstr.Trim(), resultArray ) ) {
                        resultArray.Resize( 0 );
                        break;
                    }
                }
            }

        }

        private void GetMeasurementRemoteResults( MeasurementDescriptorBase md, FlexCapArraySegment<float> resultArray )
        {
            IFlexCapRemoteResultDefinition resDef;
            
            if ( md.NumericMeasurementType == ListSequencerMeasBitMap.Cdma2000 || md.NumericMeasurementType == ListSequencerMeasBitMap.FftWifi || md.NumericMeasurementType == ListSequencerMeasBitMap.FftIsdb ||
                 ( md.NumericMeasurementType == ListSequencerMeasBitMap.Optr && md.ModeName == FlexCapConstants.BT_MODE_NAME ) /*Is Bluetooth?*/ ) {
                resDef = m_Dict[ md.ModeName + md.MeasurementName ];
            } else {
                resDef = m_Dict[ md.MeasurementName ];
            }

            AssertUtil.DebugAssert( "GetMeasurementRemoteResults", resDef != null );
            AssertUtil.DebugAssert( "GetMeasurementRemoteResults", resDef.MeasBitmap == md.NumericMeasurementType );

            // Each block starts with integrity and then length. Because the length matches the
            // appended count, a reader can skip that many values to reach the next block.
            resultArray.Add( ( float ) md.MeasurementIntegrity );
            resultArray.Add( resDef.ResultLength );

            resDef.GetNormalRemoteResult( md, resultArray );
        }

    }
}
