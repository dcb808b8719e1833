// Stand-in for the host platform's command (SCPI) and UI layer: UIActionInvoker, the handler call that the UI actions share (Keysight.Ccl.Api.UI.UIAdapters).
using System;
using System.Globalization;
using System.Reflection;

namespace Keysight.Ccl.Api.UI.UIAdapters
{
    internal static class UIActionInvoker
    {
        // Calls the handler with the settings' current values, each converted to the handler's parameter type.
        internal static object Invoke(Delegate handler, IScpiSetting[] settings)
        {
            if (handler == null) return null;
            ParameterInfo[] parameters = handler.Method.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                object value = settings != null && i < settings.Length ? settings[i]?.ObjectValue : null;
                args[i] = Convert(value, parameters[i].ParameterType);
            }
            try { return handler.DynamicInvoke(args); }
            catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        private static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.ToObject(type, value is Enum e ? System.Convert.ToInt64(e) : System.Convert.ToInt64(value));
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return value;
        }
    }
}
