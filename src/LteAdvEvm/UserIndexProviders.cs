/*
 * Turns a 1-based selected-user setting in a dictionary into a 0-based index for the UI.
 * BoundedUserIndexProvider also limits the index to the user count and flags a count below 1 as
 * invalid. AutoUserIndexProvider reports -1 while auto-detect is on. Each subclass tracks one more
 * parameter and swaps it in with the sync call suppressed, then calls the base handler, so the
 * single recomputation, triggered by the user swap, sees every parameter already committed.
 * Instances come from the NewProvider factories, which call Initialize after construction.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class UserIndexProvider : CcUiDataProviderBase<int>
    {
        protected IEnumParameter _selectedUser;
        /// <summary>
        /// Dictionary key of the selected-user parameter.
        /// </summary>
        private string _key;

        /// <summary>
        /// The factory runs the first dictionary sync once the constructor has set the key, so
        /// OnDictionaryChanged never runs with a null key.
        /// </summary>
        public static UserIndexProvider NewProvider(IUiDataProvider<IDataDictionary> dictionary, string key)
        {
            UserIndexProvider inst = new UserIndexProvider(dictionary, key);
            inst.Initialize();
            return inst;
        }

        protected UserIndexProvider(IUiDataProvider<IDataDictionary> dictionary, string key) : base(dictionary)
        {
            AssertUtil.DebugAssert(DebugAssertKey, key != null);
            _key = key;
        }

        protected override void Subscribe()
        {
            base.Subscribe();
            if (_selectedUser != null)
            {
                _selectedUser.AfterValueChanged += AfterSelectedUserChanged;
                AfterSelectedUserChanged(_selectedUser, null);
            }
        }

        protected override void Unsubscribe()
        {
            base.Unsubscribe();
            if (_selectedUser != null)
            {
                _selectedUser.AfterValueChanged -= AfterSelectedUserChanged;
            }
        }

        protected override void OnDictionaryChanged(object sender, EventArgs eventArgs)
        {
            if (_dictionary == null)
            {
                return;
            }

            var newUser = _dictionary.Data.SafeGet<IEnumParameter>(_key);
            SwapParameter(_selectedUser, newUser, AfterSelectedUserChanged, () => { _selectedUser = newUser; }, false);
        }

        protected virtual void AfterSelectedUserChanged(object sender, EventArgs eventArgs)
        {
            if (_selectedUser != null)
            {
                // The setting is 1-based: a value of 3 gives index 2.
                Data = (int)_selectedUser.Value - 1;
                NotifyDataChanged();
            }
        }
    }

    public class BoundedUserIndexProvider : UserIndexProvider, IValidUiDataProvider<int>
    {
        private string _userCountKey;
        private IIntParameter _userCount;

        /// <summary>
        /// Hides the base factory so that the returned provider is this type and its count key is
        /// set before the first sync.
        /// </summary>
        public new static BoundedUserIndexProvider NewProvider(IUiDataProvider<IDataDictionary> dictionary, string userKey, string userCountKey)
        {
            BoundedUserIndexProvider inst = new BoundedUserIndexProvider(dictionary, userKey, userCountKey);
            inst.Initialize();
            return inst;
        }

        protected BoundedUserIndexProvider(IUiDataProvider<IDataDictionary> dictionary, string userKey, string userCountKey) : base(dictionary, userKey)
        {
            AssertUtil.DebugAssert(DebugAssertKey, userCountKey != null);
            _userCountKey = userCountKey;
            IsValid = true;
        }

        public bool IsValid { get; protected set; }

        protected override void Subscribe()
        {
            // The count handler is attached before base.Subscribe, which runs the dictionary sync
            // and the first recomputation.
            if (_userCount != null)
            {
                _userCount.AfterValueChanged += AfterSelectedUserChanged;
            }
            base.Subscribe();
        }

        protected override void Unsubscribe()
        {
            base.Unsubscribe();
            if (_userCount != null)
            {
                _userCount.AfterValueChanged -= AfterSelectedUserChanged;
            }
        }

        protected override void OnDictionaryChanged(object sender, EventArgs eventArgs)
        {
            if (_dictionary == null)
            {
                return;
            }

            var newUserCount = _dictionary.Data.SafeGet<IIntParameter>(_userCountKey);
            // The sync is suppressed here; the user swap in base.OnDictionaryChanged triggers the
            // one recomputation after both parameters are set.
            SwapParameter(_userCount, newUserCount, AfterSelectedUserChanged, () => { _userCount = newUserCount; }, true);
            base.OnDictionaryChanged(sender, eventArgs);
        }

        protected override void AfterSelectedUserChanged(object sender, EventArgs eventArgs)
        {
            if (_selectedUser != null && _userCount != null)
            {
                int idx = 0;
                // A count below 1 gives index 0 and marks the index invalid.
                if (_userCount.Value < 1)
                {
                    idx = 0;
                    IsValid = false;
                }
                else
                {
                    // An index past the last user is clamped: with user 5 and a count of 3, the
                    // index is 2. A user value below 1 is not clamped.
                    idx = (int)_selectedUser.Value - 1;
                    if (idx >= _userCount.Value)
                    {
                        idx = _userCount.Value - 1;
                    }
                    IsValid = true;
                }

                Data = idx;
                NotifyDataChanged();
            }
        }
    }

    public class AutoUserIndexProvider : BoundedUserIndexProvider
    {
        private string _autoDetectKey;
        private IBooleanParameter _autoDetect;

        public new static AutoUserIndexProvider NewProvider(IUiDataProvider<IDataDictionary> dictionary, string userKey, string userCountKey, string autoDetectKey)
        {
            AutoUserIndexProvider inst = new AutoUserIndexProvider(dictionary, userKey, userCountKey, autoDetectKey);
            inst.Initialize();
            return inst;
        }

        protected AutoUserIndexProvider(IUiDataProvider<IDataDictionary> dictionary, string userKey, string userCountKey, string autoDetectKey)
            : base(dictionary, userKey, userCountKey)
        {
            AssertUtil.DebugAssert(DebugAssertKey, autoDetectKey != null);
            _autoDetectKey = autoDetectKey;
        }

        protected override void Subscribe()
        {
            if (_autoDetect != null)
            {
                _autoDetect.AfterValueChanged += AfterSelectedUserChanged;
            }
            base.Subscribe();
        }

        protected override void Unsubscribe()
        {
            base.Unsubscribe();
            if (_autoDetect != null)
            {
                _autoDetect.AfterValueChanged -= AfterSelectedUserChanged;
            }
        }

        protected override void OnDictionaryChanged(object sender, EventArgs eventArgs)
        {
            if (_dictionary == null)
            {
                return;
            }
            var newAutoDetect = _dictionary.Data.SafeGet<IBooleanParameter>(_autoDetectKey);
            // Suppressed like the count swap, so the auto-detect value is committed before the
            // user swap runs the handler.
            SwapParameter(_autoDetect, newAutoDetect, AfterSelectedUserChanged, () => { _autoDetect = newAutoDetect; }, true);
            base.OnDictionaryChanged(sender, eventArgs);
        }

        protected override void AfterSelectedUserChanged(object sender, EventArgs eventArgs)
        {
            // While auto-detect is on, the index is -1 and always valid, and the user and count
            // values are ignored.
            if (_autoDetect != null && _autoDetect.Value)
            {
                // -1 to indicate that dynamic measacq params are to be propagated.
                Data = -1;
                IsValid = true;
                NotifyDataChanged();
            }
            else
            {
                base.AfterSelectedUserChanged(sender, eventArgs);
            }
        }
    }

    /// <summary>
    /// Index holder with public Primary and Secondary values; a new instance starts with both at 0.
    /// </summary>
    public class UserAllocationIndex : ITwoDimIndex
    {
        public int Primary { get; set; }
        public int Secondary { get; set; }
        public UserAllocationIndex()
        {

        }
    }
}
