/*
 * Wraps the platform's ImmediateAction so that measurement code can subscribe to a plain .NET
 * event. Each constructor points CallbackDelegate at the class's own DoCallback, and DoCallback
 * raises OnAction with whatever argument it received. The three classes differ only in the
 * parameter they carry: none, one integer, or one value of an enum type T. The enum version also
 * exposes that value as a required SCPI parameter.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using ImmediateAction = Keysight.SA.Data.ImmediateAction;

namespace BriroDor.Measurements.VSA
{
    [DesignerCategory("")]
    public class VsaImmediateAction : ImmediateAction
    {
        /// <summary>
        /// Action callback with no parameter
        /// </summary>
        public delegate void MyCallbackDelegate();
        public event ActionEventHandler OnAction;
        public delegate void ActionEventHandler();

        public VsaImmediateAction()
        {
            // Whatever invokes CallbackDelegate lands in DoCallback, which forwards the call to
            // the handlers attached to OnAction.
            this.CallbackDelegate = new MyCallbackDelegate(this.DoCallback);
            this.CustomerVisible = true;
            this.DisabledErrorMessage = "";
            this.IsArray = false;
        }
        
        public void DoCallback()
        {
            // With no subscribers the event is null, so firing the action does nothing.
            if (OnAction != null)
            {
                OnAction();
            }
        }
    }

    [DesignerCategory("")]
    public class VsaImmediateActionInt : ImmediateAction
    {
        /// <summary>
        /// Action callback with one Int32 parameter
        /// </summary>
        public delegate void MyCallbackDelegate(int inx);
        public event ActionEventHandler OnAction;
        public delegate void ActionEventHandler(int inx);

        public VsaImmediateActionInt()
        {
            this.CallbackDelegate = new MyCallbackDelegate(this.DoCallback);
            this.CustomerVisible = true;
            this.DisabledErrorMessage = "";
            // IsArray is true here and in the enum variant, where a method parameter is declared;
            // the parameterless action sets it false.
            this.IsArray = true;
            this.MethodParameters = new DataElement[] { new IntDataElement(1) };
        }
        
        public void DoCallback(int inx)
        {
            if (OnAction != null)
            {
                OnAction(inx);
            }
        }
    }

    /// <summary>
    /// Gloss to mean 'framework enum'
    /// </summary>
    [DesignerCategory("")]
    public class VsaImmediateActionEnum<T> : ImmediateAction
    {
        /// <summary>
        /// Action callback with one enum parameter
        /// </summary>
        public delegate void MyCallbackDelegate(T value);
        public event ActionEventHandler OnAction;
        public delegate void ActionEventHandler(T value);

        public VsaImmediateActionEnum(Enum defaultValue)
        {
            // T must be an enum type and defaultValue a boxed T, because both the EnumDataElement
            // and the SCPI parameter below are built from defaultValue.
            AssertUtil.DebugAssert(GetType().Name
                                                , (typeof(T).IsEnum && defaultValue is T)
                                                , "T must be an Enum and defaultValue must be of type T");

            this.CallbackDelegate = new MyCallbackDelegate(this.DoCallback);
            this.CustomerVisible = true;
            this.DisabledErrorMessage = "";
            this.IsArray = true;

            var enumDataElement = new EnumDataElement(defaultValue);

            this.MethodParameters = new DataElement[] { enumDataElement };

            var enumParameter = new EnumParameter(enumDataElement);
            // Marked required, so the SCPI form of this action takes the enum argument rather than
            // falling back to the default.
            enumParameter.IsOptional = false;

            this.ScpiParameters = new ScpiParameter[] { enumParameter };
        }

        public void DoCallback(T value)
        {
            if (OnAction != null)
            {
                OnAction(value);
            }
        }
    }
}
