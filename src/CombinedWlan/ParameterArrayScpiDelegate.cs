using System;
using System.Collections;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.CombinedWlan
{
	/// <summary>
	/// A ISCPICommandTreeNode delegate which can accept an array of parameters and then set the array
	/// </summary>
	public class ParameterArrayScpiDelegate<ArrayType> where ArrayType : IParameterArray
	{
		private readonly IDataDictionary m_data;
		private readonly string m_nameString;
		private ArrayList m_arrayList;
		public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryDelegate QueryDelegate;
		private IMessageService m_messageService;

		public ParameterArrayScpiDelegate(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;
			// The value 36 is only the starting capacity. The list still grows past it when the
			// stored array is larger.
			m_arrayList = new ArrayList(36);
			CommandDelegate = new ScpiNodeUtility.ListCommandDelegate(ArrayCommand);
			QueryDelegate = new ScpiNodeUtility.ListQueryDelegate(ArrayQuery);
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		private void ArrayCommand(ListValue values)
		{
			// Both the command and the query look the array up again on every call rather than
			// caching it, so each call acts on whatever object is stored under the name at that
			// moment.
			ArrayType arrayTypePtr = (ArrayType)m_data.SafeGet(m_nameString);

			// Input longer than the stored array is rejected as a whole and nothing is written.
			// Shorter input only overwrites the leading elements, and the rest keep their old
			// values.
			if (values.Length > arrayTypePtr.Size)
			{
				// For very large arrays SCPI was waiting 60 seconds before timing out while trying to set the array.
				// Now we arn't setting the array at all and we give the user an error to fix the problem
				if (m_messageService != null)
				{
					// With no message service the over-long input is dropped and no error is
					// reported.
					m_messageService.PostErrorMsg(ScpiStatusNumber.tooManyArrayElements, "");
				}

				return;
			}
			
			for (int i = 0; i < values.Length; i++)
			{
				arrayTypePtr[i].Value = values[i];
			}
		}

		private ListValue ArrayQuery(ListValue values)
		{
			var arrayPtr = (ArrayType)m_data.SafeGet(m_nameString);

			// This reads element 0, so a zero-size array fails here before the loop runs. The
			// runtime type of that first value sets the element type of the returned array.
			Type t = arrayPtr[0].Value.GetType();

			// The list is a shared field that is reused across queries, so it must be cleared
			// first or earlier results would be returned again.
			m_arrayList.Clear();

			for (int i = 0; i < arrayPtr.Size; i++)
			{
				m_arrayList.Add(arrayPtr[i].Value);
			}

			// The ToArray call throws if any element's runtime type does not match the type taken
			// from element 0.
			return new ListValue(m_arrayList.ToArray(t));
		}
	}

	/// <summary>
	/// A ISCPICommandTreeNode delegate which can accept an array of boolean valued parameters and then set the array
	/// </summary>
	public class BooleanParameterArrayScpiDelegates
	{
		/// <summary>
		/// This class holds the command and query handlers for an on/off array stored under one
		/// fixed name.
		/// </summary>
		private readonly IDataDictionary m_data;
		private readonly string m_nameString;
		public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryDelegate QueryDelegate;
		private IMessageService m_messageService;

		public BooleanParameterArrayScpiDelegates(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;
			CommandDelegate = BoolStateCommand;
			QueryDelegate = BoolStateQuery;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		private void BoolStateCommand(ListValue values)
		{
			IBooleanParameterArray booleanParameterArray = m_data.SafeGet<IBooleanParameterArray>(m_nameString);

			// The length rule is the same as in the generic class: too many values posts an error
			// and changes nothing, while fewer values update only a prefix.
			if (values.Length > booleanParameterArray.Size)
			{
				// For very large arrays SCPI was waiting 60 seconds before timing out while trying to set the array.
				// Now we arn't setting the array at all and we give the user an error to fix the problem
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(ScpiStatusNumber.tooManyArrayElements, "");
				}

				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				// Each incoming value is cast directly, so a value that is not a bool throws
				// partway through the loop, after earlier elements have already been set.
				booleanParameterArray[i].Value = (bool) values[i];
			}
		}

		private ListValue BoolStateQuery(ListValue values)
		{
			IBooleanParameterArray booleanParameterArray = m_data.SafeGet<IBooleanParameterArray>(m_nameString);

			// The query always returns the full stored size, whatever length was last set.
			var boolArray = new bool[booleanParameterArray.Size];
			for (int i = 0; i < boolArray.Length; ++i)
			{
				boolArray[i] = booleanParameterArray[i].Value;
			}

			return new ListValue(boolArray);
		}
	}

	/// <summary>
	/// A ISCPICommandTreeNode delegate which can accept an array of boolean valued parameters and then set the array
	/// </summary>
	public class BooleanParameterArrayScpiDelegatesWithNumericSuffix
	{
		private readonly IDataDictionary m_data;
		private readonly string m_nameString;
		public ScpiNodeUtility.ListCommandWithNumericSufficsDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryWithNumericSufficsDelegate QueryDelegate;
		private IMessageService m_messageService;

		public BooleanParameterArrayScpiDelegatesWithNumericSuffix(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;
			CommandDelegate = BoolStateCommand;
			QueryDelegate = BoolStateQuery;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		private void BoolStateCommand(int numericSuffix, ListValue values)
		{
			// The suffix is appended to the base name, so "Name" with suffix 2 looks up "Name2".
			// Each suffix therefore addresses a separate stored array.
			IBooleanParameterArray booleanParameterArray = m_data.SafeGet<IBooleanParameterArray>(m_nameString + numericSuffix.ToString());

			// An over-long list is rejected before any element of this suffixed array is touched.
			if (values.Length > booleanParameterArray.Size)
			{
				// For very large arrays SCPI was waiting 60 seconds before timing out while trying to set the array.
				// Now we arn't setting the array at all and we give the user an error to fix the problem
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(ScpiStatusNumber.tooManyArrayElements, "");
				}

				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				// A value that is not a bool throws after the earlier elements are already
				// written.
				booleanParameterArray[i].Value = (bool)values[i];
			}
		}

		private ListValue BoolStateQuery(int numericSuffix, ListValue values)
		{
			IBooleanParameterArray booleanParameterArray = m_data.SafeGet<IBooleanParameterArray>(m_nameString + numericSuffix.ToString());

			var boolArray = new bool[booleanParameterArray.Size];
			for (int i = 0; i < boolArray.Length; ++i)
			{
				boolArray[i] = booleanParameterArray[i].Value;
			}

			return new ListValue(boolArray);
		}
	}

	/// <summary>
	/// A ISCPICommandTreeNode delegate which can accept an array of double valued parameters and then set the array
	/// </summary>
	public class ParameterArrayScpiDelegates
	{
		/// <summary>
		/// This is the numeric (double) variant. It uses the same length rule and a direct cast per
		/// element.
		/// </summary>
		private readonly IDataDictionary m_data;
		private readonly string m_nameString;
		public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryDelegate QueryDelegate;
		private IMessageService m_messageService;

		public ParameterArrayScpiDelegates(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;
			CommandDelegate = ParameterCommand;
			QueryDelegate = ParameterQuery;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		private void ParameterCommand(ListValue values)
		{
			IParameterArray paramterArray = m_data.SafeGet<IParameterArray>(m_nameString);

			if (values.Length > paramterArray.Size)
			{
				// For very large arrays SCPI was waiting 60 seconds before timing out while trying to set the array.
				// Now we arn't setting the array at all and we give the user an error to fix the problem
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(ScpiStatusNumber.tooManyArrayElements, "");
				}

				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				// The unboxing cast needs each value to be a boxed double. An integer value would
				// throw here.
				paramterArray[i].Value = (double) values[i];
			}
		}

		private ListValue ParameterQuery(ListValue values)
		{
			IParameterArray paramterArray = m_data.SafeGet<IParameterArray>(m_nameString);

			var doubleArray = new double[paramterArray.Size];
			for (int i = 0; i < doubleArray.Length; ++i)
			{
				doubleArray[i] = (double) paramterArray[i].Value;
			}

			return new ListValue(doubleArray);
		}
	}

	/// <summary>
	/// This is the numeric variant keyed by a name plus a numeric suffix, for example "Name" with
	/// suffix 3 looks up "Name3".
	/// </summary>
	public class ParameterArrayScpiDelegatesWithNumericSuffix
	{
		private readonly IDataDictionary m_data;
		private readonly string m_nameString;
		public ScpiNodeUtility.ListCommandWithNumericSufficsDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryWithNumericSufficsDelegate QueryDelegate;
		private IMessageService m_messageService;

		public ParameterArrayScpiDelegatesWithNumericSuffix(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;
			CommandDelegate = ParameterCommand;
			QueryDelegate = ParameterQuery;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		private void ParameterCommand(int numericSuffix, ListValue values)
		{
			// Each suffix resolves to its own array, so arrays for different suffixes are sized
			// and checked independently.
			IParameterArray paramterArray = m_data.SafeGet<IParameterArray>(m_nameString + numericSuffix.ToString());

			if (values.Length > paramterArray.Size)
			{
				// For very large arrays SCPI was waiting 60 seconds before timing out while trying to set the array.
				// Now we arn't setting the array at all and we give the user an error to fix the problem
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(ScpiStatusNumber.tooManyArrayElements, "");
				}

				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				paramterArray[i].Value = (double)values[i];
			}
		}

		private ListValue ParameterQuery(int numericSuffix, ListValue values)
		{
			IParameterArray paramterArray = m_data.SafeGet<IParameterArray>(m_nameString + numericSuffix.ToString());

			var doubleArray = new double[paramterArray.Size];
			for (int i = 0; i < doubleArray.Length; ++i)
			{
				doubleArray[i] = (double)paramterArray[i].Value;
			}

			return new ListValue(doubleArray);
		}
	}

	/// <summary>
	/// This is the choice-setting variant. Every element is treated as the AbsRelAndOrType type.
	/// </summary>
	public class EnumParameterArrayScpiDelegates
	{
		private readonly IDataDictionary m_data;
		private readonly string m_nameString;
		public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryDelegate QueryDelegate;
		private IMessageService m_messageService;

		public EnumParameterArrayScpiDelegates(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;
			CommandDelegate = EnumCommand;
			QueryDelegate = EnumQuery;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		private void EnumCommand(ListValue values)
		{
			IEnumParameterArray paramterArray = m_data.SafeGet<IEnumParameterArray>(m_nameString);

			if (values.Length > paramterArray.Size)
			{
				// For very large arrays SCPI was waiting 60 seconds before timing out while trying to set the array.
				// Now we arn't setting the array at all and we give the user an error to fix the problem
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(ScpiStatusNumber.tooManyArrayElements, "");
				}

				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				// The cast assumes each incoming value already holds that type. Any other value
				// throws, leaving earlier elements set.
				paramterArray[i].Value = (BriroDor.Types.AbsRelAndOrType)values[i];
			}
		}

		private ListValue EnumQuery(ListValue values)
		{
			IEnumParameterArray paramterArray = m_data.SafeGet<IEnumParameterArray>(m_nameString);

			var enumArray = new BriroDor.Types.AbsRelAndOrType[paramterArray.Size];
			for (int i = 0; i < enumArray.Length; ++i)
			{
				enumArray[i] = (BriroDor.Types.AbsRelAndOrType)paramterArray[i].Value;
			}

			return new ListValue(enumArray);
		}
	}

	/// <summary>
	/// This is the choice-setting variant addressed by a name plus a numeric suffix appended to it.
	/// </summary>
	public class EnumParameterArrayScpiDelegatesWithNumericSuffix
	{
		private readonly IDataDictionary m_data;
		private readonly string m_nameString;
		public ScpiNodeUtility.ListCommandWithNumericSufficsDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryWithNumericSufficsDelegate QueryDelegate;
		private IMessageService m_messageService;

		public EnumParameterArrayScpiDelegatesWithNumericSuffix(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;
			CommandDelegate = EnumCommand;
			QueryDelegate = EnumQuery;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		private void EnumCommand(int numericSuffix, ListValue values)
		{
			IEnumParameterArray paramterArray = m_data.SafeGet<IEnumParameterArray>(m_nameString + numericSuffix.ToString());

			// The size check runs against the array for this suffix only.
			if (values.Length > paramterArray.Size)
			{
				// For very large arrays SCPI was waiting 60 seconds before timing out while trying to set the array.
				// Now we arn't setting the array at all and we give the user an error to fix the problem
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(ScpiStatusNumber.tooManyArrayElements, "");
				}

				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				paramterArray[i].Value = (BriroDor.Types.AbsRelAndOrType)values[i];
			}
		}

		private ListValue EnumQuery(int numericSuffix, ListValue values)
		{
			IEnumParameterArray paramterArray = m_data.SafeGet<IEnumParameterArray>(m_nameString + numericSuffix.ToString());

			// The result length always equals the stored size of the suffixed array.
			var enumArray = new BriroDor.Types.AbsRelAndOrType[paramterArray.Size];
			for (int i = 0; i < enumArray.Length; ++i)
			{
				enumArray[i] = (BriroDor.Types.AbsRelAndOrType)paramterArray[i].Value;
			}

			return new ListValue(enumArray);
		}
	}
}
