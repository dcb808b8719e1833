/*
 * Base class for UI data providers that follow a dictionary provider and react when the dictionary
 * is replaced. Subscribe attaches to dictionary changes and runs the handler once straight away.
 * SwapParameter moves a change handler from an old parameter to its replacement: it detaches the
 * handler, commits the new parameter, attaches the handler and, unless told not to, calls the
 * handler once.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using Xsa.Presentation;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract class CcUiDataProviderBase<TData> : UiDataProviderBase<TData>
    {
        protected static readonly string DebugAssertKey = "CcDataProviderBase";
        protected IUiDataProvider<IDataDictionary> _dictionary;

        protected CcUiDataProviderBase(IUiDataProvider<IDataDictionary> dictionary)
        {
            AssertUtil.DebugAssert(DebugAssertKey, dictionary != null);

            _dictionary = dictionary;
        }

        /// <summary>
        /// Lets a factory run the first dictionary sync after construction is complete. Derived
        /// handlers read fields that their own constructors assign.
        /// </summary>
        protected virtual void Initialize()
        {
            OnDictionaryChanged(_dictionary, null);
        }

        protected override void Subscribe()
        {
            if (_dictionary != null)
            {
                _dictionary.Attach(OnDictionaryChanged, Dispatcher);
                OnDictionaryChanged(_dictionary, null);
            }
        }

        protected override void Unsubscribe()
        {
            if (_dictionary != null)
            {
                _dictionary.Detach(OnDictionaryChanged);
            }
        }

        protected abstract void OnDictionaryChanged(object sender, EventArgs eventArgs);

        protected void SwapParameter(IParameter oldParam, IParameter newParam, EventHandler handler, Action commitParam, bool suppressSync = false)
        {
            // The swap itself runs through ConditionalInvoke rather than directly.
            ConditionalInvoke(() => DoSwapParameter(oldParam, newParam, handler, commitParam, suppressSync));
        }

        private void DoSwapParameter(IParameter oldParam, IParameter newParam, EventHandler handler, Action commitParam, bool suppressSync)
        {
            // If the same parameter comes back, no handler is moved or called.
            if (oldParam != newParam)
            {
                if (IsAttached && oldParam != null)
                {
                    oldParam.AfterValueChanged -= handler;
                }
                // The commit runs between detaching and attaching the handler, so the handler is
                // never attached to both parameters at once.
                commitParam();
                if (IsAttached && newParam != null)
                {
                    newParam.AfterValueChanged += handler;
                }
                if (!suppressSync)
                {
                    handler(newParam, null);
                }
            }
        }
    }
}
