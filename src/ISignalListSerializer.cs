using System;
using System.Collections.Generic;
using System.IO;
using BriroDor.Serialize;

using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
	/// <summary>
	/// This interface defines an object that keeps track of a signal lists serialization routines.
	/// </summary>
    public interface ISignalListSerializer
    {
		/// <summary>
		/// Export the signal list as a string.
		/// </summary>
		/// <param name="sw">Writer to use during export.</param>
		/// <returns>String containing all the exported data.</returns>
		string ExportSignalListString(StreamWriter sw);
		/// <summary>
		/// Import the signal list.
		/// </summary>
		/// <param name="index">Index to import to or -1 for appending.</param>
		/// <param name="text">Text to import from.</param>
		/// <param name="warnings">Any warnings encountered while importing.</param>
        void ImportSignalListString(int index, string text,
            List<IRecallWarning> warnings = null);

		/// <summary>
		/// Writes out header information for the signal list.
		/// </summary>
		/// <param name="tw">Writer to write header to.</param>
		void ExportHeader(TextWriter tw);
    }
}
