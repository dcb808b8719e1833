using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
	/// <summary>
	/// A provider for allocation parameters. It considers a userIndex parameter in advance
	/// when determining which allocation key it wants to grab (all allocations are stored in a different
	/// array, where the userIndex gives a host array).
	/// </summary>
	public class UserAllocationProvider : CcUiDataProviderBase<UserAllocationIndex>
	{
		protected IValidUiDataProvider<int> _userIndex;
		private string _allocationKey;
		private IEnumParameterArray _allocArray;

		protected IEnumParameter _selectedAlloc;

		/// <summary>
		/// Generates a new user allocation provider that considers a userIndex and an allocation key when providing data
		/// </summary>
		/// <param name="dictionary">data dictionary for the solution</param>
		/// <param name="userIndex">the current user index (can be any provider that has a value)</param>
		/// <param name="allocationKey">the key where the list of allocations are stored</param>
		public static UserAllocationProvider NewProvider(IUiDataProvider<IDataDictionary> dictionary, IValidUiDataProvider<int> userIndex, String allocationKey)
		{
			UserAllocationProvider provider = new UserAllocationProvider(dictionary, userIndex, allocationKey);
			provider.Initialize();
			return provider;
		}

		protected UserAllocationProvider(IUiDataProvider<IDataDictionary> dictionary, IValidUiDataProvider<int> userIndex, String allocationKey) : base(dictionary)
		{
			AssertUtil.DebugAssert(DebugAssertKey, userIndex != null, "", "", null);
			AssertUtil.DebugAssert(DebugAssertKey, allocationKey != null, "", "", null);

			Data = new UserAllocationIndex();
			_userIndex = userIndex;
			_allocationKey = allocationKey;
		}

		protected override void Subscribe()
		{
			base.Subscribe();
			if (_userIndex != null)
			{
				_userIndex.Attach(OnUserIndexChanged, Dispatcher);
				// Calling the handler right after attaching brings Data up to date with the
				// current parameters, not only with later changes.
				OnUserIndexChanged(_userIndex, null);
			}
			if (_selectedAlloc != null)
			{
				_selectedAlloc.AfterValueChanged += AfterAllocationChanged;
				// This fills Secondary from the current allocation without waiting for a value
				// change.
				AfterAllocationChanged(_selectedAlloc, null);
			}
		}

		protected override void Unsubscribe()
		{
			base.Unsubscribe();
			if (_userIndex != null)
			{
				_userIndex.Detach(OnUserIndexChanged);
			}
			if (_selectedAlloc != null)
			{
				_selectedAlloc.AfterValueChanged -= AfterAllocationChanged;
			}
		}

		protected override void OnDictionaryChanged(object sender, EventArgs eventArgs)
		{
			if (_dictionary == null)
			{
				return;
			}

			// The array must be fetched before the user index is applied again, because the user's
			// allocation is looked up in it.
			_allocArray = _dictionary.Data.SafeGet<IEnumParameterArray>(_allocationKey);

			OnUserIndexChanged(_userIndex, null);
		}




		protected virtual void OnUserIndexChanged(object sender, EventArgs eventArgs)
		{
			if (_userIndex != null)
			{
				Data.Primary = _userIndex.Data;
				// The selected user's entry in the allocation array becomes the allocation
				// parameter that is watched; SwapParameter moves the change handler from the
				// previous one to it.
				IEnumParameter newAlloc = _allocArray[Data.Primary];

				SwapParameter(_selectedAlloc, newAlloc, AfterAllocationChanged, () =>
				{ 
					_selectedAlloc = newAlloc; 
				}, false);
			}
		}

		/// <summary>
		/// The parameter holds a one-based allocation number while Data.Secondary is zero-based, so
		/// a value of 3 gives Secondary 2.
		/// </summary>
		protected virtual void AfterAllocationChanged(object sender, EventArgs eventArgs)
		{
			if (_selectedAlloc != null)
			{
				Data.Secondary = (int)_selectedAlloc.Value - 1;
				NotifyDataChanged();
			}
		}
	}
}
