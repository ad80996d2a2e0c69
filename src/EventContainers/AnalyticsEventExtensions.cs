using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Alvario.Modules.Analytics.EventContainers
{
    public static class AnalyticsEventExtensions
    {
        /// <summary>
        /// Event comes from the type name and Properties from the public readable properties; unless
        /// literal, a PascalCase name is split into its words.
        /// </summary>
        public static AnalyticsEventContainer ToAnalyticsEvent<T>(this T @event, bool literalSerialization)
        {
            var type = @event.GetType();
            return new AnalyticsEventContainer
            {
                Event = ToName(type.Name, literalSerialization),
                Properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetGetMethod() != null && p.GetIndexParameters().Length == 0)
                    .ToDictionary(p => ToName(p.Name, literalSerialization), p => p.GetValue(@event))
            };
        }

        private static string ToName(string name, bool literalSerialization)
        {
            return literalSerialization ? name : Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
        }
    }
}
