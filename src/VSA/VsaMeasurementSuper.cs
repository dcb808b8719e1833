using System;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.GpsaUtilities;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.MacUtilities;


using AgtVsaDisplayLib;
using unit_ = BriroDor.GpsaUtilities.unit_conv;

using ApplicationResource_ = BriroDor.Application.ApplicationResourceHelper;
using Common.DR;
using System.Runtime.InteropServices;
using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;


namespace BriroDor.Measurements.VSA
{
	/// <summary>
	/// Base class of the individual Vector Signal Analyzer measurements.
	/// </summary>
    public abstract class VsaMeasurementSuper : MeasurementBase, IVsaMeasurementBase
    {
        BriroDor.InstInterfaces.IDataDictionary IVsaMeasurementBase.DataDictionary { get { return DataDictionary; } }

        /// <summary>
        /// Maximum number of data snapshot and display traces (which includes 1 each
        /// Magnitude and Phase trace and 4 Spectrogram traces)
        /// </summary>
        public static readonly int MAX_NUM_TRACE_COUNT;
        // traces the WPF display supports (see the static constructor)
        public const int MAX_NUM_TRACE_COUNT_WPF = 9;

        /// <summary>
        /// Maximum number of fetch traces for old hooks
        /// </summary>
        public const int MAX_FETCH = 66;

        /// <summary>
        /// Service for message area text.
        /// </summary>

        protected IMessageService _messageService;
        /// <summary>
        /// Data source object for data snapshot
        /// </summary>
        protected static FileData _fileData;

        protected bool _isPresetting = false;
        protected bool _isMeasPresetting = false;
        protected SaveRecallType _presetType;

        /// <summary>
        /// CalcData Object
        /// </summary>
        protected CalcData _calcData;

        /// <summary>
        /// CalcMarker Object
        /// </summary>
        protected CalcMarker _calcMarker;

        /// <summary>
        /// CalcTrace Object
        /// </summary>
        protected CalcTrace _calcTrace;

        /// <summary>
        /// DispTrace Object
        /// </summary>
        protected DispTrace _dispTrace;

        /// <summary>
        /// SampRate Object
        /// </summary>
        protected SampRate _sampRate;

        /// <summary>
        /// Center Frequency when IDC
        /// </summary>
        protected double? _cachedCenterFreq = null;

        /// sync object for multi-thread control (RESTART/PAUSE/RESUME/ABORT)
        protected object _ctrlSync = new Object();

        protected ISynchronizeInvoke _uiSync;

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        protected bool _wasRunning = false;
        protected bool _isBooting = false;

        /// <summary>
        /// Constructor for VsaMeasurementSuper
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent"></param>
        /// <param name="measConfig"></param>
        public VsaMeasurementSuper( string name, IApplication parent, bool createSM, Xsa.Measurement.Core.MeasConfig measConfig )
            : base( name, parent, createSM, measConfig )
        {
        }

        /// <summary>
        /// Constructor for VsaMeasurementSuper
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent"></param>
        /// <param name="measConfig"></param>
        public VsaMeasurementSuper( string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig )
            : base( name, parent, measConfig )
        {
        }

        /// <summary>
        /// Removes references so objects can be disposed
        /// </summary>
        /// <param name="disposing">True if Dispose method was called explicitly, false if called by .Net Framework from within GC</param>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the shared FileData. A finalizer call must not
            // touch other managed objects.
            if( disposing )
            {
                if( _fileData != null )
                {
                    _fileData.Dispose();
                }
            }
            // _fileData is static, so disposing any one measurement drops the instance shared by
            // all of them. The FileData property getter creates a new one on next access.
            _fileData = null;
            base.Dispose(disposing);
        }
        /// <summary>
        /// ITrace interface array on Pure
        /// </summary>
        public ITraceViewList Traces
        {
            get;
            protected set;
        }

        /// <summary>
        /// ITrace interface array on Pure
        /// </summary>
        public IMarkerViewList Markers
        {
            get;
            protected set;
        }

        /// <summary>
        /// IMeasurement object on Pure
        /// </summary>
        public Measurement Measurement
        {
            get;
            protected set;
        }

        /// <summary>
        /// IDataRegisters object on Pure
        /// </summary>
        public DataRegisters DataRegisters
        {
            get;
            protected set;
        }
       
        /// <summary>
        /// Returns the value true when the instrument is in a state of presetting.
        /// </summary>
        public virtual bool IsPresetting
        {
            get{ return _isPresetting; }
            set{ _isPresetting = value; }
        }

        /// <summary>
        /// Returns SaveRecallType
        /// </summary>
        public SaveRecallType PresetType
        {
            get{ return _presetType; }
        }

        /// <summary>
        /// Returns the value true when the instrument is in a state of recalling.
        /// </summary>
        public virtual bool IsRecalling
        {
            get{ return false; }
            set{}
        }

        /// <summary>
        /// Returns the value true while the measurement is booting.
        /// </summary>
        public bool IsBooting
        {
            get { return _isBooting; }
        }

        /// <summary>
        /// Returns the value true when the instrument is changing group.
        /// </summary>
        public virtual bool IsChangeGroup
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the value true when the instrument is in a state of Force Instrument Change.
        /// </summary>
        public virtual bool IsForceChange
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Return UI Cotroller
        /// </summary>
        public ISynchronizeInvoke UISync
        { 
            get { return _uiSync; } 
        }
        /// <summary>
        /// Gets FileData object which provides {time, mag, phi} data to Measurement (e.g., X trace and Spectrogram trace).
        /// </summary>
        public FileData FileData
        {
            get
            {
                // The FileData instance is created lazily and shared through a static field. The
                // first measurement to read it becomes the owner passed to the constructor.
                if ( _fileData==null )
                {
                    _fileData = new FileData( this );
                }
                return _fileData;
            }
        }

        /// <summary>
        /// Gets message service object to post message in the message area.
        /// </summary>
        public IMessageService MessageService
        {
            get { return _messageService; }
        }

        public virtual PhNoiseOptHwParmType PhNoiseOptDefault
        {
            get { return PhNoiseOptHwParmType.CloseIn; }
        }

        /// <summary>
        /// Gets the default resolution bandwidth to span ratio.
        /// </summary>
        internal double DefaultRbwSpanRatio
        {
            get 
            {
                // Default RBW/Span = 1.2%
                return 0.012;
            }
        }

        /// <summary>
        /// Static constructor
        /// </summary>
        static VsaMeasurementSuper()
        {
            // The trace capacity is fixed once per process, depending on which presentation layer
            // is active. It must be set before any instance sizes its trace arrays.
            if ( IsWpfPresentation() )
            {
                // At present, the WPF display can support only 9 traces: 
                // 5 units (in ADC units, the 3 "Phase noise" data traces count as one 
                // measurement unit) * 1 snapshot per unit + 4 spectrogram data traces.
                MAX_NUM_TRACE_COUNT = 9;
            }
            else
            {
                // The Windows Forms display supports fewer traces than WPF.
                MAX_NUM_TRACE_COUNT = 6;
            }
        }

        /// <summary>
        /// Trace switch for VSA measurements
        /// </summary>
        protected static TraceSwitch _trace =
            new TraceSwitch("VsaMeasurementBase",
                "trace switch for all VSA measurement classes");

        /// <summary>
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="msg">Descriptive message for the output event</param>
        protected static void TracePrint(
            object obj, TraceLevel level, string msg)
        {
            TracePrint( _trace, obj, level, 0, "", msg, null );
        }

        /// <summary>
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="category">A Message category</param>
        /// <param name="msg">Descriptive message for the output event</param>
        protected static void TracePrint(
            object obj, TraceLevel level, string category, string msg)
        {
            TracePrint( _trace, obj, level, 0, category, msg, null );
        }

        /// <summary>
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="msg">Descriptive message for the output event</param>
        /// <param name="args">Format arguments for message</param>
        protected static void TracePrint(
            object obj, TraceLevel level, string msg, params object[] args)
        {
            TracePrint( _trace, obj, level, 0, "", msg, args );
        }

