/*
 * Maps a measurement's result enum T to remote output, writing measurement values into a float
 * segment. The constructor reflects over T once and builds uppercase lookups from each member's
 * QueryNameAttribute result name, or its enum name when there is none, and it collects members
 * that share a group name. Callers then register the default results with Add, in output order.
 * GetNormalRemoteResult replays that list, GetAllRemoteResult walks every member, and
 * GetSpecifiedRemoteResult resolves one result or group name. Each path converts the enum member
 * to its integer result number and reads it from the MeasurementDescriptorBase as a scalar or an
 * array.
 */
using System;
using System.Collections.Generic;
using BriroDor.Measurements.FlexibleCaptureMeasurement;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Plugin.VSA;
using System.Reflection;
using BriroDor.MAC;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// In practice T must be an enum: Enum.GetValues in the constructor throws ArgumentException
    /// for any other struct.
    /// </summary>
    public class FlexCapRemoteResultDefinition<T> : IFlexCapRemoteResultDefinition
                                where T : struct
    {
        private const string SPECIFIED_RESULT_SCPI = ":FETCh:LSEQuencer:ACQuire{1:512}:ASTep{1:1000}:MEASurement?";

        /// <summary>
        /// Number of floats GetNormalRemoteResult is expected to append, and the manager writes it
        /// ahead of the normal results. It must equal the total of the Add list; for example, two
        /// scalars plus a 10-point array gives 12.
        /// </summary>
        private int mResultLength;
        /// <summary>
        /// Default results in the order Add was called; this order is the layout of the normal
        /// output.
        /// </summary>
        private List<FlexCapRemoteResultInfo> mResultDefinitionList;
        /// <summary>
        /// Uppercase result name to enum member; covers every member of T, not only those passed to
        /// Add.
        /// </summary>
        private Dictionary<string, T> mResultNameContainer;
        /// <summary>
        /// Uppercase group name to its members, in the order Enum.GetValues returned them.
        /// </summary>
        private Dictionary<string, List<T>> mGroupNameContainer;

        public string MeasurementName {
            get;
            private set;
        }

        public ListSequencerMeasBitMap MeasBitmap {
            get;
            private set;
        }

        public int ResultLength {
            get { return mResultLength; }
        }

        public FlexCapRemoteResultDefinition( ListSequencerMeasBitMap measBitmap, int totalLength )
        {
            // The enum's ToString becomes the name the manager uses, alone or after a mode prefix,
            // as the registry key.
            this.MeasurementName = measBitmap.ToString();
            this.MeasBitmap = measBitmap;
            this.mResultLength = totalLength;

            this.mResultDefinitionList = new List<FlexCapRemoteResultInfo>();
            this.InitQueryNameContainer();
        }

        public void GetAllRemoteResult( MeasurementDescriptorBase md, FlexCapArraySegment<float> resultArray )
        {
            int i = -1;
            foreach ( T r in mResultNameContainer.Values ) {
                i = Convert.ToInt32( r );

                // Array-ness comes from the descriptor here, not from the Add list, so members
                // never passed to Add are still output.
                GetMeasurementResult( i, md.ResultsIsArray( i ), md, resultArray );
            }
        }

        public bool GetSpecifiedRemoteResult( MeasurementDescriptorBase md, string queryName, FlexCapArraySegment<float> resultArray )
        {
            bool isSuccess = true;
            int i = -1;

            // Keys are matched exactly, so queryName must already be uppercase. Result names are
            // tried before group names, and the constructor asserts that the two sets never
            // overlap.
            if ( mResultNameContainer.ContainsKey( queryName ) ) {
                T t = mResultNameContainer[ queryName ];
                i = Convert.ToInt32( t );

                GetMeasurementResult( i, md.ResultsIsArray( i ), md, resultArray );
            } else if ( mGroupNameContainer.ContainsKey( queryName ) ) {
                List<T> list = mGroupNameContainer[ queryName ];
                foreach ( T r in list ) {
                    i = Convert.ToInt32( r );

                    // A group appends each member's values in turn, so its output length is the
                    // sum of its members' lengths.
                    GetMeasurementResult( i, md.ResultsIsArray( i ), md, resultArray );
                }
            } else {
                // An unknown name posts an IllegalParameterValue error tagged with the step's
                // acquisition and step numbers and appends nothing. The false return lets the
                // caller discard output already written.
                IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
                string message = "Unknown Result Name \"" + queryName + "\".";
                service.PostErrorMsg( Keysight.Ccl.Api.ScpiStatusNumber.IllegalParameterValue, message + FlexCapCommonFunctions.buildErrorString( md.AnalysisStep.AcquisitionNumber, md.AnalysisStep.AnalysisStepNumber ) );

                isSuccess = false;
            }

            return isSuccess;
        }

        public void GetNormalRemoteResult( MeasurementDescriptorBase md, FlexCapArraySegment<float> resultArray )
        {
            const string METHOD_NAME = "GetMeasurementRemoteResults";
            // The starting length lets the check below count only what this call appended, since
            // the segment may already hold headers.
            int resultArrayLengthBackup = resultArray.Length;

            for ( int i = 0; i < mResultDefinitionList.Count; i++ ) {
                FlexCapRemoteResultInfo remoteResultInfo = mResultDefinitionList[ i ];

                if ( !remoteResultInfo.IsArray ) {
                    resultArray.Add( ( float ) md.GetMeasurementResult( remoteResultInfo.ResultNumber, null ) );
                } else {
                    float[] fs = md.GetMeasurementResultArray( remoteResultInfo.ResultNumber );
                    AssertUtil.DebugAssert( "returned float array error", fs != null, "", "", null );

                    resultArray.Add( fs );
                }
            }

            // Debug-only check that the appended count equals the length given to the constructor.
            AssertUtil.DebugAssert( METHOD_NAME, ( resultArray.Length - resultArrayLengthBackup ) == this.mResultLength );
        }

        public void Add( T result, bool isArray )
        {
            // The order of Add calls sets the normal output order. The stored isArray is used only
            // by GetNormalRemoteResult; the other fetch paths ask the descriptor instead.
            this.mResultDefinitionList.Add( new FlexCapRemoteResultInfo( Convert.ToInt32( result ), isArray ) );
        }

        private void GetMeasurementResult( int resultNumber, bool isArray, MeasurementDescriptorBase md, FlexCapArraySegment<float> resultArray )
        {

            if ( isArray ) {
                resultArray.Add( md.GetMeasurementResultArray( resultNumber ) );
            } else {
                resultArray.Add( ( float ) md.GetMeasurementResult( resultNumber, null ) );
            }
        }

        private void InitQueryNameContainer()
        {
            //Result name
            this.mResultNameContainer = new Dictionary<string, T>();
            //Group name
            this.mGroupNameContainer = new Dictionary<string, List<T>>();

            Array enumValues = Enum.GetValues( typeof( T ) );
            foreach ( T obj in enumValues ) {
                string resultName = obj.ToString();
                string groupName = null;
                // Looks up the enum field by name so its QueryNameAttribute, if present, can
                // replace the result name and supply a group.
                MemberInfo[] memInfos = typeof( T ).GetMember( resultName );

                foreach ( MemberInfo info in memInfos ) {
                    QueryNameAttribute remoteResultAttribute = Attribute.GetCustomAttribute( info, typeof( QueryNameAttribute ), true ) as QueryNameAttribute;
                    if ( remoteResultAttribute != null ) {
                        resultName = remoteResultAttribute.ResultName;
                        groupName = remoteResultAttribute.GroupName;
                        break;
                    }
                }

                // Uppercase keys make lookups case-insensitive once the caller uppercases the
                // query. The asserts keep result names clear of the DEFAULT and ALL keywords and
                // of group names already added.
                string resultNameUpper = resultName.ToUpper();

                AssertUtil.DebugAssert( "Result Name is already defined",
                                        resultNameUpper != FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_DEFAULT );

                AssertUtil.DebugAssert( "Result Name is already defined",
                                        resultNameUpper != FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_ALL );

                AssertUtil.DebugAssert( "Result Name is already defined as Group Name",
                                        !mGroupNameContainer.ContainsKey( resultNameUpper ) );

                // Dictionary.Add throws ArgumentException if two members end up with the same
                // uppercase result name.
                this.mResultNameContainer.Add( resultNameUpper, obj );

                if ( groupName != null ) {
                    string groupNameUpper = groupName.ToUpper();

                    AssertUtil.DebugAssert( "Group Name is already defined",
                                        groupNameUpper != FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_DEFAULT );

                    AssertUtil.DebugAssert( "Group Name is already defined",
                                        groupNameUpper != FlexCapConstants.FETCH_SPECIFIED_MEAS_RESULT_ALL );

                    AssertUtil.DebugAssert( "Group Name is already defined as Result Name",
                                        !mResultNameContainer.ContainsKey( groupNameUpper ) );

                    List<T> resultList = null;
                    // The first member naming a group creates its list, and later members append
                    // to it.
                    if ( mGroupNameContainer.ContainsKey( groupNameUpper ) ) {
                        resultList = mGroupNameContainer[ groupNameUpper ];
                    } else {
                        resultList = new List<T>();
                        mGroupNameContainer.Add( groupNameUpper, resultList );
                    }

                    resultList.Add( obj );
                }

            }

        }

    }
}
