using System.Collections.Generic;
using BriroDor.Measurements;
using BriroDor.Measurements.WLANFlexibleCaptureMeasurement;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.Utils;
using ArraySegment = BriroDor.Measurements.WLANFlexibleCaptureMeasurement.FlexCapArraySegment<float> ;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// Define the result that are to be returned by remote command
    /// The result is always in sequence, according to the SequenceDescriptor
    /// </summary>
    public class FlexCapRemoteResultDefinition
    {
        /// <summary>
        /// Name of the measurement
        /// </summary>
        public string MeasurementName
        {
            // Set only through the constructor, and used as the dictionary key in the manager, so
            // it must be unique among the added definitions.
            get;
            private set;
        }

        /// <summary>
        /// bit pattern of the measurement type
        /// </summary>
        public ListSequencerMeasBitMap MeasBitmap
        {
            get;
            private set;
        }

        /// <summary>
        /// Total length of the result.  Array count as 1
        /// </summary>
        public int ResultLength
        {
            // Counts each array result as one entry, so it equals the number of Add calls made for
            // this measurement, not the number of floats written.
            get ;
            private set ;
        }

        /// <summary>
        /// Actualy resultInfo that are able to be returned.
        /// </summary>
        public FlexCapRemoteResultInfo[] ResultInfo
        {
            get
            {
                return m_ResultInfo ;
            }

            private set
            {
                m_ResultInfo = value ;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="measName">Name of the measurement</param>
        /// <param name="measBitmap">Bit pattern of the measurement type</param>
        /// <param name="totalLength">total length of the result, array count as 1</param>
        /// <param name="resultInfo">Actual result that are able to be returned</param>
        public FlexCapRemoteResultDefinition( string measName, ListSequencerMeasBitMap measBitmap, int totalLength, params FlexCapRemoteResultInfo[] resultInfo )
        {
            this.MeasurementName = measName ;
            this.MeasBitmap = measBitmap ;
            this.ResultLength = totalLength ;
            // With params and no trailing arguments this is an empty array, and then only the
            // integrity and length are written for the measurement.
            this.m_ResultInfo = resultInfo ;
        }

        private FlexCapRemoteResultInfo[] m_ResultInfo = null ;
    }

    /// <summary>
    /// define the actual result that are able to be return (a single result or a array result)
    /// </summary>
    public class FlexCapRemoteResultInfo
    {
        /// <summary>
        /// measure result number, see BriroDor.MAC.MeasurementDescriptorBase 
        /// </summary>
        public int ResultNumber
        {
            get;
            private set ;
        }

        /// <summary>
        /// indicate whether Result is single value or result array
        /// </summary>
        public bool IsArray
        {
            get;
            private set ;
        }
        /// <summary>
        /// contructor
        /// </summary>
        /// <param name="resultNumber">measure result number</param>
        /// <param name="isArray">indicate whether Result is single value or result array</param>
        public FlexCapRemoteResultInfo( int resultNumber, bool isArray )
        {
            // Passed to GetMeasurementResult or GetMeasurementResultArray, depending on IsArray.
            this.ResultNumber = resultNumber ;
            this.IsArray = isArray ;
        }
    }

    /// <summary>
    /// manage remote result sequencing
    /// </summary>
    public class FlexCapRemoteResultManager
    {
        /// <summary>
        /// constructor
        /// </summary>
        public FlexCapRemoteResultManager()
        {
            m_Dict = new Dictionary<string, FlexCapRemoteResultDefinition>() ;
        }

        /// <summary>
        /// sequence descriptor that is used to sequence measurement reaults
        /// </summary>
        public SequenceDescriptor Sequence
        {
            set
            {
                this.m_Sequence = value ;
            }
        }

        /// <summary>
        /// add remote result defintion
        /// </summary>
        /// <param name="resultDef">result definition</param>
        public void AddRemoteResultDefinition( FlexCapRemoteResultDefinition resultDef )
        {
            // Dictionary.Add throws ArgumentException when a definition with the same measurement
            // name was already added.
            m_Dict.Add( resultDef.MeasurementName, resultDef ) ;
        }

        /// <summary>
        /// get all the sequence remote results
        /// </summary>
        /// <param name="resultArray">a list return all the remote result.</param>
        /// <param name="measBitMask">measurement bit mask, remote result is returned if the measure bit mask is globally set</param>
        public void GetSequenceRemoteResults( ArraySegment resultArray, int measBitMask )
        {
            // Output layout: sequence integrity, acquisition count, then each acquisition's block
            // in order, so a client reads the blocks using the counts it was given.
            resultArray.Add( (float) m_Sequence.SequenceIntegrity ) ;
            resultArray.Add( (float) m_Sequence.NumberOfAcquisitions ) ;

            // Acquisitions are 1-based for callers, and GetAcquisitionRemoteResults turns them
            // back into 0-based indexes.
            for ( int acq = 0 ; acq < m_Sequence.NumberOfAcquisitions ; acq ++ )
            {
                GetAcquisitionRemoteResults( acq + 1, resultArray, measBitMask ) ;
            }
        }

        /// <summary>
        /// get acquisition remote results according to the sequence descriptor
        /// </summary>
        /// <param name="acqNumber">acquisition number, start with 1</param>
        /// <param name="resultArray">a list return all the remote result.</param>
        /// <param name="measBitMask">measurement bit mask, remote result is returned if the measure bit mask is globally set</param>
        public void GetAcquisitionRemoteResults( int acqNumber, ArraySegment resultArray, int measBitMask )
        {
            // acqNumber starts at 1, so 0 gives index -1, which the descriptor must reject.
            AcquisitionDescriptor acqDesc = m_Sequence.Acquisition( acqNumber - 1 ) ;

            // Each acquisition block is its integrity, its logical step count, then one block per
            // logical analysis step.
            resultArray.Add( (float) acqDesc.AcquisitionIntegrity ) ;
            resultArray.Add( (float) acqDesc.NumberOfLogicalAnalysisSteps ) ;

            for ( int anls = 0 ; anls < acqDesc.NumberOfLogicalAnalysisSteps ; anls ++ )
            {
                GetAnalysisStepRemoteResults( acqDesc, anls + 1, resultArray, measBitMask );
            }
        }

        /// <summary>
        /// get analysis step remote result
        /// </summary>
        /// <param name="acqNumber">acquisition number</param>
        /// <param name="analysisStepNumber">analysis step number (logical analysis step number)</param>
        /// <param name="resultArray">a list return all the remote result.</param>
        /// <param name="measBitMask">measurement bit mask, remote result is returned if the measure bit mask is globally set</param>
        public void GetAnalysisStepRemoteResults( int acqNumber, int analysisStepNumber, ArraySegment resultArray, int measBitMask )
        {
            // Both numbers are 1-based, so acqNumber 2 with step 3 reads Acquisition(1) and then
            // LogicalAnalysisStep(2).
            AcquisitionDescriptor acqDesc = m_Sequence.Acquisition( acqNumber - 1 ) ;
            AnalysisStepDescriptor anlsDesc = acqDesc.LogicalAnalysisStep( analysisStepNumber - 1 ) ;

            this.GetAnalysisStepRemoteResults( anlsDesc, resultArray, measBitMask ) ;
        }

        private void GetAnalysisStepRemoteResults( AcquisitionDescriptor ad, int analysisStepNumber, ArraySegment resultArray, int measBitMask )
        {
            AnalysisStepDescriptor anlsDesc = ad.LogicalAnalysisStep( analysisStepNumber - 1 ) ;

            this.GetAnalysisStepRemoteResults( anlsDesc, resultArray, measBitMask ) ;
        }

        /// <summary>
        /// get analysis step remote results.  AnalysisStep must be measured.
        /// </summary>
        /// <param name="asd">analysis step descriptor</param>
        /// <param name="resultArray">a list return all the remote result.</param>
        /// <param name="measBitMask">measurement bit mask, remote result is returned if the measure bit mask is globally set</param>
        private void GetAnalysisStepRemoteResults( AnalysisStepDescriptor asd, ArraySegment resultArray, int measBitMask )
        {
            // Integrity and bitmap are always written, even when no measurement follows, so a step
            // block is at least two floats long.
            resultArray.Add( (float) asd.AnalysisStepIntegrity ) ;
            // The int bitmap becomes a float here, and float holds integers exactly only up to
            // 2^24, so larger bits such as 67108864 still fit, but mixed bit patterns above that
            // can lose low bits.
            resultArray.Add( asd.MeasurementBitmap ) ;

            // ACPR measurement bit
            if ( (measBitMask & asd.MeasurementBitmap & (int) ListSequencerMeasBitMap.WirelessLanFlexCapACPRMeasType) != 0 )
            {
                this.GetMeasurementRemoteResults( asd, ListSequencerMeasBitMap.WirelessLanFlexCapACPRMeasType, resultArray ) ;
            }
        }

        /// <summary>
        /// get measurement remote result from analysis step descriptor
        /// </summary>
        /// <param name="asd">analysis step descriptor</param>
        /// <param name="measBitMap">measurement type bitmap</param>
        /// <param name="resultArray">a list return all the remote result.</param>
        private void GetMeasurementRemoteResults( AnalysisStepDescriptor asd, ListSequencerMeasBitMap measBitMap, ArraySegment resultArray )
        {
            MeasurementDescriptorBase measDesc = asd.GetMeasurement( measBitMap ) ;

            this.GetMeasurementRemoteResults( measDesc, resultArray ) ;
        }
        
        /// <summary>
        /// get measurement remote result from measurement descriptor.
        /// </summary>
        /// <param name="acqNumber">step number</param>
        /// <param name="anlaysisStepNumber">analysis step number (logical analysis step number)</param>
        /// <param name="measBitMap">measurement type bitmap</param>
        /// <param name="resultArray">a list return all the remote result.</param>
        private void GetMeasurementRemoteResults( int acqNumber, int anlaysisStepNumber, ListSequencerMeasBitMap measBitMap, ArraySegment resultArray )
        {
            MeasurementDescriptorBase measDesc = this.m_Sequence.GetMeasurement( acqNumber, anlaysisStepNumber, measBitMap ) ;

            this.GetMeasurementRemoteResults( measDesc, resultArray ) ;
        }
        
        /// <summary>
        /// get the specified Measurement remote result
        /// </summary>
        /// <param name="md">measurement descriptor</param>
        /// <param name="resultArray">a list return all the remote result.</param>
        private void GetMeasurementRemoteResults( MeasurementDescriptorBase md, ArraySegment resultArray )
        {
            // The indexer throws KeyNotFoundException for a name with no definition, so the
            // following null assert never sees a missing key.
            FlexCapRemoteResultDefinition rrDef = m_Dict[ md.MeasurementName ] ;
            AssertUtil.DebugAssert( "GetMeasurementRemoteResults", rrDef != null ) ;
            AssertUtil.DebugAssert( "GetMeasurementRemoteResults", rrDef.MeasBitmap == md.NumericMeasurementType ) ;
            
            // Each measurement block is integrity, ResultLength, then the results in the order
            // given by the definition.
            resultArray.Add( (float) md.MeasurementIntegrity ) ;
            resultArray.Add( (float) rrDef.ResultLength ) ;

            FlexCapRemoteResultInfo resultInfo ;
            // Length is recorded after the header so that the check at the end counts only the
            // results added for this definition.
            int _oldLength = resultArray.Length ;

            for ( int i = 0 ; i < rrDef.ResultInfo.Length ; i ++ )
            {
                resultInfo = rrDef.ResultInfo[ i ] ;

                if ( ! resultInfo.IsArray )
                {
                    resultArray.Add( (float) md.GetMeasurementResult( resultInfo.ResultNumber, null ) );
                }
                else
                {
                    // The whole array goes in as one Add, so ResultLength counts it as a single
                    // entry whatever its size.
                    resultArray.Add( md.GetMeasurementResultArray( resultInfo.ResultNumber ) ) ;
                }
            }

            // Only a debug check: a definition whose ResultLength does not match its ResultInfo
            // entries leaves a wrong length in the output.
            AssertUtil.DebugAssert( "GetMeasurementRemoteResults", resultArray.Length - _oldLength == rrDef.ResultLength ) ;
        }

        private Dictionary<string, FlexCapRemoteResultDefinition> m_Dict = null ;
        private SequenceDescriptor m_Sequence = null ;
    }
}