        /// <summary>
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="category">A Message category</param>
        /// <param name="msg">Descriptive message for the output event</param>
        /// <param name="args">Format arguments for message</param>
        protected static void TracePrint(
            object obj, TraceLevel level, string category, string msg, params object[] args)
        {
            TracePrint( _trace, obj, level, 0, category, msg, args );
        }

        /// <summary>
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="indent">A change to selectively indent or unindent</param>
        /// <param name="msg">Descriptive message for the output event</param>
        protected static void TracePrint(
            object obj, TraceLevel level, int indent, string msg)
        {
            TracePrint( _trace, obj, level, indent, "", msg, null );
        }

        /// <summary>
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="indent">A change to selectively indent or unindent</param>
        /// <param name="category">A Message category</param>
        /// <param name="msg">Descriptive message for the output event</param>
        protected static void TracePrint(
            object obj, TraceLevel level, int indent, string category, string msg)
        {
            TracePrint( _trace, obj, level, indent, category, msg, null );
        }

        /// <summary>
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="indent">A change to selectively indent or unindent</param>
        /// <param name="msg">Descriptive message for the output event</param>
        /// <param name="args">Format arguments for message</param>
        protected static void TracePrint(
            object obj, TraceLevel level, int indent, string msg, params object[] args)
        {
            TracePrint( _trace, obj, level, indent, "", msg, args );
        }

        /// <summary>
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="indent">A change to selectively indent or unindent</param>
        /// <param name="category">A Message category</param>
        /// <param name="msg">Descriptive message for the output event</param>
        /// <param name="args">Format arguments for message</param>
        protected static void TracePrint(
            object obj, TraceLevel level, int indent, string category, string msg, params object[] args)
        {
            TracePrint( _trace, obj, level, indent, category, msg, args );
        }
        /// <summary>
        /// Static version.
        /// Writes specified object's ToString to Trace, if the enclosing _trace switch
        /// is sufficient to enable the specified TraceLevel.  The formatting and switch
        /// checking here are more elaborate than the Framework TraceInternal.Write.
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="trcSw">The TraceSwich on which to judge trace level</param>
        /// <param name="obj">An object whose name is sent to the Listeners</param>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="indent">A change to selectively indent or unindent</param>
        /// <param name="category">A Message category</param>
        /// <param name="msg">Descriptive message for the output event</param>
        /// <param name="args">Format arguments for message</param>
        protected internal static void TracePrint(
            TraceSwitch trcSw, object obj, TraceLevel level, int indent, string category, string msg, params object[] args)
        {
            // TraceLevel values increase with verbosity (Off=0 up to Verbose=4), so a message is
            // written only when its level does not exceed the switch level. Formatting is skipped
            // entirely when the message is filtered out.
            if ( (int) level <= (int) trcSw.Level)
            {
                System.Threading.Thread th = System.Threading.Thread.CurrentThread;
                // This is the native OS thread id from kernel32, not the managed thread id. It
                // matches the ids that native debuggers and profilers show.
                uint tid = GetCurrentThreadId();
                string tname = string.IsNullOrEmpty(th.Name)? "<unnamed>" : th.Name;
                // A null args array means the message is written verbatim. That lets messages
                // containing braces pass through without String.Format rejecting them.
                String outputString = ( args==null ) ? msg : String.Format( msg, args ); 
                // The category is wrapped in brackets only when it is non-empty. The overloads
                // that take no category pass "" so that no empty "[]" is printed. A null category
                // would throw here.
                string formattedCategory = (category.Length > 0) ? String.Format("[{0}]",category) : category;
                // The indent is applied only for this one line and removed again right after, so
                // the caller's Trace.IndentLevel is left as it was. This holds as long as
                // WriteLine does not throw.
                System.Diagnostics.Trace.IndentLevel += indent;
                // Argument 0 (the thread id) is formatted twice, once as decimal and once as
                // hexadecimal; e.g. thread id 4660 prints as "4660[0x1234, name]". The managed
                // thread name comes from argument 1.
                System.Diagnostics.Trace.WriteLine( String.Format( "Thread: {0}[0x{0:X}, {1}] {2}", tid, tname, outputString ),formattedCategory);
                System.Diagnostics.Trace.IndentLevel -= indent;
            }
        }

        /// <summary>
        /// Nonstatic version  
        /// Writes this object's ToString, if the enclosing _trace switch is sufficient 
        /// to enable the specified TraceLevel.  
        /// The formatting and switch checking here are more elaborate 
        /// than the .NET Trace.WriteLineIf(iftrue, message).
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="msg">Descriptive message for the output event</param>
        /// <param name="args">Format arguments for message</param>
        protected void TracePrint( TraceLevel level, string msg, params object[] args )
        {
            TracePrint( _trace, this, level, 0, ScpiName, msg, args );
        }

        /// <summary>
        /// Nonstatic version  
        /// Writes this object's ToString, if the enclosing _trace switch is sufficient 
        /// to enable the specified TraceLevel.  
        /// The formatting and switch checking here are more elaborate 
        /// than the .NET Trace.WriteLineIf(iftrue, message).
        /// With our extended method we get the thread context (name, object hash code),
        /// and the caller's indent level is restored afterwards.
        /// </summary>
        /// <param name="level">A TraceLevel, to ensure its enabled by _trace switch</param>
        /// <param name="indent">A change to selectively indent or unindent</param>
        /// <param name="msg">Descriptive message for the output event</param>
        /// <param name="args">Format arguments for message</param>
        protected void TracePrint( TraceLevel level, int indent, string msg, params object[] args )
        {
            TracePrint( _trace, this, level, indent, ScpiName, msg, args );
        }

        /// <summary>
        /// Debug output hook; currently does nothing.
        /// </summary>
        public void DebugPrint( string prompt )
        {
        }

        /// <summary>
        /// Ensures named trace and data are valid, using case-sensitive comparison.
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <param name="dataName">Data name</param>
        /// <returns>On success, returns the input value of the name forced to the output
        /// data names of this measurement, or returns null if the name is invalid for 
        /// the trace of this measurement.</returns>
        public virtual string ValidateDataName( int index1, string dataName )
        {
            // An out-of-range index yields null, which callers treat as an invalid name.
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                return null; 
            } // silently fail and return null to caller

            string[] dataNamesOut = trace.DataNames;
            if ( dataNamesOut == null ) 
            { 
                return null; 
            } // won't happen, but rather retun null than crash

