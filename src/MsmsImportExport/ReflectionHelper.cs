using System;
using System.Globalization;

#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// Reads values from the host's objects, whose types this plug-in does not reference.
    /// </summary>
    internal static class ReflectionHelper
    {
        /// <summary>
        /// The value of the target's public property of that name, as T. A missing property throws
        /// InvalidOperationException, and a value of the wrong type throws InvalidCastException.
        /// </summary>
        public static T GetProperty<T>(object target, string name)
        {
            var property = target.GetType().GetProperty(name);
            if (property == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Property: {0} not found", name));
            }
            return (T)property.GetValue(target, null)!;
        }
    }
}
