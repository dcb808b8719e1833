using System;
using BriroDor.Vsa;
using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
	#region MeasData class
	//----------------------------------------------------------------------------
	// Class:  MeasData
	//----------------------------------------------------------------------------
	/// <summary>
	/// MeasData Class used to provide a static View of data. 
	/// This class supports a method of returning a pointer to an AgtVsa.IDataVector.
	/// Rather that having Measurements create and send IDataVector, 
	/// measurements can use the MeasData class and allow MeasurementMain to create an IDataVector
	/// for communications with VSA Asis.
	/// <seealso cref="MeasurementMain">MeasurementMain Class</seealso>
	/// <seealso cref="MeasurementSuper">MeasurementSuper Class</seealso>
	/// </summary>
	internal class MeasData
	{
		/// <summary>
		/// Only the low 16 bits of the stored LED bits reach callers of Status; any higher flags
		/// are stripped before the value leaves this class.
		/// </summary>
		const MeasurementDataStatus DataStatusMask = (MeasurementDataStatus)0x0000FFFF; // mask for valid bits that we'll allow through

		// data type codes used by the data vector
		const short NumTypeUnknown = 0;
		/// <summary>
		/// These codes are passed straight to the vector's copy and allocate calls, so they must
		/// match the numeric type codes the vector itself uses.
		/// </summary>
		const short NumTypeInt16 = 2;
		const short NumTypeInt32 = 3;
		const short NumTypeFloat = 4;
		const short NumTypeDouble = 5;

		#region Private variables

		/// <summary>
		/// Holds the vector this instance created itself, so it can be released once a caller swaps
		/// in a different vector.
		/// </summary>
		private AgtVsaDataLib.IDataVector	_myData;
		/// <summary>
		/// The vector currently in use, which may be owned by someone else and is never released
		/// here.
		/// </summary>
		private AgtVsaDataLib.IDataVector	_data;
		private StateDictionary		_state; 
		protected bool              _isReadOnly;

		#endregion

		private void ThrowIfDisposed()
		{
		}

		#region Constructor

		/// <summary>
		/// Private constructor used to force the use of the NewDataVector property.
		/// </summary>
		internal MeasData() 
			: this(NewDataVector)
		{
			// The chained constructor has already stored the new vector in _data; remembering it
			// here marks it as owned, so a later DataVector assignment releases it.
			_myData = _data;
		}

		/// <summary>
		/// Handlers receive the backing field by reference and may replace the vector before it is
		/// read.
		/// </summary>
		internal delegate void DataVectorEventHandler(object sender, ref AgtVsaDataLib.IDataVector value);
		/// <summary>
		/// Used to override setting and getting DataVector objects
		/// </summary>
		internal event DataVectorEventHandler OnDataVector;


		/// <summary>
		/// Two nulls compare equal and one null does not; any argument that is not an IDataVector
		/// makes the result false.
		/// </summary>
		internal static bool IsEqualDataVector(object vector1, object vector2)
		{
			if ( vector1 == null && vector2 == null )
				return true;

			if ( vector1 == null || vector2 == null )
				return false;

			AgtVsaDataLib.IDataVector v1 = vector1 as AgtVsaDataLib.IDataVector;
			AgtVsaDataLib.IDataVector v2 = vector2 as AgtVsaDataLib.IDataVector;

			if ( v1 == null || v2 == null )
				return false;

			// Different objects still count as equal when their IDs match, so distinct wrappers
			// around the same data compare equal.
			if ( v1 != v2 )
			{
				// In some cases, IsEqualDataVector is called against two different
				// objects that contain the same value when they should be treated
				// the same. For example, PrescaleCounter.DataVector is being passed
				// to a GraphicsMeasData object. We prefer we don't have to fix this
				// because the prescale counter has to allocate 500-3000 data vectors 
				// per tune in the open design and each one costs 80bytes in the heap.
				// We need a way of ID-ing our data and this is one way.
				if ( v1.ID == v2.ID )
					return true;

				return false;
			}

			return true;
		}

		/// <summary>
		/// Creates a fresh vector through its COM ProgID on every read; this returns null when the
		/// class is not registered or creation throws, so callers must handle null.
		/// </summary>
		internal static AgtVsaDataLib.IDataVector NewDataVector
		{
			get
			{
				Type	type;
				
				using (ComUtil.Context ctx = new ComUtil.Context())
				{
					// A null type means the ProgID is not registered on this machine.
					type = Type.GetTypeFromProgID("AgtVsa.DataVector");
					if (type == null) return null;

					try
					{
						object newObj = Activator.CreateInstance(type);
						// If the created object does not implement IDataVector, the cast leaves
						// result null and null is returned.
						AgtVsaDataLib.IDataVector result = newObj as AgtVsaDataLib.IDataVector;
						return result;
					}
					catch
					{
						// Activator.CreateInstance failed, not impossible, but not exactly common either.
						// Don't pass a possibly corrupt message up the line.
					}
					
					return null;
				}
			}
		}

        internal MeasData(AgtVsaDataLib.IDataVector data)
        {
            // This goes through the property setter; _myData is still null at this point, so
            // nothing is released yet.
            DataVector = data;
	        _state = new StateDictionary(this);
        }

		internal AgtVsaDataLib.IDataVector DataVector
		{
			get
			{
				ThrowIfDisposed();
				// Handlers may redirect _data by reference on every read, which changes the stored
				// field as well.
				if ( OnDataVector != null )
					OnDataVector(this, ref _data);
				if ( _data == null )
					return null;
				// The getter returns the vector's UnkDataVector cast to IDataVector, not the field
				// itself.
				return _data.UnkDataVector as AgtVsaDataLib.IDataVector;
			}
			set
			{
				ThrowIfDisposed();
				_data = value;
				// Releases the self-created vector the first time a different one is assigned;
				// assigning the same vector again keeps it alive.
				if ( _myData != null && _data != _myData )
				{
					ComUtil.ForceReleaseComObject(_myData);
					_myData = null;
				}
			}
		}

		#endregion

		#region Public Properties and Methods

		/// <summary>
		/// Set read-only status.
		/// </summary>
		/// <remarks>
		/// Supports the SetReadOnly property, 
		/// while set, the data and state properties do not accept new data. 
		/// </remarks>
		public bool SetReadOnly { set {
			ThrowIfDisposed();
			_isReadOnly = value; }
		}
		
		/// <summary>
		/// Check ReadOnly. Throw an exception if the sate is ReadOnly
		/// </summary>
		public void CheckReadOnly()
		{
			ThrowIfDisposed();
			// Callers that test for read-only get a NotImplementedException, not an
			// InvalidOperationException, so catch blocks must match that type.
			if (_isReadOnly)
				throw new NotImplementedException("IsReadOnly is true");
		}
		
		private void CheckPersist()
		{
		}

		public bool IsReadOnly { get {
			ThrowIfDisposed();
			return _isReadOnly; 
		} }
		/// <summary>
		/// Current total capacity; always >= than Points. Data is kept
		/// up to the capacity size.
		/// </summary>
		public int Capacity { get {
			ThrowIfDisposed();
			return DataVector.AllocCnt; 
		} }

        /// <summary>
        /// Guarantee the vector has this much capacity without allocating new memory.
        /// Data _may_ be disposed.
        /// </summary>
        public void MinimumCapacity(Type type, int points, bool isComplex)
        {
	        ThrowIfDisposed();
	        CheckReadOnly();
	        // The type passes through DataTypeOf, so any type other than Int16, Int32, float or
	        // double, or arrays of them, is sent as code 0.
	        DataVector.DataSetNoRealloc(DataTypeOf(type), points, isComplex);
        }
		public void Allocate(Type type, int points, bool isComplex)
		{
	        ThrowIfDisposed();
	        CheckReadOnly();
	        DataVector.DataAllocate(DataTypeOf(type), points, isComplex);
		}
		public void Allocate(int points, bool isComplex)
		{
			// The overload without a type always allocates float samples.
			Allocate(typeof(float), points, isComplex);
		} 

		/// <summary>
		/// Determines whether the data is complex.
		/// </summary>
		public bool IsComplex
		{
			get 
			{
				ThrowIfDisposed();
				return DataVector.Complex;
			}
			set
			{
			    ThrowIfDisposed();
			    CheckReadOnly();
				DataVector.Complex = value;
			}
		}

		/// <summary>
		/// Number of data points.
		/// </summary>
		/// <remarks>
		/// This always returns the actual number of data points, not counting
		/// any capacity. It will grow capacity,
		/// preserving data up to the minimum of the old and new points.
		/// Setting it to a lower number will cause new matches to be appended
		/// to the old array, as if the new points were capacity points.
		/// </remarks>
		public int Points {
			get 
			{
				ThrowIfDisposed();
				return DataVector.Points;
			}
			set
			{
				ThrowIfDisposed();
				CheckReadOnly();
				DataVector.Points = value;
			}
		}

		/// <summary>Convert an AgtVsaDataLib type to a System.Type.</summary>
		private static Type DataTypeOf(short dataType)
		{
			switch (dataType)
			{
			case NumTypeInt16:	return typeof(Int16);
			case NumTypeInt32:	return typeof(Int32);
			case NumTypeFloat:	return typeof(float);
			case NumTypeDouble: return typeof(double);
			default:
				// Any other code, including the unknown code 0, maps to null, so DataType can be
				// null.
				return null;
			}
		}

		/// <summary>Convert a System.Type to an AgtVsaDataLib type.</summary>
		private static short DataTypeOf(Type dataType)
		{
			// Array types map to the same code as their element type, which lets callers pass
			// either typeof(float) or typeof(float[]).
			if (dataType == typeof(Int16) || dataType == typeof(Int16[]))
				return NumTypeInt16;
			if (dataType == typeof(Int32) || dataType == typeof(Int32[]))
				return NumTypeInt32;
			if (dataType == typeof(float) || dataType == typeof(float[]))
				return NumTypeFloat;
			if (dataType == typeof(double) || dataType == typeof(double[]))
				return NumTypeDouble;
			return NumTypeUnknown;
		}

		/// <summary>
		///  Returns  the data type that is used currently.
		/// </summary>
		public Type DataType
		{
			get
			{
				ThrowIfDisposed();
				return DataTypeOf(DataVector.DataType);
			}
		}


		/// <summary>
		/// Get/Set data to/from double or float array.
		/// </summary>
		/// <remarks>
		/// This allows you to get and set all the data with a float array,
		/// without having to set and get the Points and IsComplex
		/// independently. This copies the data from the data array
		/// to the vector. It does not retain a pointer to the original array.
		/// </remarks>
		public Array Data
		{
			get
			{
				ThrowIfDisposed();
				CheckPersist();

				Type dataType = DataType;

				if ( dataType == typeof(float) )
					return FloatData;

				if ( dataType == typeof(double) )
					return DoubleData;

				// Types other than float and double fall back to the vector's own copy, which may
				// not be a float or double array.
				return DataVector.DataCopy as Array;
			}
			set
			{
				ThrowIfDisposed();
				CheckPersist();
				CheckReadOnly();
				if (value == null)
					throw new ArgumentNullException("value");
				// Both length and destinationSize equal the array length, so the whole vector is
				// replaced from index 0.
				SetData(value, 0,0, value.Length, value.Length);
			}
		}

		/// <summary>
		/// Copy data to/from float array.
		/// </summary>
		/// <remarks>See the GetData() to SetData()</remarks>
		public unsafe float[] FloatData
		{
			get
			{
				ThrowIfDisposed();
				CheckPersist();

				// The count is in floats, not points; a complex vector holds two floats per point,
				// so 100 complex points gives 200.
				int floatCount = DataVector.Points*(DataVector.Complex? 2: 1);
				// An empty vector returns null, not an empty array.
				if (floatCount <= 0) return null;
				float[] data = new float[floatCount];
				fixed(float* pData = data)
				{
					// The pointer is only valid inside the fixed block, which is why the copy runs
					// here.
					DataVector.GetDataCopy((long)pData, NumTypeFloat, 0, floatCount);
				}
				return data;
			}
			set
			{
				int valueLength = value == null? 0: value.Length;
				// A null array gets past this line with length 0 but is rejected by SetData with
				// ArgumentNullException.
				SetData(value, 0, 0, valueLength, valueLength);
			}
		}
		/// <summary>
		/// Copy data to/from double array.
		/// </summary>
		/// <remarks>See the GetData() to SetData()</remarks>
		public unsafe double[] DoubleData
		{
			get
			{
				ThrowIfDisposed();
				CheckPersist();

				int floatCount = DataVector.Points*(DataVector.Complex? 2: 1);
				if (floatCount <= 0) return null;
				double[] data = new double[floatCount];
				fixed(double* pData = data)
				{
					DataVector.GetDataCopy((long)pData, NumTypeDouble, 0, floatCount);
				}
				return data;
			}
			set
			{
				int valueLength = value == null? 0: value.Length;
				SetData(value, 0, 0, valueLength, valueLength);
			}
		}
		/// <summary>
		/// Copy data to and from external array.
		/// </summary>
		/// <remarks>The data must be an array of float or 
		/// an array of Double.</remarks>
		/// <param name="destinationArray">Value to be copied to.</param>
		/// <param name="destinationIndex">Index in destinationArray where the transfer is to begin.</param>
		/// <param name="sourceIndex">Starting float index (not point) in value where transfer is to begin. 
		/// The size of points depends on IsComplex setting.</param>
		/// <param name="length">Number of floats to be transferred.</param>
		/// <exception cref="ArgumentException">If value is not a float or a Double array.</exception>
		/// <exception cref="ArgumentNullException">If value is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If the ranges don't seem to be consistent.</exception>
		public unsafe void GetData
			( Array destinationArray
			, int destinationIndex
			, int sourceIndex
			, int length)
		{
			ThrowIfDisposed();
			CheckPersist();
			// The size is counted in floats, so sourceIndex and length below are float offsets and
			// not point offsets.
			int floats = DataVector.Points*(DataVector.Complex? 2: 1); // size of data

			if (destinationArray == null)
				throw new ArgumentNullException ("destinationArray");
			if (destinationIndex < 0)
				throw new ArgumentOutOfRangeException ("destinationIndex");

			// Example: a 10-element array with destinationIndex 4 accepts a length of at most 6.
			if (destinationArray.Length < destinationIndex + length || length < 0)
				throw new ArgumentOutOfRangeException ("length");
			if (sourceIndex < 0)
				throw new ArgumentOutOfRangeException ("sourceIndex");
			// Example: 5 complex points hold 10 floats, so sourceIndex 8 allows a length of at
			// most 2.
			if (floats < sourceIndex + length)
				throw new ArgumentOutOfRangeException ("length");

			Type arrayType = destinationArray.GetType();
			if (arrayType == typeof (float[]))
			{
				fixed(float* pData = (float[])destinationArray)
				{
					float* pDest = pData + destinationIndex;
					DataVector.GetDataCopy((long)pDest, NumTypeFloat, sourceIndex, length);
				}
			}
			else if (arrayType == typeof (double[]))
			{
				fixed(double* pData = (double[])destinationArray)
				{
					double* pDest = pData + destinationIndex;
					DataVector.GetDataCopy((long)pDest, NumTypeDouble, sourceIndex, length);
				}
			}
			else
				throw new ArgumentException("Array must be float or double", "destinationArray");
		}

		/// <summary>
		/// Copy data to and from external array.
		/// </summary>
		/// <remarks>The data must be an array of float or 
		/// an array of Double.</remarks>
		/// <param name="sourceArray">Value to be copied.</param>
		/// <param name="sourceIndex">Index in sourceArray to start copying.</param>
		/// <param name="destinationIndex">Starting point index.</param>
		/// <param name="length">Number of floats (not points) to be copied.</param>
		/// <param name="destinationSize">This is the size of the destination buffer in floats. 
		/// This is ignored if it is zero.</param>
		/// <exception cref="ArgumentException">If value is not a float or a Double array.</exception>
		/// <exception cref="ArgumentNullException">If value is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If the ranges don't seem to be consistent.</exception>
		public unsafe void SetData
			( Array sourceArray
			, int sourceIndex
			, int destinationIndex
			, int length
			, int destinationSize)
		{
			ThrowIfDisposed();
			CheckPersist();
			CheckReadOnly();

			if (sourceArray == null)
				throw new ArgumentNullException ("sourceArray");
			if (sourceIndex < 0)
				throw new ArgumentOutOfRangeException ("sourceIndex");
			if (sourceArray.Length < sourceIndex + length  || length < 0)
				throw new ArgumentOutOfRangeException ("length");

			if (destinationSize < 0)
				throw new ArgumentOutOfRangeException ("destinationSize");
			if (destinationIndex < 0)
				throw new ArgumentOutOfRangeException ("destinationIndex");
			// This check never skips a zero destinationSize, so destinationSize 0 accepts only
			// length 0 at index 0.
			if (destinationSize < destinationIndex + length)
				throw new ArgumentOutOfRangeException ("length");

			Type arrayType = sourceArray.GetType();
			if (arrayType == typeof (float[]))
			{
				fixed(float* pData = (float[])sourceArray)
				{
					float* pSource = pData + sourceIndex;
					// Pinning keeps the GC from moving the array while the vector copies from the
					// raw address.
					DataVector.SetDataCopy((long)pSource, NumTypeFloat, destinationIndex, length, destinationSize);
				}
			}
			else if (arrayType == typeof (double[]))
			{
				fixed(double* pData = (double[])sourceArray)
				{
					double* pSource = pData + sourceIndex;
					DataVector.SetDataCopy((long)pSource, NumTypeDouble, destinationIndex, length, destinationSize);
				}
			}
			else
				throw new ArgumentException("Array must be float or double", "sourceArray");
		}
		public void CopyTo(MeasData dst)
		{
			ThrowIfDisposed();
			MeasData d = dst;
			// The read-only rule is checked on the destination because that is the object being
			// written; the source may be read-only.
			d.CheckReadOnly();
			// The destination vector is passed as the concrete VsaDataVector type; if it is some
			// other implementation, null is passed.
			DataVector.CopyTo(d.DataVector as TallalorVsaDataLib.VsaDataVector);
		}

		#endregion

		#region MeasData accessors to StateDictionary items

		/// <summary>Access to the StateDictionary</summary>
		public StateDictionary State { get { ThrowIfDisposed(); return _state; } }

		/// <summary>X axis displayed start</summary>
		public double XStart
		{
			get {ThrowIfDisposed(); return State.Value("XStart", 0.0);}
			set {ThrowIfDisposed(); CheckReadOnly(); State["XStart"]=value;}
		}
		/// <summary>Delta between values in X direction</summary>
		public double XDelta
		{
			get {ThrowIfDisposed(); return State.Value("XDelta", 0.0);}
			set {ThrowIfDisposed(); CheckReadOnly(); State["XDelta"]=value;}
		}

		/// <summary>Data is valid</summary>
		public MeasurementDataStatus Status { get { ThrowIfDisposed(); return State.Value<MeasurementDataStatus>("TrcLedBits", MeasurementDataStatus.None) & DataStatusMask; } }


		/// <summary>Measurement generated data valid</summary>
		public bool IsRecorded
		{
			// Data counts as recorded only when the vector holds at least one point and the state
			// flag is true.
			get {ThrowIfDisposed(); return Points>0 && State.Value("DataRecorded", false); }
		}
		/// <summary>Reason measurement data invalid</summary>
		public string IndicatorReason
		{
			get {ThrowIfDisposed(); return State.Value("TrcLedReason", ""); }
		}
		/// <summary>Measurement data indicator</summary>
		public string Indicator
		{
			get {ThrowIfDisposed(); return State.Value("TrcLedStr", ""); }
		}

		#endregion

		#region Summary values
		private int SummaryIndexOf(string name)
		{
			string[] names = SummaryNames;
			if (names == null || string.IsNullOrEmpty(name))
				return -1;
			
			// Names are compared in upper invariant case, so a lookup such as "Power" matches
			// "POWER".
			name = name.ToUpperInvariant();
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i].ToUpperInvariant() == name)
					return i;
			}
			return -1;
		}

		/// <summary>Returns an array of the summary names</summary>
		public string[] SummaryNames
		{
			get 
			{
				ThrowIfDisposed();
				string names = State.Value<string>("SummaryValueNames", "");
				if (string.IsNullOrEmpty(names))
					return null;
				// Names are split on commas with no trimming, so spaces around the commas become
				// part of the names.
				return names.Split(",".ToCharArray());
			}
		}
		
		/// <summary>Returns a summary indexed by position; unit is bundled with the value</summary>
		/// <param name="index0">position in vector, zero-based index</param>
		/// <returns>Bundled value</returns>
		public object Summary(int index0)
		{
			ThrowIfDisposed();
			// Position index0 selects an entry in SummaryValueIdxs; that entry is the key index of
			// the stored value.
			Array idxs = State.Value("SummaryValueIdxs");
			if (idxs == null || index0 < 0 || index0 >= idxs.Length)
				return null;
			// The value of our SummaryValueIdxs array contains
			// the INDEX into that same SummaryValue array that we need
			// to look up the values data is contained in 
			int idx = 0;
			if (!Int32.TryParse(idxs.GetValue(index0).ToString(), out idx))
				return null;
			// Key indices start at 1; zero, negative or unparseable entries give null.
			if (idx < 1)
				return null;			
			string key = _state.SubKey("SummaryValue", "Idx", idx);
			if (!State.Exists(key))
				return null;
			return State[key];
		}
		/// <summary>Returns a summary given a case-insensitive name; unit is bundled with the value</summary>
		/// <param name="name">name case-insensitive</param>
		/// <returns>Bundled value</returns>
		public object Summary(string name) 
		{
			ThrowIfDisposed();
			int index0 = SummaryIndexOf(name);
			if (index0 < 0)
				return null;
			return Summary(index0);
		}
		/// <summary>Returns a summary's unit indexed by position</summary>
		/// <param name="index0">position in vector, zero-based index</param>
		/// <returns>Unit</returns>
		/// <remarks>
		/// The value will be representable in this unit, which should be
		/// appropriate for the screen, and useful in arithmetic. Bundled values should be
		/// in that same unit.
		/// A sample unit might be "Hz", "s", or "radians".
		/// </remarks>
		public string SummaryUnit(int index0) 
		{
			ThrowIfDisposed();
			string names = State.Value<string>("SummaryValueUnits", null);
			if (names == null)
				return null;
			// Units are split by position, so they line up with SummaryNames only when both lists
			// have the same order and count.
			string[] units = names.Split(",".ToCharArray());
			if (units == null || index0 < 0 || index0 >= units.Length)
				return null;
			return units[index0];
		}

		/// <summary>Returns a summary unit given a case-insensitive name.</summary>
		/// <param name="name">name case-insensitive</param>
		/// <returns>unit string</returns>
		public string SummaryUnit(string name) 
		{
			ThrowIfDisposed();
			int index0 = SummaryIndexOf(name);
			if (index0 < 0)
				return null;
			return SummaryUnit(index0);
		}

		#endregion
	}
	#endregion
}