            for ( int i = 0; i < dataNamesOut.Length; ++i )
            {
                // The comparison is ordinal and case-sensitive. "Spectrum" and "spectrum" are
                // different names.
                if ( dataName == dataNamesOut[i] ) { return dataName; }
            }
            // At this point, the dataName is not a valid data name on this trace.
            return null;
        }

        /// <summary>
        /// Returns given internal name, or another name that may be more familiar to the
        /// user reading a description of data from this measurement, or translates the 
        /// internal data name into another user friendly name as dictated by this 
        /// measurement.
        /// </summary>
        public virtual string TranslateDataName( string intName )
        {
            return intName; // other measurments may override
        }

        /// <summary>
        /// gets the nth trace, one-based index
        /// </summary>
        /// <returns>
        /// On success gets reference to the trace at the specified index, 
        /// or when index is out of range returns null.
        /// </returns>
        protected ITraceView TraceAt( int index1 )
        {
            // Index1 is one-based, so valid values run from 1 to Traces.Length. Zero, out-of-range
            // values, or a missing Traces list all return null instead of throwing.
            if ( Traces==null || index1 < 1 || index1 > Traces.Length )
            { 
                return null; 
            } // silently fail, by returning null
            // This converts the one-based index to the zero-based index used by the list.
            return Traces[index1-1];
        }

        /// <summary>
        /// return data values from the given trace of this measurement
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <param name="partType">Real, Complex, or Imaginary</param>
        /// <param name="isScaleLimit">Fit data in scale</param>
        /// <returns>
        /// On success returns values from the named trace with desired fit to scale.
        /// On failure returns a single NaN value.
        /// </returns>
        public ListValue CalcDataQuery( int index1, CalcDataPartType partType, bool isScaleLimit )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                // Remote queries get a single NaN instead of an error when the trace index is
                // invalid.
                return new ListValue( Double.NaN ); 
            } // silently fail and return bogus value

            double[] values = trace.Data(partType, isScaleLimit);
            if ( values == null ) 
            { 
                return new ListValue( Double.NaN ); 
            } // won't happen, but rather return bogus value than crash

            return new ListValue( values );
        }

        /// <summary>
        /// provide a reference to the names of output data
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <returns>
        /// On success: list of names, each with individual unit type/s.
        /// On failure returns an empty string list.
        /// </returns>
        public virtual string CalcDataNamesQuery( int index1 )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                return ""; 
            } // silently fail and return empty string list

            string[] values = trace.DataNames;
            if ( values == null ) 
            { 
                return ""; 
            } // should not happen, but return empty names list rather than crash

            return string.Join(",", values);
        }

        /// <summary>
        /// return unsealed raw data values from given trace
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <returns>On success getting "raw" data, returns a copy of unsealed data
        /// From the caller's perspective, the return value is conceptually constant.
        /// On failure returns a single NaN value. </returns>
        public ListValue CalcRawDataQuery( int index1 )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                return new ListValue( Double.NaN ); 
            } // silently fail and return bogus value

            double[] values = trace.RawData;
            if ( values == null ) 
            { 
                return new ListValue( Double.NaN ); 
            } // should not happen, but return bogus value rather than crash

            return new ListValue( values );
        }

        /// <summary>
        /// provide a reference to the names of output data
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <returns>
        /// On success: String list of all names, each with individual unit type/s.
        /// On failure returns an empty string list.
        /// </returns>
        public string CalcDataHeadNamesQuery( int index1 )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                return ""; 
            } // silently fail and return empty string list

            string[] values = trace.HeaderNames;
            if ( values == null ) 
            { 
                return ""; 
            } // should not happen, but return empty names list rather than crash

            return string.Join(",", values);
        }

        /// <summary>
        /// Report type/s of named header data.
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <param name="name">Name of the header data in question.</param>
        /// <returns>On success, one of Number, String or None.
        /// On failure, Number</returns>
        public CalcDataValueType CalcDataHeadTypeQuery( int index1, string name )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                return CalcDataValueType.Number; 
            } // silently fail and return Number

            try
            {
                object value = trace.HeaderValue( name );
                if ( value == null ) 
                { 
                    return CalcDataValueType.None; 
                }
                // Any value type or array counts as Number. String arrays are arrays too, so they
                // are reported as Number before the String check below can see them.
                if ( value.GetType().IsValueType  ||  value.GetType().IsArray )
                {
                    return CalcDataValueType.Number;
                }
                // This check is reached only for reference types that are not arrays, so in
                // practice only plain strings come through here.
                if ( value.GetType() == typeof( string )  ||  value.GetType() == typeof( string[] )  )
                {
                    return CalcDataValueType.String;
                }
            }
            catch( Exception exc )
            { 
                TracePrint( TraceLevel.Error, "CalcDataHeadTypeQuery ERROR: {0}", exc.Message ); 
            }

            // An unknown type, or any exception from HeaderValue, falls back to Number.
            return CalcDataValueType.Number; // default dummy value
        }

        /// <summary>
        /// Report value of header data as number or array of number.
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <param name="name">Name of the header data in question.</param>
        /// <returns></returns>
        /// Repot Number or Array[Number] or Number(Double.NaN) when failure
        /// <returns></returns>
        public ListValue CalcDataHeadNumbQuery( int index1, string name )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                return new ListValue( Double.NaN ); 
            } // silently fail and return dummy value

            try
            {
              object value = trace.HeaderValue( name );
              if ( value == null ) 
              { 
                  return new ListValue( Double.NaN ); 
              }
              // Boxed numeric values such as int or float are converted to double. A value that
              // cannot be converted becomes NaN instead of failing the query.
              if ( value.GetType().IsValueType )
              {
                if ( value.GetType() != typeof(double) )
                {
                    try{ value = Convert.ToDouble( value ); }
                    catch{ value = Double.NaN; }
                }
                return new ListValue( (double) value );
              }
              // take advantage of flexible generic type: Value is either double or double[]
              if ( value.GetType().IsArray )
              {
                  // Non-double arrays are converted element by element. A single bad element
                  // becomes NaN, and the rest are still returned; for example, {1, "x", 3} gives
                  // {1, NaN, 3}.
                  if ( value.GetType() != typeof(double[]) )
                  {
                      Array arry = value as Array;
                      double[] values = new double[ arry.Length ];
                      for ( int i=0; i<arry.Length; ++i )
                      {
                          try{ values[i] = Convert.ToDouble( arry.GetValue(i) ); }
                          catch{ values[i] = Double.NaN; }
                      }
                      value = values;
                  }
                  return new ListValue( value as double[] );
              }
            }
            catch( Exception exc )
            { 
                TracePrint( TraceLevel.Error, "CalcDataHeadNumbQuery ERROR: {0}", exc.Message ); 
            }

            return new ListValue( Double.NaN ); // one of a thousand other failures, return bogus value
        }

        /// <summary>
        /// Report value of header data: string or String Serialization of number or 
        /// serialization of array of number.
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <param name="name">Name of the header data in question.</param>
        /// <returns></returns>
        /// repot String Serialization of Number or serialization of array of Number or
        /// empty string when failure
        /// <returns></returns>
        public string CalcDataHeadStrQuery( int index1, string name )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                return ""; 
            } // silently fail and return dummy value

            try
            {
              object value = trace.HeaderValue( name );
              if ( value == null ) 
              { 
                  return ""; 
              }
              // Only string and string[] headers are returned here. Numeric headers fall through
              // to the empty-string result.
              if ( value.GetType() == typeof(string) )
              {
                  return (string) value;
              }
              if ( value.GetType() == typeof(string[]) )
              {
                  return String.Join(",", value as string[]);
              }
            }
            catch( Exception exc )
            { 
                TracePrint( TraceLevel.Error, "CalcDataHeadStrQuery ERROR: {0}", exc.Message ); 
            }
            return ""; // one of a thousand other failures, return bogus value
        }

        /// <summary>
        /// Report the names of the tables that belong to the named trace.
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <returns>On success, String serialization of names delimited by a comma,
        /// On failure, empty string.</returns>
        public string CalcDataTablNamesQuery( int index1 )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null )
            { 
                return ""; 
            } // silently fail and return dummy value

            string[] value = trace.TableNames;
            if ( value == null )
            { 
                return ""; 
            } // try to send empty string rather then crash

            return string.Join(",", value);
        }

        /// <summary>
        /// Report the named or collective units of the traces headers for the named trace.
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <param name="name">If this parameter is empty, then returns the String serialization
        /// of the collective units used by the entire table, delimited by a comma.  Otherwise
        /// specifies the name of the table that requests the unit, whose Double value is
        /// returned by one of the following funcitons.</param>
        /// <returns>On success, the unit value; On failure, empty string.</returns>
        public string CalcDataTablUnitQuery( int index1, string name )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null ) { return ""; } // dummy value on failure

            // An empty name returns all table units joined by commas. A null name would throw,
            // because no null check is done here.
            if ( name.Length == 0 )
            {
                return string.Join(",", trace.TableUnits);
            }
            return trace.TableUnitAt( trace.TableIndex( name ) );
        }
        
        /// <summary>
        /// Report provisionally the named or collective values of the traces header.
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <param name="name">If this parameter is empty, then the return ListValue holds 
        /// the numerical interpretation of all header values serialized in a comma-delimited
        /// string by the preceeding function.  Otherwise, this parameter specifies the 
        /// name of the table whose return value is isolated within the return ListValue.
        /// </param>
        /// <returns>On success, returns the numerical value from the interface queried, 
        /// On failure double.NaN</returns>
        public ListValue CalcDataTablNumbQuery( int index1, string name )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null ) { return  new ListValue( Double.NaN ); } // dummy value

            // An empty name returns every table value. Otherwise only the one named entry is
            // wrapped.
            if ( name.Length == 0  )
            {
                return new ListValue( trace.TableValues );
            }    
            return new ListValue( trace.TableValueAt( trace.TableIndex( name ) ) );
        }

        /// <summary>
        /// Report provisionally the named or collective values of the traces header.
        /// </summary>
        /// <param name="index1">One-based trace index</param>
        /// <param name="name">If this parameter is empty, then this function returns the
        /// String representation of all header values, delimited by commas, whose numerical
        /// interpretation is provided by the preceeding function.  Otherwise, this parameter
        /// specifies the name of the table whose string representation is provided exclusively.
        /// </param>
        /// <returns>On success, the named or collective string value/s; On failure, empty string</returns>
        public string CalcDataTablStrQuery( int index1, string name )
        {
            ITraceView trace = this.TraceAt( index1 );
            if ( trace == null ) { return ""; } // dummy value
            try
            {
                // The exception handler covers unknown table names and null arrays, and returns ""
                // in those cases.
                if ( name.Length == 0 )
                {
                    return string.Join(",", trace.TableValuesStr);
                }
                return trace.TableValueStrAt( trace.TableIndex( name ) );
            }
            catch( Exception exc )
            { 
                TracePrint( TraceLevel.Error, "CalcDataTablStrQuery ERROR: {0}", exc.Message ); 
            }
            
            return ""; // unexpected failure, return empty string rather than risk crash
        }

        /// <summary>
        /// trcX, trcY and regX numbered from 0 to N
        /// 
        /// Copy trace data to datareg
        /// IMPORTANT! avoid using this function in Modaccu measurements
        /// </summary>
        /// <param name="trc0"> zero-Based trace index</param>
        /// <param name="reg0"> zero-Based data register index</param>
        public void CopyTraceToRegister(int trc0,int reg0)
        {
            try
            {
                // Both indices are zero-based here, unlike the one-based query methods. Failures,
                // including an out-of-range trace, are reported as a mass-storage error message
                // instead of being thrown.
                Traces[trc0].CopyToDataRegister( reg0 );
            }
            catch( Exception exc )
            {
                MessageService.PostErrorMsg( ScpiStatusNumber.MASS_STORAGE_ERROR, exc.Message );
            }
        }

        /// <summary>
        /// Sets the trace.DataName with a table/fractional-pixel string.
        /// </summary>
        /// <param name="trace">an I.dentifiable object abstracting the data source</param>
        /// <param name="sResult">serialization of a string array delimited by a comma as hint when to update table indicator</param>
        public virtual void SetTraceDataName( ITraceView trace, string sResult ) 
        {
            // Pure separates this code and handles invalid data as special case
        }

        public virtual void ConnectDataRegWithTrace()
        {
            // Pure separates this code and handles AmDataRegister.UpdateProvidedBy() invocation separately from this code
        }

        protected string[] _traceNames = null;
        /// <summary>
        /// contructs external names for the data from each trace
        /// </summary>
        public virtual string[] DataNames
        {
            get { return _traceNames; }
            set { _traceNames = value; }
        }

        #region Multi-meas
        /// <summary>
        /// Is this VSA app measurement active?
        /// </summary>
        public bool IsCurrentMeas
        {
            get
            {
                // This compares references, so it is true only when this exact instance is the
                // application's current measurement.
                return this == (ParentApplication.CurrentMeasurement as IVsaMeasurementBase);
            }
        }

        /// <summary>
        /// Is Single trigger mode set?
        /// </summary>
        public bool IsSingleMode
        {
            get
            {
                // This reads the continuous-mode flag of the application's current measurement,
                // not necessarily this one.
                return (!ParentApplication.CurrentMeasurement.ContinuousMode.Value);
            }
        }

        #endregion // Multi-meas


        /// <summary>
        /// Connect all objects, accounting state dependencies.
        /// </summary>
        protected virtual void ConnectRelatedDataObjects()
        {
            // Connection order matters. Superior parameters must be registered before the
            // dependents that name them, and ConnectMarker relies on averaging already being set
            // up by ConnectMeasSetup.
            ConnectFreqPoints();
            ConnectInput();
            ConnectWindowType();
            ConnectIFPath();
            ConnectRbw();
            ConnectMeasSetup();
            ConnectHwParms();
            ConnectFastAvg();
            ConnectStartStop();
            ConnectXScale();
            ConnectObw();
            ConnectYScale();
            ConnectTrigger();
            ConnectTrace();
            ConnectMarker();
            ConnectFixedEQ();
            ConnectUserCal();
            ConnectFastCapt();
            ConnectBbiq();
            ConnectExm();
        }
        protected IBooleanParameter _displayEnable = null;

        /// <summary>
        /// Connect Input-related objects.
        /// </summary>
        protected void ConnectInput()
        {
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Input Port"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Input Coupling"));
            DependencyResolver.Add(new InputCouplingDepInfo(DataDictionary, NameStringMeas.InputCouple,
                new string[] { "Input Coupling", "Input Port"}));
            //1st channel 
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BBIQ InputConfig I"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BBIQ InputConfig Q"));
            DependencyResolver.Add(new InputConnectDepInfo(DataDictionary, NameStringMeas.InputConnector,
                new string[] { "BBIQ InputConfig I", "Input Port" }));
           
            DependencyResolver.Add(new InputConnectDepInfo(DataDictionary, NameStringMeas.InputConnector2,
                new string[] { "BBIQ InputConfig Q", "Input Port" }));


            //1st channel 
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BBIQ InputImpedance I"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BBIQ InputImpedance Q"));
            DependencyResolver.Add(new InputImpedanceDepInfo(DataDictionary, NameStringMeas.InputImpedance,
                new string[] { "BBIQ InputImpedance I", "Input Port" }));
         

            DependencyResolver.Add(new InputImpedanceDepInfo(DataDictionary, NameStringMeas.InputImpedance2,
                new string[] { "BBIQ InputImpedance Q", "Input Port" }));
         

            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InputZCorrection"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BBIQ RefImpedance"));

            DependencyResolver.Add(new InputRefImpedanceDepInfo(DataDictionary, NameStringMeas.InputRefImped,
                new string[] { "InputZCorrection", "BBIQ RefImpedance",             	                          
							   "Input Port"}));

            DependencyResolver.Add(new InputRefImpedanceDepInfo(DataDictionary, NameStringMeas.InputRefImped2,
                new string[] { "InputZCorrection", "BBIQ RefImpedance",             	                          
							   "Input Port"}));

        }

        /// <summary>
        /// Connect all FixedEQ-related objects.
        /// </summary>
        protected void ConnectFixedEQ()
        {
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.FixedEQMode ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringMeas.EqualizeInvert ) );
            DependencyResolver.Add( new FixedEQDepInfo( DataDictionary, NameStringMeas.EqualizeOn, 
                new string[] { NameStringNewMeas.FixedEQMode, NameStringMeas.EqualizeInvert }) );
        }

        /// <summary>
        /// Connect FreqPoints object with dependency information.
        /// </summary>
        protected virtual void ConnectFreqPoints()
        {
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringMeas.InputBlockSize ) );
            DependencyResolver.Add( new FreqPointsDepInfo( DataDictionary, NameStringNewMeas.FreqPoints, 
                new string[] { NameStringMeas.InputBlockSize } ) );
            DependencyResolver.Add( new FreqPointsAutoDepInfo( DataDictionary, NameStringNewMeas.AutoFreqPoints ) );
        }

        /// <summary>
        /// Connect objects for measurement average setup.
        /// </summary>
        protected void ConnectMeasSetup()
        {
            // Each of these keys becomes a superior parameter, and the same array serves as the
            // dependency list for all three averaging dependents below.
            string[] measSetupValues = new string[] 
            { 
                "Continuous Mode", 
                NameStringNewMeas.AvgEnable, 
                NameStringNewMeas.AvgMode, 
                NameStringNewMeas.AvgType 
            };

            foreach ( string key in measSetupValues )
            {
                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, key ) );
            }

            DependencyResolver.Add( new GlacierAvgTypeDepInfo( DataDictionary, NameStringMeas.AverageType, measSetupValues ) );
            DependencyResolver.Add( new GlacierContDepInfo( DataDictionary, NameStringMeas.ContinuousSweep, measSetupValues ) );
            DependencyResolver.Add( new GlacierRepeatDepInfo( DataDictionary, NameStringMeas.AverageRestart, measSetupValues ) );
        }

        /// <summary>
        /// Connect hardware parameter objects with dependency information.
        /// </summary>
        protected void ConnectHwParms()
        {
            DependencyResolver.Add( new UWPathControlDepInfo( DataDictionary, "Microwave Path Control", "Input Port" ) );
            // Add dependencies on UWPathControlHwParm
            DependencyResolver.Add(new UWPathHwDepInfo(DataDictionary, NameStringUWPathControl.uWPathControl, "Microwave Path Control"));

            // The phase-noise hardware dependency is added only when the dictionary defines the
            // dual-loop parameter. Otherwise the SCPI parameter stays unconnected.
            if (DataDictionary.Contains(NameStringPhNoiseOptHwParm.PhaseNoiseOptDualLoop))
            {
                DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringNewMeas.PhNoiseOptScpi));
                DependencyResolver.Add(new PhaseNoiseOptHwDepInfo(DataDictionary, NameStringPhNoiseOptHwParm.PhaseNoiseOptDualLoop, NameStringNewMeas.PhNoiseOptScpi));
            }
            // The amplitude-correction dependencies are added only when the measurement
            // configuration enables them.
            if(AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig))
            {
                string[] amcDeps = new string[] {"AmpcorApplyCorrections","AmpcorState","AmpcorFrequencyInterpolation"};
                AmplitudeCorrectionUtilities.AddDepInfos(this,this.DependencyResolver);
                DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary,"AmpcorTableEditorState"));
                DependencyResolver.Add(new CorrectionStateDepInfo(DataDictionary));
                DependencyResolver.Add(new InstrUserCorrectionsHwDepInfo(DataDictionary,NameStringInstrUserCorrectionsHwParm.InstrUserCorrections,amcDeps));
            }
            
            // External Freq Ref Lock BW
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, "ExtFreqRefLockBW" ) );
            DependencyResolver.Add( new ExtFreqRefLockBwHwParmDepInfo( DataDictionary, NameStringNewMeas.ExtFreqRefLockBwHw, "ExtFreqRefLockBW" ) );
        }

        /// <summary>
        /// Connect the FastAvg quick sweep dependency objects.
        /// </summary>
        protected void ConnectFastAvg()
        {
            // SafeGet is used, so these entries are added even if the keyed parameter is missing
            // from the dictionary.
            DependencyResolver.Add( new FastAvgDepInfo( this, DataDictionary.SafeGet<IParameter>( NameStringMeas.AverageUpdateIsCnt ) ) );
            DependencyResolver.Add( new FastAvgDepInfo( this, DataDictionary.SafeGet<IParameter>( NameStringMeas.NumberOfAverages ) ) );
            DependencyResolver.Add( new FastAvgCountDepInfo( this, DataDictionary.SafeGet<IParameter>( NameStringMeas.AverageUpdate ),
                new string[] {NameStringMeas.AverageUpdateIsCnt, NameStringMeas.NumberOfAverages }) );
        }

        /// <summary>
        /// Connect marker dependency objects
        /// NOTE: this must take place after the averaging is set up in ConnectMeasSetup
        /// because of restrictions in the averaging for marker functions
        /// </summary>
        protected void ConnectMarker()
        {
            // One set of marker dependencies is created per marker index, starting from 0. The
            // band-edge entries depend on that marker's X position and band span.
            int num = (int) DataDictionary[global::Common.NameStringMarker.NumMarkers];

            for ( int i=0; i<num; i++ )
            {
                DependencyResolver.Add( new DeltaMarkerDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerMode, i ) ) );
                string index = global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerTraceNum, i );
                DependencyResolver.Add( new MarkerTraceDepInfo( DataDictionary, index ) );
                DependencyResolver.Add( new MarkerRefDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerRef, i ) ) );
                DependencyResolver.Add( new MarkerCountDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerCount, i ), new string[] { index } ) );
                DependencyResolver.Add( new MarkerStateDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerState, i ) ) );
                string keyMarkerX = global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerX, i );
                string keyMarkerBandSpan = global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerBandSpan, i );
                DependencyResolver.Add( new PureSuperiorDepInfo(DataDictionary, keyMarkerX ) );
                DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, keyMarkerBandSpan));
                DependencyResolver.Add( new BandPowerDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerBandLeft, i ), new String[] { keyMarkerX, keyMarkerBandSpan } ) );
                DependencyResolver.Add( new BandPowerDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringMarker.MarkerBandRight, i ), new String[] { keyMarkerX, keyMarkerBandSpan } ) );
            }
        }

        /// <summary>
        /// Connect the OBW dependency objects
        /// </summary>
        protected void ConnectObw()
        {
            // ObwPercentArray is indexed by trace, so it must hold at least NumTraces entries.
            int numTraces = (int) DataDictionary[global::Common.NameStringTrace.NumTraces];

            for ( int trc=0; trc<numTraces; trc++ )
            {
                string displayKey = global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.ObwPower, trc );
                string powerKey = NameStringMeas.ObwPercentArray[trc];
                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, powerKey ) );
                DependencyResolver.Add(new ObwScaleDepInfo(DataDictionary, displayKey, new string[] { powerKey }));
            }
        }

        /// <summary>
        /// Connect RBW dependency objects
        /// </summary>
        protected void ConnectRbw()
        {
            // The RBW-to-span coupling is skipped for digital demodulation measurements. The RBW
            // type, gate and time-length dependencies are always connected.
            if(!IsDigitalDemod)
            {
                DependencyResolver.Add( new ResBwDepInfo( DataDictionary, NameStringMeas.ResBW, NameStringMeas.InputSpan ) );
                DependencyResolver.Add( new RbwSpanRatioDepInfo( DataDictionary, NameStringMeas.RbwSpanRatio, new string[] { NameStringMeas.ResBW, NameStringMeas.InputSpan } ) );
            }
            DependencyResolver.Add(new ResBwTypeDepInfo(DataDictionary, NameStringMeas.RbwType, NameStringNewMeas.AutoFreqPoints));
            
            DependencyResolver.Add( new GateEnableDepInfo( DataDictionary, NameStringMeas.GateEnable ) );
            DependencyResolver.Add( new TimeLenDepInfo( DataDictionary, NameStringMeas.TimeMainLength ) );
        }

        /// <summary>
        /// Connect Start, Stop object dependencies
        /// </summary>
        protected virtual void ConnectStartStop()
        {
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringMeas.InputCenter ) );

            string[] startStopDependent = new string[] { NameStringMeas.InputCenter, NameStringMeas.InputSpan };
            CfSpanDepInfo startInfo = new CfSpanDepInfo( DataDictionary, NameStringNewMeas.StartFrequency, startStopDependent );
            DependencyResolver.Add( startInfo );
            DependencyResolver.Add( new CfSpanDepInfo( DataDictionary, NameStringNewMeas.StopFrequency, startStopDependent ) );

            // Explicitly adjust InputCenter, without triggering full CfSpanDepInfo resolution, so latter an communicate to hardware
            bool isDisabled = DependencyResolver.IsDisabled;
            if ( !isDisabled ) { DependencyResolver.Disable(); }
            // The start frequency is adjusted once while the resolver is disabled, so the
            // adjustment does not cascade into a full CfSpan resolution. The resolver is
            // re-enabled only if this method disabled it, which keeps a caller's disabled state
            // intact.
            startInfo.Adjust();
            if ( !isDisabled ) { DependencyResolver.Enable(); }

            // InputCenterStepAuto depends on InputCenter & InputSpan
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringMeas.InputCenterStepAuto ) );
            DependencyResolver.Add( new FreqStepAutoDepInfo( DataDictionary, NameStringMeas.InputCenterStep, new string[] { NameStringMeas.InputCenterStepAuto,NameStringMeas.InputSpan } ) );
            DependencyResolver.Add( new CurrentCFMinMaxDepInfo( _dataDictionary ) );
            DependencyResolver.Add( new EXMCFMinMaxDepInfo( _dataDictionary ) );
        }

        protected void ConnectTrace()
        {
            int numTraces = (int) DataDictionary[global::Common.NameStringTrace.NumTraces];

            for ( int trc=0; trc<numTraces; trc++ )
            {
                DependencyResolver.Add( new XEyeDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XEyeLength, trc ) ) );
                DependencyResolver.Add(new ApertureDepInfo(DataDictionary, global::Common.MeasUtil.KeyArray(global::Common.NameStringTrace.Aperture, trc)));
            }

            // This is null if the dictionary has no DisplayEnable entry or it is not a boolean
            // parameter.
            _displayEnable = DataDictionary["DisplayEnable"] as IBooleanParameter;
        }

        /// <summary>
        /// Connect the Trigger-related dependency objects
        /// </summary>
        protected void ConnectTrigger()
        {
            // The platform database must hold both boolean flags read below. A missing key would
            // fail the unboxing cast.
            Hashtable plat = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringMeas.TriggerType ) );
            // For things that don't have separate triggerId currently they mean Video trigger
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerVidDelay ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerVidDelayEnable ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerVidHoldoff ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerVidHoldoffEnable ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerVidHoldoffType ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerVidSlope ) );   
			
			DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerProtEventDelay ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerProtEventDelayEn ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerProtChDetDelay ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerProtChDetDelayEn ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerProtFrameDelay ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.TriggerProtFrameDelayEn ) );   
                       
			
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtDelay, 0 ) ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtDelayEnable,0 ) ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtHoldoff,0 ) ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtHoldoffEnable,0 ) ) );   
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtSlope,0 ) ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtLevel,0 ) ) );
		
            // On platforms that limit the external trigger holdoff type, that type follows the
            // external slope. Otherwise it is an independent superior parameter.
            if ((bool)plat["External1 Trigger Holdoff Type Limited"])
            {
                DependencyResolver.Add( new TriggerExtHoldoffTypeDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtHoldoffType,0 ),
                                         new string[] {global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtSlope, 0 ) }) ); 
            }
            else
            {
                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtHoldoffType,0 ) ) );   
            }


                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringRecord.RecTrigDelayMxa ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringRecord.RecTrigHoldoffMxa ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringRecord.RecTrigDelayEnable ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringRecord.RecTrigHoldoffEnable ) );

            DependencyResolver.Add( new TriggerTimeDepInfo( DataDictionary, NameStringMeas.TriggerDelay, 
                new string[] { NameStringMeas.TriggerType, NameStringNewMeas.TriggerVidDelay,NameStringNewMeas.TriggerVidDelayEnable,
                                global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtDelay,0 ), global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtDelayEnable,0 ),NameStringNewMeas.TriggerProtEventDelay,
                NameStringNewMeas.TriggerProtEventDelayEn,NameStringNewMeas.TriggerProtChDetDelay,NameStringNewMeas.TriggerProtChDetDelayEn,NameStringNewMeas.TriggerProtFrameDelay,NameStringNewMeas.TriggerProtFrameDelayEn } ) );
            
            // Trigger holdoff is coupled to its per-source settings only when the platform reports
            // auto-holdoff.
            bool autoArchieco = (bool)plat["Trig Auto-Holdoff Available"];
            if (autoArchieco)
            {
                DependencyResolver.Add(new TriggerTimeDepInfo(DataDictionary, NameStringMeas.TriggerHoldoff,
                    new string[] {  NameStringMeas.TriggerType, NameStringNewMeas.TriggerVidHoldoff,NameStringNewMeas.TriggerVidHoldoffEnable,
									 global::Common.MeasUtil.KeyArray(NameStringNewMeas.TriggerExtHoldoff, 0), global::Common.MeasUtil.KeyArray(NameStringNewMeas.TriggerExtHoldoffEnable, 0)}));
            }
			
            DependencyResolver.Add( new TriggerEnumDepInfo( DataDictionary, NameStringMeas.TriggerHoldoffType,
                new string[] { NameStringMeas.TriggerType,NameStringNewMeas.TriggerVidHoldoffType, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtHoldoffType,0 ) } ) );
            DependencyResolver.Add( new TriggerEnumDepInfo( DataDictionary, NameStringMeas.TriggerSlope,
                new string[] { NameStringMeas.TriggerType,NameStringNewMeas.TriggerVidSlope, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtSlope,0 ) } ) );
            DependencyResolver.Add( new TriggerExtLevelDepInfo( DataDictionary, NameStringMeas.TriggerExtLevel,
                new string[] { NameStringMeas.TriggerType, global::Common.MeasUtil.KeyArray( NameStringNewMeas.TriggerExtLevel,0 ) } ) );
           
            DependencyResolver.Add(new TriggerTimeDepInfo(DataDictionary, NameStringRecord.RecTrigDelay,
                new string[] { NameStringRecord.RecTrigType, NameStringRecord.RecTrigDelayMxa, NameStringRecord.RecTrigDelayEnable }));
            
            DependencyResolver.Add(new TriggerTimeDepInfo(DataDictionary, NameStringRecord.RecTrigHoldoff,
                new string[] { NameStringRecord.RecTrigType, NameStringRecord.RecTrigHoldoffMxa, NameStringRecord.RecTrigHoldoffEnable }));

            int numTraces = (int)DataDictionary[global::Common.NameStringTrace.NumTraces];
            
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringNewMeas.TriggerRefLine));
            
            for (int trc = 0; trc < numTraces; trc++)
            {
                DependencyResolver.Add(new TriggerRefLineDepInfo(DataDictionary, global::Common.MeasUtil.KeyArray(global::Common.NameStringTrace.TrigRefLineVis, trc),
                    new string[] { NameStringNewMeas.TriggerRefLine}));
            }
        }

        /// <summary>
        /// Connect the WindowType-related dependency objects
        /// </summary>
        protected void ConnectWindowType()
        {
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.FftWindowType ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringMeas.GateWindowSameAsMain ) );
            DependencyResolver.Add( new GateWindowDepInfo( DataDictionary, NameStringNewMeas.GateWindowType, new string[] { NameStringNewMeas.FftWindowType, NameStringMeas.GateWindowSameAsMain } ) );
            DependencyResolver.Add( new WindowTypeDepInfo( DataDictionary, NameStringMeas.WindowType, NameStringNewMeas.FftWindowType ) );
            DependencyResolver.Add( new WindowTypeDepInfo( DataDictionary, NameStringMeas.GateWindow, NameStringNewMeas.GateWindowType ) );
        }

        /// <summary>
        /// Connect the X-Scale dependency objects
        /// </summary>
        protected void ConnectXScale()
        {
            int numTraces = (int) DataDictionary[global::Common.NameStringTrace.NumTraces];

            for ( int trc=0; trc<numTraces; trc++ )
            {
                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XLeft, trc ) ) );
                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XRight, trc ) ) );
                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XScaleAuto, trc ) ) );
                DependencyResolver.Add( new XScaleParameterDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XRefValue, trc ),
                    new string[] { 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XLeft, trc ), 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XRight, trc ), 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XScaleAuto, trc ) } ) ); 
                DependencyResolver.Add( new XScaleParameterDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XWidth, trc ), 
                    new string[] { 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XLeft, trc ), 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XRight, trc ), 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XScaleAuto, trc ) } ) ); 
                DependencyResolver.Add( new XScaleParameterDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XRefPos, trc ),
                    new string[] { 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XLeft, trc ), 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XRight, trc ), 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.XScaleAuto, trc ) } ) );
            }
        }

        /// <summary>
        /// Connect the Y-Scale dependency objects
        /// </summary>
        protected virtual void ConnectYScale()
        {
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, NameStringNewMeas.RangeInDbm ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, "BBIQ I Range" ) );
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BBIQ Q Range"));
 
			// The first range channel depends on RF range and reference impedance. The second
			// depends only on the port and the Q range.
			DependencyResolver.Add( new RfBbiqRangeDepInfo( DataDictionary, NameStringMeas.InputRange,  new string[]{ "Input Port", "BBIQ I Range", NameStringNewMeas.RangeInDbm,NameStringMeas.InputRefImped } ) );
		    DependencyResolver.Add(new RfBbiqRangeDepInfo(DataDictionary, NameStringMeas.InputRange2, new string[] { "Input Port", "BBIQ Q Range" }));
            
			int numTraces = (int) DataDictionary[global::Common.NameStringTrace.NumTraces];

            for ( int trc=0; trc<numTraces; trc++ )
            {
                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.YRefPosEnum, trc ) ) );
                DependencyResolver.Add( new YRefPosDepInfo( DataDictionary, 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.YRefPos, trc ), 
                        new string[] { global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.YRefPosEnum, trc )}, trc ) );
                DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.YCoordinate, trc ) ) );
                DependencyResolver.Add( new YScaleLogLinDepInfo( DataDictionary, 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.YLogRatio, trc ), 
                        global::Common.MeasUtil.KeyArray( global::Common.NameStringTrace.YCoordinate, trc ) ) );
            }
        }

        /// <summary>
        /// Connect the Gain related dependency objects
        /// </summary>
        protected virtual void ConnectUserCal()
        {
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, "ExtGainDb" ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, "BBIQ ExtIGain" ) );
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BBIQ ExtQGain"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BBIQ QgainCoupled"));
            string[] depUsrCal = new string[] { "ExtGainDb", "Input Port", "BBIQ ExtIGain" };

            DependencyResolver.Add(new UserGainDepInfo(DataDictionary, NameStringMeas.UserGain, depUsrCal));

            string[] depUsrCal2 = new string[] { "Input Port", "BBIQ ExtIGain", "BBIQ ExtQGain", "BBIQ QgainCoupled" };

            DependencyResolver.Add(new UserGain2DepInfo(DataDictionary, NameStringMeas.UserGain2, depUsrCal2));
        
        }

        /// <summary>
        /// Connect IFPath dependency objects
        /// </summary>
        protected void ConnectIFPath()
        {
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, "IFPathModeAuto" ) );
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.NameStringIFPath.IFBwCurrent ) );
            DependencyResolver.Add( new VsaIFPathModeDepInfo( DataDictionary, global::Common.NameStringIFPath.VsaIFPathMode, new string[] { global::Common.NameStringIFPath.IFBwCurrent } ) );
            DependencyResolver.Add( new VsaIFTypeDepInfo( DataDictionary, global::Common.NameStringIFPath.IFType, new string[] { "IFPathModeAuto", global::Common.NameStringIFPath.VsaIFPathMode } ) ); 

            ConnectMaxSpan();
        }

        /// <summary>
        /// Connect the Max Span dependency objects.
        /// </summary>
        protected virtual void ConnectMaxSpan()
        {
            DependencyResolver.Add( new MaxSpanDepInfo( DataDictionary, NameStringMeas.InputSpan, new string[] { global::Common.NameStringIFPath.IFType } ) );
        }

        /// <summary>
        /// Connect the Fast Capture dependency objects
        /// </summary>
        protected void ConnectFastCapt()
        {
            DependencyResolver.Add( new HardwareParamDepInfo( DataDictionary, global::Common.NameStringFastCapt.FastCaptureBitPacking, true ) );
            DependencyResolver.Add(new FastCapMaxLenDepInfo(DataDictionary, global::Common.NameStringFastCapt.FastCaptureLength, new string[] { global::Common.NameStringFastCapt.FastCaptureBitPacking, global::Common.NameStringIFPath.IFBwCurrent, "Input Port" }));
            DependencyResolver.Add( new PureSuperiorDepInfo( DataDictionary, global::Common.NameStringFastCapt.FastCaptureBlockMax ) );
            DependencyResolver.Add( new MaxParamDepInfo( DataDictionary, global::Common.NameStringFastCapt.FastCaptureBlock, new string[] { global::Common.NameStringFastCapt.FastCaptureLength, global::Common.NameStringFastCapt.FastCaptureBlockMax } ) );
            DependencyResolver.Add( new MaxParamDepInfo( DataDictionary, global::Common.NameStringFastCapt.FastCapturePointer, global::Common.NameStringFastCapt.FastCaptureLength ) );
        }

        /// <summary>
        /// Connect the BBIQ dependency objects
        /// </summary>
        protected void ConnectBbiq()
        {
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, DependencyResolver);
        }

        /// <summary>
        /// Connect the External Mixer dependency objects
        /// </summary>
        protected void ConnectExm()
        {
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ExtMixBias"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ExtMixBiasState"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ExtMixCableIFLoss"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ExtMixBand"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "HarmonicTableType"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Harmonic"));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "LoDoubler"));

            DependencyResolver.Add(new ScaledPairDepInfo(DataDictionary, global::Common.NameStringExm.InpExmBias, 
                "ExtMixBias", 0.001)); 
            DependencyResolver.Add(new BoolDepInfo(DataDictionary, global::Common.NameStringExm.InpExmBiasEnabled, 
                "ExtMixBiasState", true)); 
            DependencyResolver.Add(new ScaledPairDepInfo(DataDictionary, global::Common.NameStringExm.InpExmCableIFLoss, 
                "ExtMixCableIFLoss", 1d)); 
            DependencyResolver.Add(new ExmSelectionDepInfo(DataDictionary, global::Common.NameStringExm.InpExmMixerSelection, 
                "ExtMixBand")); 

            DependencyResolver.Add(new ExmCustomDepInfo(DataDictionary, global::Common.NameStringExm.InpExmSubbandCount, 
                new string[] {
                    "ExtMixBand", "HarmonicTableType", "Harmonic", "LoDoubler" }));
        }

        /// <summary>
        /// Create ArrayElementEntries for the parameter arrays
        /// NOTE:  This step seems basic but is key for the Data Dictionary to record the
        /// states of the individual entries in the arrays when saving the Data Dictionary
        /// </summary>
        protected void CreateArrayElementEntries()
        {
            string[] arrays = new string[]
            {
                global::Common.NameStringTrace.Aperture,
                global::Common.NameStringTrace.ObwPower,
                global::Common.NameStringTrace.TrigRefLineVis,
                global::Common.NameStringTrace.XLeft,
                global::Common.NameStringTrace.XLog,
                global::Common.NameStringTrace.XWidth,
                global::Common.NameStringTrace.XRefPos,
                global::Common.NameStringTrace.XRefValue,
                global::Common.NameStringTrace.XRight,
                global::Common.NameStringTrace.XScaleAuto,
                global::Common.NameStringTrace.YCoordinate,
                global::Common.NameStringTrace.YRefPos,
                global::Common.NameStringTrace.YLogRatio,
                global::Common.NameStringTrace.YPerDiv,
                global::Common.NameStringTrace.YRefPosEnum,
                global::Common.NameStringTrace.DemodSymbolShape,
                global::Common.NameStringTrace.DemodStateShape,
                global::Common.NameStringTrace.DemodStateSize,
                global::Common.NameStringTrace.DemodTblFormat,
                global::Common.NameStringTrace.XEyeLength,				
                global::Common.NameStringTrace.DemodTimeUnit,
                global::Common.NameStringMarker.MarkerCount,
                global::Common.NameStringMarker.MarkerMode,
                global::Common.NameStringMarker.MarkerState,
                global::Common.NameStringMarker.MarkerRef,
                global::Common.NameStringMarker.MarkerTraceNum,
                global::Common.NameStringMarker.MarkerX,
                global::Common.NameStringMarker.MarkerXScpi,
                global::Common.NameStringMarker.MarkerY,
                global::Common.NameStringMarker.MarkerYImag,
                global::Common.NameStringMarker.MarkerZ,
                global::Common.NameStringMarker.MarkerZScpi,
                global::Common.NameStringMarker.MarkerBandLeft,
                global::Common.NameStringMarker.MarkerBandRight,
                global::Common.NameStringMarker.MarkerBandSpan,
				NameStringNewMeas.TriggerExtLevel,
                NameStringNewMeas.TriggerExtDelay,
                NameStringNewMeas.TriggerExtDelayEnable,
                NameStringNewMeas.TriggerExtHoldoff,
                NameStringNewMeas.TriggerExtHoldoffEnable,
                NameStringNewMeas.TriggerExtHoldoffType,
                NameStringNewMeas.TriggerExtSlope,


			};


            // Each array element is registered as its own dictionary entry, so saving and
            // recalling the dictionary keeps per-element state. Names that do not resolve to a
            // parameter array are skipped.
            foreach( string array in arrays )
            {
                IParameterArray arrayParam = DataDictionary[array] as IParameterArray;
                if ( arrayParam != null )
                {
                    for ( int i=0; i<arrayParam.Size; i++ )
                    {
                        DataDictionary.Add( arrayParam[i].Key, arrayParam[i] );
                    }
                }
            }
        }

        protected virtual void InitializeApplicationEvents()
        {
            // These subscriptions are never removed here, so the application keeps this
            // measurement reachable for as long as it lives.
            ParentApplication.Presetting += new EventHandler( OnApplicationPresetting );
            ParentApplication.Presetted += new EventHandler( OnApplicationPresetted );
            ParentApplication.StateRecalling += new EventHandler( OnApplicationStateRecalling );
            ParentApplication.StateRecalled += new EventHandler( OnApplicationStateRecalled );
            ParentApplication.StateSaving += new EventHandler( OnApplicationStateSaving );
            ((ISaveRecallable) ParentApplication.DataDictionary).Presetting += new EventHandler( OnModePresetting );
        }

        protected abstract void OnApplicationStateSaving(object sender, EventArgs e);
        protected abstract void OnApplicationStateRecalling(object sender, EventArgs e);
        protected abstract void OnApplicationStateRecalled(object sender, EventArgs e);
        protected abstract void OnApplicationPresetting(object sender, EventArgs e); 
        protected abstract void OnApplicationPresetted(object sender, EventArgs e); 
        protected abstract void OnModePresetting(object sender, System.EventArgs e); 
        public abstract bool UWPathControlEnabled {get;}
        public abstract bool IsDigitalDemod {get;}
        public abstract bool IsFskMod {get;}

        /// <summary>
        /// Switches the auto-coupled settings on or off and posts or clears the advisory message.
        /// </summary>
        public sealed override void DoAutoCouple( Types.CoupleType option ) 
        {
            bool coupleMode = (option == Types.CoupleType.CoupleModeAuto) ? true : false;
            // Resolution is deferred while many coupled parameters are changed, then run once.
            // Without this, each assignment in DoAutoCouple(bool) could trigger its own dependency
            // resolution against a half-updated state.
            DependencyResolver.DeferResolve();
            DoAutoCouple(coupleMode);
            // A single resolution pass runs over all parameters changed by DoAutoCouple(bool).
            DependencyResolver.Resolve();
            if (_messageService != null)
            {
                if (coupleMode)
                {
                    _messageService.PostAdvisoryMsg(ApplicationResource_.GetMessage(ResourceCatalog.files.Common.CommonResources.DependencyIdOnMessage));
                }
                else
                {
                    _messageService.ClearMsgLine();
                }
            }
        }  

        protected virtual void DoAutoCouple( bool coupleMode)
        {
            IDataDictionary dataDic = DataDictionary;
            
            // Automatic Center Step for start/stop
            int numTraces = (int) DataDictionary[global::Common.NameStringTrace.NumTraces];
            if ( dataDic.Contains( NameStringMeas.InputCenterStepAuto ) )
            {
                ((IDataObject)(dataDic.SafeGet<IParameter>( NameStringMeas.InputCenterStepAuto ))).Value = coupleMode;
            }
            // Automatic X scaling
            for ( int trc=1; trc<=numTraces; trc++ )
            {
                IBooleanParameter xscaleAuto = MeasUtil.StateIndex1( dataDic, 
                                               global::Common.NameStringTrace.XScaleAuto, trc ) as IBooleanParameter;
                // This assumes every trace has an XScaleAuto boolean parameter. A missing entry
                // yields null here and throws.
                xscaleAuto.Value = coupleMode;
                
                // Yscale Unit enable/disable offset ofset and user Gain      
                    IEnumParameter ampUnits = MeasUtil.StateIndex1( dataDic, 
                                                    global::Common.NameStringTrace.YUnit, trc ) as IEnumParameter;
                ((IDataObject)ampUnits).Value = YUnitType.Auto;
            }
            //Automatic AutoFreqPoints
            if ( !IsDigitalDemod && dataDic.Contains(NameStringNewMeas.AutoFreqPoints))
            {
                ((IDataObject)dataDic.SafeGet<IParameter>(NameStringNewMeas.AutoFreqPoints)).Value = coupleMode;
            }

            ((IDataObject)dataDic.SafeGet<IParameter>(NameStringMeas.AverageUpdateIsCnt)).Value = coupleMode;
        }

        /// <summary>
        /// Trace 1 uses the bare key and later traces get a ".TraceN" suffix. For example,
        /// ("ObwVisible", 3) gives "ObwVisible.Trace3".
        /// </summary>
        protected string KeyTrcObwAcp(string baseName, int iTrc)
        {
            if (iTrc == 1) return baseName;
            else return String.Format("{0}.Trace{1}", baseName, iTrc);
        }
        
        protected virtual void AcpVisible_ValueChanged(object sender, System.EventArgs e)
        {
            int iTrc;
            IParameter param = sender as IParameter;
            string key = param.Key;

            // The trace index is taken from the last character of the key, matching the ".TraceN"
            // suffix built by KeyTrcObwAcp. "X.Trace3" gives index 2, and a key with no digit 2 to
            // 6 after position 0 maps to trace 0. Only single-digit suffixes are parsed.
            if (key.LastIndexOfAny(new char[] { '2', '3', '4', '5', '6' }) > 0)
            {
                // Subtracting one converts the one-based trace number in the key to a zero-based
                // index into Traces.
                iTrc = Int32.Parse(key.Substring(key.Length - 1)) - 1;
            }
            else
            {
                iTrc = 0;
            }
            if (Traces != null)
            {
                ITraceView trace = Traces[iTrc];
                if (trace != null && trace.Custom != null)
                {
                    ((IDisplayTrace)trace.Custom).AcpVisible = (bool)param.Value;
                }
            }
        }
        
        protected virtual void ObwVisible_ValueChanged(object sender, System.EventArgs e)
        {
            int iTrc;
            IParameter param = sender as IParameter;
            string key = param.Key;

            // The index is derived as in AcpVisible_ValueChanged: the final digit minus one gives
            // a zero-based trace index, and any other key falls back to trace 0.
            if ( key.LastIndexOfAny( new char[]{'2','3','4','5','6'} ) > 0 )
            {
               iTrc = Int32.Parse(key.Substring(key.Length-1))-1;
            }
            else
            {
               iTrc = 0;
            }
            if (Traces != null)
            {
                ITraceView trace = Traces[iTrc];
                if ( trace != null && trace.Custom != null )
                {
                    ((IDisplayTrace)trace.Custom).ObwVisible = (bool)param.Value;
                }
            }
        }

        IApplication IVsaMeasurementBase.ParentApplication
        {
            get { return base.ParentApplication; }
            set { base.ParentApplication = value; }
        }
    }
}
