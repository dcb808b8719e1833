/*
 * Keeps the IFPathSelection parameter in step with IFPathMode and IFPathModeAuto. Both a
 * resolver-driven Adjust and a preset of this data dictionary or its parent call
 * UpdateIFPathSelection. That method maps the current path mode and the auto flag to one selection
 * value. It also switches the selection's default to ExtOrDiff while IFPathMode defaults to Ext,
 * and restores the original default otherwise.
 */
#region Namespace Imports

using Common.DR;
using System;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// Defines a dependency relationship for <see cref="IFPathSelectionDepInfo"/>
    /// on the <see cref="IDataDictionary"/>.
    /// </summary>
    public class IFPathSelectionDepInfo : IFPathSelectionBaseDepInfo
    {
        #region Constructor

        /// <summary>
        /// Constructs a new <see cref="IFPathSelectionDepInfo"/> object from specified
        /// <paramref name="data"/> dictionary.
        /// </summary>
        /// <param name="data">The data dictionary containing data objects.</param>
        public IFPathSelectionDepInfo(IDataDictionary data)
            : base(data, m_superiors)
        {
            this.ConnectDataTouchedEvent();

            // Captures the default before UpdateIFPathSelection can overwrite it with ExtOrDiff,
            // so the original can be restored later.
            _orgDefaultVal = (IFPathSelection)_externalObj.DefaultValue;
            // Handlers on both this dictionary and its parent pass true, so a preset always
            // updates the selection even with no instigator.
            data.Presetted += OnDataDictionary_Presetted;
            data.Parent.Presetted += OnDataDictionary_Presetted;

        }
        #endregion
        private IFPathSelection _orgDefaultVal;

        void OnDataDictionary_Presetted(object sender, EventArgs e)
        {
            UpdateIFPathSelection(true);
        }

        #region Public Methods
        /// <summary>
        /// Performs all adjustments necessary to ensure dependencies conditions are met.
        /// </summary>		
        public override void Adjust()
        {
            base.Adjust();
            UpdateIFPathSelection(false);
        }

        public virtual void UpdateIFPathSelection(bool isMeasPreset)
        {
            // With no instigator, the update is skipped unless a preset or a state recall is
            // running; otherwise a plain Adjust would recompute the selection on every pass.
            if (_dependencyResolver.Instigator == null && !isMeasPreset && !IsRecalling())
                return;

            IEnumParameter pathMode = _data.SafeGet<IEnumParameter>("IFPathMode");
            IBooleanParameter autoPathMode = _data.SafeGet<IBooleanParameter>("IFPathModeAuto");

            // The mode is read once here, so both switches below map the value IFPathMode held at
            // entry.
            IFPathMode oldIFPathMode = (IFPathMode)pathMode.Value;
            IFPathMode defaultPathMode = (IFPathMode)pathMode.DefaultValue;

            // IFPathSelection must be readable when IFPathMode is EXT
            if (defaultPathMode == IFPathMode.Ext)
            {
                _externalObj.DefaultValue = IFPathSelection.ExtOrDiff;
            }
            else
            {
                // Writes only when the default differs, so repeated updates leave an
                // already-restored default untouched.
                if ((IFPathSelection)_externalObj.DefaultValue != _orgDefaultVal)
                {
                    _externalObj.DefaultValue = _orgDefaultVal;
                }
            }
            
            // The auto flag picks the Auto or Man family; for example, WBDIF255MHz gives AutoWB
            // with auto on and ManWB with it off.
            if (autoPathMode.Value)
            {
                switch (oldIFPathMode)
                {
                    case IFPathMode.MBDIF25MHz:
                        _externalObj.Value = IFPathSelection.Auto25;
                        break;
                    case IFPathMode.MBDIF40MHz:
                        _externalObj.Value = IFPathSelection.Auto40;
                        break;
                    // The 140/160, 255 and 510 MHz wideband modes share one selection value, and
                    // 2100 MHz maps to the same value just below.
                    case IFPathMode.WBDIF140or160MHz:
                    case IFPathMode.WBDIF255MHz:
                    case IFPathMode.WBDIF510MHz:
                        _externalObj.Value = IFPathSelection.AutoWB;
                        break;
                    case IFPathMode.WBDIF2100MHz:
                        _externalObj.Value = IFPathSelection.AutoWB;
                        break;
                    case IFPathMode.WBDIF160MHzExtended:
                        _externalObj.Value = IFPathSelection.AutoWBExt;
                        break;
                    case IFPathMode.AuxWBDIF1GHz:
                        _externalObj.Value = IFPathSelection.AutoAuxWB;
                        break;
                    // In auto mode, Ext maps to Diff; the manual branch maps it to ExtOrDiff
                    // instead.
                    case IFPathMode.Ext:
                        _externalObj.Value = IFPathSelection.Diff;
                        break;
                    // MBDIF10MHz and any mode not listed above fall through to the 10 MHz
                    // selection.
                    case IFPathMode.MBDIF10MHz:
                    default:
                        _externalObj.Value = IFPathSelection.Auto10;
                        break;
                }
            }
            else
            {
                // Mirrors the auto switch case by case, choosing the manual value for each mode.
                switch (oldIFPathMode)
                {
                    case IFPathMode.MBDIF25MHz:
                        _externalObj.Value = IFPathSelection.Man25;
                        break;
                    case IFPathMode.MBDIF40MHz:
                        _externalObj.Value = IFPathSelection.Man40;
                        break;
                    case IFPathMode.WBDIF140or160MHz:
                    case IFPathMode.WBDIF255MHz:
                    case IFPathMode.WBDIF510MHz:
                        _externalObj.Value = IFPathSelection.ManWB;
                        break;
                    case IFPathMode.WBDIF2100MHz:
                        _externalObj.Value = IFPathSelection.ManWB;
                        break;
                    case IFPathMode.WBDIF160MHzExtended:
                        _externalObj.Value = IFPathSelection.AutoWBExt;
                        break;
                    case IFPathMode.AuxWBDIF1GHz:
                        _externalObj.Value = IFPathSelection.ManAuxWB;
                        break;
                    case IFPathMode.Ext:
                        _externalObj.Value = IFPathSelection.ExtOrDiff;
                        break;
                    case IFPathMode.MBDIF10MHz:
                    default:
                        _externalObj.Value = IFPathSelection.Man10;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns false when the Recall entry is missing or is not a boolean parameter, so an
        /// absent flag never blocks or forces an update.
        /// </summary>
        private bool IsRecalling()
        {
            bool isRecalling = false;

            // Recall flag is set True when an instrument state is being recalled.
            IBooleanParameter recallFlag = _data["Recall"] as IBooleanParameter;
            if (recallFlag != null && recallFlag.Value)
            {
                isRecalling = true;
            }
            return isRecalling;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Both IF path dependencies are superiors, so the resolver can settle IFPathBwcc and
        /// IFPathMode before this selection is recomputed from them.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(IFPathBwccDepInfo), typeof(IFPathModeDepInfo) };
        #endregion
    }
}
