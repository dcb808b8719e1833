/*
 * Maps platform data-dictionary strings to the strings VSA uses, through five lookup tables that
 * the constructor creates and then fills by calling the virtual InitializeTranslateTable. The Get
 * methods for keys, units, formats, SCPI and display text each look their argument up in one table
 * and return the mapped string, or null when there is no entry. The remaining Get methods are
 * defaults that report nothing found, and a subclass can override them together with
 * InitializeTranslateTable.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	/// <summary>
	/// For translate strings used in platform data dictionary to strings used in VSA.
	/// </summary>
	public class AutoStateFactoryTranslater
	{
		protected Hashtable _keyStringsTable;
		protected Hashtable _unitStringsTable;
		protected Hashtable _formatStringsTable;
		protected Hashtable _scpiStringsTable;
		protected Hashtable _displayStringsTable;

		public AutoStateFactoryTranslater()
		{
			_keyStringsTable = new Hashtable();
			_unitStringsTable = new Hashtable();
			_formatStringsTable = new Hashtable();
			_scpiStringsTable = new Hashtable();
			_displayStringsTable = new Hashtable();

			// The tables must exist before this virtual call because an override adds to them. An
			// override also runs before a derived constructor's body, so it cannot use state set
			// there.
			InitializeTranslateTable();
		}

		protected virtual void InitializeTranslateTable()
		{
			// Keys
			_keyStringsTable.Add("Center Frequency", "Center Frequency");
			// Hashtable.Add throws on a duplicate key, so an override that calls this base method
			// cannot add these entries again. Key names map to themselves.
			_keyStringsTable.Add("Center Frequency Step", "Center Frequency Step");
			_keyStringsTable.Add("Center Frequency Step State", "Center Frequency Step State");

			// Units
			_unitStringsTable.Add("Degree", "°");
			_unitStringsTable.Add("Chip", "chips");
			_unitStringsTable.Add("Percent", "%");
			_unitStringsTable.Add("Bit", "bits");
			_unitStringsTable.Add("Symbol", "symbols");
			_unitStringsTable.Add("Sps", "sps");
			_unitStringsTable.Add("Ppm", "ppm");
			_unitStringsTable.Add("Slot", "slots");
			_unitStringsTable.Add("Frame", "frames");
			_unitStringsTable.Add("DbmHz", "dBm/Hz");
			_unitStringsTable.Add("DbmMHz", "dBm/MHz");
			_unitStringsTable.Add("DbcHz", "dBc/Hz");
			_unitStringsTable.Add("DbUs", "dB/µs");
		}

		public virtual string GetKey(string key)
		{
			// Hashtable.ContainsKey throws on a null key, so callers must pass a non-null string.
			// A miss returns null, not the input.
			if (_keyStringsTable.ContainsKey(key))
			{
				return _keyStringsTable[key] as string;
			}
			return null;
		}

		public virtual string GetUnit(string unit, string dataKey, string field)
		{
			// The dataKey and field arguments are ignored here and only the unit string picks the
			// entry; for example, "DbmHz" returns "dBm/Hz".
			if (_unitStringsTable.ContainsKey(unit))
			{
				return _unitStringsTable[unit] as string;
			}
			return null;
		}

		public virtual string GetFormat(string format, string dataKey, string field)
		{
			if (_formatStringsTable.ContainsKey(format))
			{
				return _formatStringsTable[format] as string;
			}
			return null;
		}

		public virtual string GetScpi(string scpi, string dataKey, string field)
		{
			if (_scpiStringsTable.ContainsKey(scpi))
			{
				return _scpiStringsTable[scpi] as string;
			}
			return null;
		}

		public virtual string GetDisplay(string display, string dataKey, string field)
		{
			if (_displayStringsTable.ContainsKey(display))
			{
				return _displayStringsTable[display] as string;
			}
			return null;
		}

		public virtual IParameter GetParameter(string dataKey, string parameterName)
		{
			return null;
		}

		public virtual bool GetDoubleValue(string dataKey, string fieldName, string stringValue, out double value)
		{
			// A false result, with NaN as the out value, tells the caller that no conversion was
			// made.
			value = double.NaN;
			return false;
		}

		public virtual bool GetIntValue(string dataKey, string fieldName, string stringValue, out int value)
		{
			value = int.MinValue;
			return false;
		}


		public virtual object GetEnumValue(string dataKey, string fieldName, string stringValue, Type enumType)
		{
			return null;
		}

		public virtual Accuracy GetAccuracy(string accuracyName, string dataKey, string fieldName)
		{
			return null;
		}

		public virtual INumericStepProvider GetStepProvicer(string stepName, string dataKey, string fieldName)
		{
			return null;
		}

		public virtual object GetObject(string objectName, string dataKey)
		{
			return null;
		}
	}
}
