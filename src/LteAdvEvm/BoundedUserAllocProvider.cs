/*
 * Extends the user allocation provider so that the selected allocation is clamped to a per-user
 * allocation count held in a second parameter array. When the dictionary changes, this class
 * fetches the count array and then calls the base, which re-resolves the user. On a user change,
 * that user's count parameter is swapped in before the base swaps in the allocation parameter.
 * Each count change clamps the one-based allocation value into range, writes the zero-based index
 * to Data.Secondary and notifies listeners. A count below 1 marks the data invalid.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
	public class BoundedUserAllocProvider : UserAllocationProvider, IValidUiDataProvider<UserAllocationIndex>
	{
		private String _allocCountKey;
		private IIntParameterArray _allocCountArray;
		private IIntParameter _selectedAllocCount;

		private bool _isValid;

		public static BoundedUserAllocProvider NewProvider(IUiDataProvider<IDataDictionary> dictionary, IValidUiDataProvider<int> userIndex, String allocationKey, String allocCountKey)
		{
			BoundedUserAllocProvider provider = new BoundedUserAllocProvider(dictionary, userIndex, allocationKey, allocCountKey);
			provider.Initialize();
			return provider;
		}

		protected BoundedUserAllocProvider(IUiDataProvider<IDataDictionary> dictionary, IValidUiDataProvider<int> userIndex, String allocationKey, String allocCountKey) : base(dictionary, userIndex, allocationKey)
		{
			AssertUtil.DebugAssert(DebugAssertKey, allocCountKey != null, "", "", null);
			_allocCountKey = allocCountKey;
		}

		#region Interface Implemenations

		public bool IsValid
		{
			get
			{
				// Valid only once a count of at least 1 has been seen and the user index provider
				// is itself valid.
				return _isValid && _userIndex != null && _userIndex.IsValid;
			}
		}

		#endregion

		protected override void Subscribe()
		{
			base.Subscribe();
			if (_selectedAllocCount != null)
			{
				_selectedAllocCount.AfterValueChanged += AfterAllocationCountChanged;
				AfterAllocationCountChanged(_selectedAllocCount, null);
			}
		}

		protected override void Unsubscribe()
		{
			base.Unsubscribe();
			if (_selectedAllocCount != null)
			{
				_selectedAllocCount.AfterValueChanged -= AfterAllocationCountChanged;
			}
		}

		protected override void OnDictionaryChanged(object sender, EventArgs eventArgs)
		{
			if (_dictionary == null)
			{
				return;
			}

			// Fetched before the base call because the base re-runs OnUserIndexChanged, which
			// indexes this array.
			_allocCountArray = _dictionary.Data.SafeGet<IIntParameterArray>(_allocCountKey);

			base.OnDictionaryChanged(sender, eventArgs);
		}

		protected override void OnUserIndexChanged(object sender, EventArgs eventArgs)
		{	
			if (_userIndex != null)
			{
				IIntParameter newAllocCount = _allocCountArray[_userIndex.Data];

				SwapParameter(_selectedAllocCount, newAllocCount, AfterAllocationCountChanged , () =>
				{
					_selectedAllocCount = newAllocCount;
				}, true);
			}
			base.OnUserIndexChanged(sender, eventArgs);
		}

		private void AfterAllocationCountChanged(object sender, EventArgs eventArgs)
		{
			if ((_selectedAlloc != null) && (_selectedAllocCount != null))
			{

				int allocationIndex = 0;
				if (_selectedAllocCount.Value < 1)
				{
					allocationIndex = 0;
					_isValid = false;
				}
				else
				{
					// Example: an allocation value of 5 with a count of 3 gives index 4, which is
					// clamped to 2. The value is written back as 3 and Secondary becomes 2.
					allocationIndex = (int)_selectedAlloc.Value - 1;
					if (allocationIndex >= _selectedAllocCount.Value)
					{
						allocationIndex = _selectedAllocCount.Value - 1;
					}
					_isValid = true;
				}
				_selectedAlloc.Value = allocationIndex + 1;
				Data.Secondary = allocationIndex;
				NotifyDataChanged();
			}
		}
	}
}
