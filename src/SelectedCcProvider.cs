/*
 * Follows a selected-CC enum parameter fetched from a data dictionary by key and publishes data
 * for the chosen index. The base handler reads the parameter and clamps it to 0..maxCcNum-1. It
 * then calls the derived SetCcIndex and raises NotifyDataChanged. One derived provider maps the
 * index to a sub-dictionary through a key function, and the other publishes the index itself. The
 * static NewProvider factories call Initialize after construction, so Data is filled before any
 * subscription.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    public abstract class SelectedCcProviderBase<TData> : Xsa.Presentation.UiDataProviderBase<TData>
    {
        protected abstract void SetCcIndex(int index);

        protected SelectedCcProviderBase(IDataDictionary dictionary, string selectedCcKey, int maxCcNum)
        {
            AssertUtil.DebugAssert(DebugAssertKey, dictionary != null);
            AssertUtil.DebugAssert(DebugAssertKey, maxCcNum > 0);

            // The handlers check this field for null, so when it is null, changes are never
            // tracked and Data is never set from here.
            _selectedCC = dictionary.SafeGet<IEnumParameter>(selectedCcKey);

            _maxCcNum = maxCcNum;
        }

        /// <summary>
        /// Runs the handler once without subscribing. It is kept out of the base constructor so
        /// derived fields are assigned before SetCcIndex runs.
        /// </summary>
        protected virtual void Initialize()
        {
            AfterSelectedCcChanged(_selectedCC, null);
        }

        protected override void Subscribe()
        {
            if (_selectedCC != null)
            {
                _selectedCC.AfterValueChanged += AfterSelectedCcChanged;
                // The handler is called right after subscribing so Data matches the current
                // selection without waiting for a change.
                AfterSelectedCcChanged(_selectedCC, null);
            }
        }

        protected override void Unsubscribe()
        {
            if (_selectedCC != null)
            {
                _selectedCC.AfterValueChanged -= AfterSelectedCcChanged;
            }
        }

        private void AfterSelectedCcChanged(object sender, EventArgs eventArgs)
        {
            if (_selectedCC != null)
            {
                int selected = (int)_selectedCC.Value;
                // Out-of-range values are clamped rather than rejected. With maxCcNum 4, a value
                // of 7 becomes 3 and -1 becomes 0.
                if (selected < 0) selected = 0;
                if (selected >= _maxCcNum) { selected = _maxCcNum - 1; }

                // SetCcIndex runs before NotifyDataChanged so that listeners read the new Data.
                SetCcIndex(selected);
                NotifyDataChanged();
            }
        }

        private static readonly string DebugAssertKey = "SelectedCcProviderBase";
        private IEnumParameter _selectedCC;
        private int _maxCcNum;
    }

    public class SelectedCcDataProvider : SelectedCcProviderBase<IDataDictionary>
    {
        /// <summary>
        /// This factory is the way to create this provider, since the constructor is protected. It
        /// calls Initialize after the key function has been stored.
        /// </summary>
        public static SelectedCcDataProvider NewProvider(IDataDictionary dictionary, string selectedCcKey, int maxCcNum, Func<int, string> getCcDataKeyFunc)
        {
            SelectedCcDataProvider provider = new SelectedCcDataProvider(dictionary, selectedCcKey, maxCcNum, getCcDataKeyFunc);

            provider.Initialize();

            return provider;
        }

        protected SelectedCcDataProvider(IDataDictionary dictionary, string selectedCcKey, int maxCcNum, Func<int, string> getCcDataKeyFunc)
            : base(dictionary, selectedCcKey, maxCcNum)
        {
            AssertUtil.DebugAssert(DebugAssertKey, getCcDataKeyFunc != null);
            _dictionary = dictionary;
            _getCcDataKeyFunc = getCcDataKeyFunc;
        }

        protected override void SetCcIndex(int index)
        {
            if (_dictionary != null)
            {
                // The key function turns the clamped index into a dictionary key, and the
                // sub-dictionary found under that key becomes Data.
                Data = _dictionary.SafeGet<IDataDictionary>(_getCcDataKeyFunc(index));
            }
        }

        private static readonly string DebugAssertKey = "SelectedCcProvider";
        private Func<int, string> _getCcDataKeyFunc;
        private IDataDictionary _dictionary;
    }

    public class SelectedCcIndexProvider : SelectedCcProviderBase<int>
    {
        public static SelectedCcIndexProvider NewProvider(IDataDictionary dictionary, string selectedCcKey, int maxCcNum)
        {
            SelectedCcIndexProvider provider = new SelectedCcIndexProvider(dictionary, selectedCcKey, maxCcNum);

            provider.Initialize();

            return provider;
        }

        /// <summary>
        /// This constructor is public and does not call Initialize, so Data stays unset until
        /// Initialize or Subscribe runs, unless the instance comes from NewProvider.
        /// </summary>
        public SelectedCcIndexProvider(IDataDictionary dictionary, string selectedCcKey, int maxCcNum)
            : base(dictionary, selectedCcKey, maxCcNum)
        {
        }

        protected override void SetCcIndex(int index)
        {
            Data = index;
        }
    }
}
