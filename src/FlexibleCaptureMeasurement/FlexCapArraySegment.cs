namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using Agilent.Common.MemoryManager;

	/// <summary>
	/// A growable segment; each Add resizes by exactly the amount appended, so adding n items one
	/// at a time costs n resizes.
	/// </summary>
	public class FlexCapArraySegment<T> : ArraySegmentEx<T>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FlexCapArraySegment():base()
		{ }

		/// <summary>
		/// Reset Array Length to 0
		/// </summary>
		public void ResetArray()
		{
			Resize(0);
		}

		/// <summary>
		/// Add new value
		/// </summary>
		/// <param name="newValue">New Value</param>
		public void Add(T newValue)
		{
			int iCurrentPos = Length;
			// The old length is captured before resizing, and the new item goes there; for
			// example, length 4 becomes 5 with the item at index 4.
			Resize(Length + 1);
			this[iCurrentPos] = newValue;
		}

		/// <summary>
		/// Add new value
		/// </summary>
		/// <param name="newValueArray">New new value array</param>
		public void Add(ArraySegmentEx<T> newValueArray)
		{
			int iCurrentPos = Length;
			Resize(Length + newValueArray.Length);
			// Appends after the existing items; adding 3 items to a length of 4 fills indices 4 to
			// 6.
			newValueArray.CopyTo(this, iCurrentPos);
		}

		/// <summary>
		/// Add new value using Array_T
		/// </summary>
		/// <param name="newValueArray">Reference of new value array</param>
		public void Add(T[] newValueArray)
		{
			int iCurrentPos = Length;
			Resize(Length + newValueArray.Length);
			CopyFrom(newValueArray, iCurrentPos);
		}
	}
}
