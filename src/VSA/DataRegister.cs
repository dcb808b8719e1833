using System;
using System.Collections.Generic;
using System.Text;
//
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Vsa.Interfaces;
//
using TallalorVsaDataLib;
using VsaDataVector = AgtVsaDataLib.VsaDataVector;
using VsaState = AgtVsaDataLib.VsaState;
using TallalorVsaObjectLib;
using TallalorVsaAssetsLib;
using TallalorVsaStepsLib;
using System.IO;
using BriroDor.Vsa.Assets;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.VSA
{
	public class DataRegister : VsaMeasInterfaceBase
	{
		private IVsaMeasurementBase		_meas;
		private DataRegisters			_regs;
		private short					_index0;        // 0 based index
		private int						_change;
		private bool					_isConnectedWithMeas;

		public DataRegister(IVsaMeasurementBase meas, DataRegisters regs, int index0)
			: base(meas.ScpiName)
		{
			_meas = meas;
			_regs = regs;
			_index0 = (short)index0;
			// 1.3.0    for 3rd party usage (such as Vector Magnitude 89600 VSA extension),
			//          we need to use DataRegister w/o SA environment (no current measurement exists!)
			//          "_meas.Measurement" can be used when _meas is VsaMeasurementBase
			_isConnectedWithMeas = (_meas is VsaMeasurementBase);
		}
		public string Name
		{
			// One-based display name: index0 2 gives "D3".
			get { return "D" + (_index0 + 1); }
		}
		private void DoChange()
		{
			// Records the counter value being handled, so Refresh only calls DoChange again after
			// Change[_index0] moves on.
			_change = _regs.RegistersStep.Change[_index0];
			if (_isConnectedWithMeas)
			{
				// Change notifications are switched off while the marker item is written and
				// restored to their prior setting afterwards, so setting it does not itself raise
				// a state change.
				bool oldFlag = _meas.Measurement.State.SetEnableChanged(false);

				// Set marker item, the measurement object will remove the marker item
				// once it sees it.  This is done just in case the measurement does something
				// which is nonlinear, and causes many registers to be changed at once.
				// Otherwise each changed register would cause the measurement to run.
				try { _meas.Measurement.State["StepDataRegChanged"] = _index0; }
				catch { }	// Just in case init code is not run

				_meas.Measurement.State.SetEnableChanged(oldFlag);
			}
			else
			{
				// create connection
				_meas.ConnectDataRegWithTrace();
			}

			_regs.DoChange(_index0);
			// refresh markers and traces
			_meas.Traces.RefreshVector(this.Data);
		}
		public void Refresh()
		{
			// The engine's step can bump Change from another context; comparing with the last seen
			// value picks up those updates without a notification.
			if (_change != _regs.RegistersStep.Change[_index0])
				DoChange();
		}

		public VsaDataVector Data
		{
			get { return _regs.Step[_index0] as VsaDataVector; }
			set
			{
				// Null clears the register; only a non-null vector has its state keys reset, so a
				// recalled or copied trace is marked as stored register data and never as live or
				// gated measurement data.
				if (value != null)
				{
					// get around limitation about keys:
					IState state  = value as IState;
					StateUtil.ToInternalKeys(state);
					state ["LiveData"]	= false;
					state ["MeasData"]	= false;
					state ["GateEnable"]= false;
					state ["SweepDone"]	= false;
					// An existing TrcLedBits value is kept; the data default is written only when
					// the key is absent.
					if(!state.Exists("TrcLedBits"))
						state["TrcLedBits"] = (int)TallalorVsaObjectLib.DataHdrConstants.Data;

				}
				// Store first, then bump the change counter, then notify; DoChange reads the
				// counter, so reversing the order would leave this register reporting a pending
				// change on the next Refresh.
				_regs.Step[_index0] = value;
				_regs.RegistersStep.Change[_index0]++;
				DoChange();
			}
		}
		public IState State
		{
			get { return _regs.Step[_index0] as IState; }
		}
		public bool IsEmpty
		{
			get { return Data == null; }
		}
		public DateTime MeasureTime
		{
			get
			{
				IState iState = State;
				if (iState == null)
					return DateTime.MinValue;
				string timeStr = iState.get_StrItem("TimeString", "");
				DateTime time = DateTime.MinValue;
				// in UW FF752 legacy mode, we could get two formats:
				// Fri May 23 08:59:29 1952
				// Fri May 23 08:59:29.123 1952
				string[]	dateFormats =
					{ "ddd MMM dd HH:mm:ss.fff yyyy"
					, "ddd MMM dd HH:mm:ss yyyy"
					};
				// A fixed en-US culture lets the English day and month names parse whatever the
				// machine culture is.
				System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
				bool result =
					DateTime.TryParseExact(timeStr, dateFormats, culture, System.Globalization.DateTimeStyles.None, out time);
				// An unparsable or missing TimeString gives DateTime.MinValue, the same as an
				// empty register.
				if (!result)
					return DateTime.MinValue;
				return time;
			}
		}
		public void Remove()
		{
			// Clearing an empty register returns early, so no change count or notification
			// happens.
			if (IsEmpty)
				return;
			Data = null;
		}
		public void RecallFile(string fileName)
		{
			RecallFile(fileName, "");
		}
		public void RecallFile(string fileName, string format)
		{
			FileDataAccess fileData = _meas.FileData.AccessFile(fileName, format, VsaFileCanDo.kTrace);
			if (fileData == null)
				throw new ArgumentException("Unknown file format.");

			using (new ComUtil.Context())
			{
				VsaDataVector dataVector = null;
				try
				{
					object obj = fileData.Driver.Read(fileName);
					dataVector = obj as VsaDataVector;
				}
				catch (System.Exception ex)
				{
					TracePrint(System.Diagnostics.TraceLevel.Error, "+++ DataRegister.RecallFile exception {0}", ex.Message);
				}
				// A read exception is only traced; it ends up here as a null vector and reports
				// the same error as an empty file.
				if (dataVector == null || dataVector.Points < 1)
					throw new ArgumentException("No data in the file.  The format of the file may not be correct.");
				// Assigning through Data applies the key reset and change notification that any
				// other fill gets.
				Data = dataVector;
			}
		}
		public bool IsDataValid
		{
			get
			{
				IState iState = State;
				// A missing DataValid item counts as valid; only an explicit false, a missing
				// state, or zero points makes the data invalid.
				if (iState == null || !iState.get_BoolItem("DataValid", true))
					return false;
				var dataVector = iState as IDataVector;
				if ((dataVector == null) || (dataVector.Points < 1))
					return false;
				return true;
			}
		}
		public void SaveFile(string fileName, string format, bool doSaveHeader)
		{
			FileDataAccess fileData = _meas.FileData.AccessFile(fileName, format, VsaFileCanDo.kTrace);
			if (fileData == null)
				throw new ArgumentException("Unknown file format.");
			// get what we want to save in the file
			if (!IsDataValid)
				throw new ArgumentException("The trace does not contain any data.");
			IFileData fd = fileData.Driver;
			fd.AppVersion = MySystem.VsaAppVersion;
			IDataVector dataVector = Data;

			// copy state, requires using statement
			VsaState state;
			using (new ComUtil.Context())
			{
				state = new VsaState();
				State.CopyTo(state);
				IState vsaState = state;

				//remove all keys except the Y, XDelta keys
				string[] keys = vsaState.Keys() as string[];
				// Only Y and XDelta survive in the copied header; every other state key is
				// stripped before writing.
				foreach (string key in keys)
				{
					if (key == "Y" || key == "XDelta") continue;
					vsaState.Remove(key);
				}
			}

			try
			{
				fd.Write(fileName, dataVector, state);
			}
			catch
			{
				// A failed write deletes the partial file and rethrows, so no half-written trace
				// is left under that name.
				System.IO.File.Delete(fileName);
				throw;
			}
			finally
			{
				// The driver is released on success and failure alike.
				fileData.ReleaseDriver(ref fd);
			}
		}
	}

	// DataRegistersStep: used in measurement engine to store data in data registers
	public class DataRegistersStep
	{
		VsaDataRegStep _step;
		int[]			_change;
	
		public DataRegistersStep(int numRegisters)
		{
			using (new ComUtil.Context())
			{
				_step = new VsaDataRegStep();
				_step.Count = (short)numRegisters;
				Step.Name = "DataReg";
				// Change is used to detect changes in the measurement engine's step
				// The measurement engine is a different context and State can change item
				// listeners based on this ...
				_change = new int[numRegisters];
				for (int i = 0; i < _change.Length; i++)
					_change[i] = 0;
			}
		}
		public IMeasStep Step { get { return _step as IMeasStep; } }
		public int Count
		{
			get
			{
				// A null step reports zero registers instead of throwing.
				if (_step == null)
					return 0;
				else
					return _step.Count;
			}
		}
		public int[] Change { get { return _change; } }
	}

	// DataRegisters: container for a set of Data Registers
	// 
	// DataRegisters object for non-breaking of MeasCore tree and 36xx api usage.
	// _meas can be null when "DataRegisters" object is used for 3rd-party purpose (ex. Vector Magnitude Error)
	//
	public class DataRegisters
	{
		public delegate void ChangedHandler(int index0);  // the client receives the event if set

		private IVsaMeasurementBase _meas;
		private DataRegister[]		_regs;
		private DataRegistersStep	_step;

		public DataRegisters(IVsaMeasurementBase meas, DataRegistersStep step)
		{
			_meas = meas;
			_step = step;
			// One DataRegister per slot in the step; Count afterwards comes from this array, not
			// from the step.
			_regs = new DataRegister[_step.Count];
			for (int i = 0; i < Count; i++)
			{
				_regs[i] = new DataRegister(_meas, this, i);
			}
			// If measurement object, set marker item to false.  This will
			// get measurement to reinitialize all traces to
			// use the new register ScpiName's
			if (_meas is VsaMeasurementBase)
				_meas.Measurement.State.SetMarkItem("StepDataReg", true, _step.Step);
		}
		/// <summary>
		/// Drops the register references but keeps the array length, so Count stays the same and
		/// indexing after Exit yields null.
		/// </summary>
		public void Exit()
		{
			for (int i = 0; i < Count; i++)
				_regs[i] = null;
		}
		public DataRegister this[int inx] { get { return _regs[inx]; } }
		public int Count { get { return _regs.Length; } }
		public int UsedCount
		{
			get
			{
				int cnt = 0;
				for (int i = 0; i < Count; i++)
					if (!this[i].IsEmpty)
						cnt++;
				return cnt;
			}
		}
		public void RemoveAll()
		{
			for (int i = 0; i < Count; i++)
				_regs[i].Remove();
		}
		//
		// IndexName: convert to an index0 from a string such as "D3"
		//
		public int IndexName(string name)
		{
			// Accepts "d3" as well as "D3"; "D3" with Count 4 gives 2, while "D0", "D5" or "Dx"
			// give -1.
			if (!name.ToUpper().StartsWith("D"))
				return -1;
			int num = -1;
			if (!Int32.TryParse(name.Substring(1), out num))
				return -1;
			if (num < 1 || num > Count)
				return -1;
			return num - 1;
		}
		public string[] RegNames
		{
			get
			{
				string[] nameList = new string[Count];
				for (int i = 0; i < Count; i++)
				{
					nameList[i] = _regs[i].Name;
				}
				return nameList;
			}
		}
		public string[] RegUsedNames
		{
			get
			{
				// Sized from UsedCount, so the array holds exactly the filled register names in
				// index order.
				string[] nameList = new string[UsedCount];
				int inx = 0;
				for (int i = 0; i < Count; i++)
				{
					if (!_regs[i].IsEmpty)
						nameList[inx++] = _regs[i].Name;
				}
				return nameList;
			}
		}
		public IMeasStep Step
		{
			get { return _step.Step; }
		}
		// client reads public Change attribute on step to detect changes
		public DataRegistersStep RegistersStep
		{
			get { return _step; }
		}
		public event ChangedHandler OnChange;    // used by measurement
		// Refresh all registers (via each register)
		public void Refresh()
		{
			for (int i = 0; i < Count; i++)
				_regs[i].Refresh();
		}
		internal void DoChange(int inx0)
		{
			// notify the VsaMeasurement
			if (OnChange != null)
				OnChange(inx0);
			// _meas may be null outside the measurement, so the parameter update is skipped;
			// OnChange subscribers are still told.
			if (_meas != null) // when DataRegister exten. used by other apps
			{
				IIntParameter parm = _meas.DataDictionary[NameStringApp.DataRegisterChanged] as IIntParameter;
				if (parm != null)
				{
					parm.Value = inx0;
				}
			}
		}
	}	// class DataRegisters
    static class DiagState
    {
        public static void SerializeIState(string filename, bool isVsa)
        {
            // Each lookup that fails leaves without writing any file.
            BriroDor.InstInterfaces.IApplicationContainer container = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IApplicationContainer>();
            if (container == null)
                return;
            BriroDor.Application.ApplicationBase app = container.CurrentApplication as BriroDor.Application.ApplicationBase;
            if (app == null)
                return;
            var vsa = app.CurrentMeasurement as VsaMeasurementBase;
            if (vsa == null)
                return;
    		DataDictionaryAdapter dataDictionary = vsa.Measurement.MeasDictionary;
            IStateSerializer(dataDictionary, filename, isVsa);
        }

        static void WriteValue(StreamWriter writer, object data, bool isVsaStyle)
        {
            IBooleanParameter bp = data as IBooleanParameter;
            if (bp != null)
            {
                writer.Write(bp.Value.ToString());
                return;
            }
            IEnumParameter ep = data as IEnumParameter;
            if (ep != null)
            {
                if (isVsaStyle)
                    writer.Write(Convert.ToInt32(ep.Value));
                else
                {
                    // When no member info exists for the value, the raw enum value is written
                    // instead.
                    EnumMemberInfo member = ep.Members[(Enum)ep.Value];
                    if (member == null)
                        writer.Write(ep.Value);
                    else
                        writer.Write(ep);
                }
                return;
            }
            IParameter pp = data as IParameter;
            if (pp != null)
            {
                if (isVsaStyle)
                    writer.Write(pp.Value);
                else
                    writer.Write(pp);
                return;
            }
            IParameterArray pa = data as IParameterArray;
            if (pa != null)
            {
                // Array elements are written comma-separated on the same line, so one key may span
                // several CSV columns.
                for (int i = 0; i < pa.Size; i++)
                {
                    WriteValue(writer, pa[i], isVsaStyle);
                    if (i < pa.Size - 1)
                        writer.Write(",");
                }
                return;
            }
            writer.Write(data.ToString());
        }

        public static void IStateSerializer(DataDictionaryAdapter adapter, string filename, bool isVsa)
        {
            try
            {
                using (StreamWriter writer = new System.IO.StreamWriter(filename, false, Encoding.ASCII))
                {
                    writer.WriteLine("Key, Attribute, Value");
                    // Keys from attributes and proxies are merged into a set so each is written
                    // once.
                    HashSet<string> keys = new HashSet<string>();
                    foreach (string key in adapter.Attributes.Keys)
                        keys.Add(key);
                    foreach (string key in adapter.ParamProxies.Keys)
                        keys.Add(key);
                    foreach (string key in keys)
                    {
                        writer.Write(key);
                        writer.Write(",");
                        if (adapter.Attributes.Contains(key))
                            writer.Write(adapter.Attributes[key].ToString().Replace(",", " |"));
                        else
                            writer.Write("Null");
                        writer.Write(",");
                        if (adapter.DataDictionary.Contains(key))
                        {
                            try
                            {
                                WriteValue(writer, adapter.DataDictionary[key], isVsa);
                            }
                            catch (System.NullReferenceException)
                            {
                                writer.Write("Null");
                            }
                        }
                        else
                        {
                            if (adapter.ContainsProxyKey(key))
                            {
                                object val = adapter.ParamProxies[key].Value;
                                if (isVsa && (val is Enum))
                                    writer.Write(Convert.ToInt32(val));
                                else
                                    writer.Write(val);
                            }
                            else
                                writer.Write("N/A");
                        }
                        writer.WriteLine();
                    }
                }
            }
            catch
            {
            }
        }
    }

}
