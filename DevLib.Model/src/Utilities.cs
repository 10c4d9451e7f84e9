using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;

namespace DevLib.Utilities
{
    public static class UtilitiesHelper
    {
        public static bool IsOS64Bit()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Whether the current user is an administrator.
        /// </summary>
        public static bool CheckAdminAccessRight()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }

    public static class PathHelper
    {
        /// <summary>
        /// Joins path parts that may start or end with separators (written as backslashes), keeping
        /// the root of the first part.
        /// </summary>
        public static string Join(params string[] parts)
        {
            string first = parts.FirstOrDefault(p => !string.IsNullOrEmpty(p)) ?? string.Empty;
            string root = first.Substring(0, first.Length - first.TrimStart('\\', '/').Length);
            IEnumerable<string> segments = parts
                .Where(p => p != null)
                .SelectMany(p => p.Split('\\', '/'))
                .Where(s => s.Length > 0);
            return root + string.Join(Path.DirectorySeparatorChar.ToString(), segments);
        }
    }

    /// <summary>
    /// Reads values from an .ini file.
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        /// <summary>
        /// The value of the key in the section, or an empty string when there is none.
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            if (!File.Exists(_path))
            {
                return string.Empty;
            }

            string currentSection = null;
            foreach (string rawLine in File.ReadAllLines(_path))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                int equals = line.IndexOf('=');
                if ((equals > 0)
                    && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }

            return string.Empty;
        }
    }

    public class CaseInsensitiveDictionary<T> : Dictionary<string, T>
    {
        public CaseInsensitiveDictionary()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }

    public interface IReflectionHelper
    {
        void SetValue(object target, PropertyInfo property, string value);
    }

    public class ReflectionHelper : IReflectionHelper
    {
        /// <summary>
        /// Sets the property from its text: a string, bool, int or enum. Text for no property is
        /// ignored.
        /// </summary>
        public void SetValue(object target, PropertyInfo property, string value)
        {
            if (property == null)
            {
                return;
            }

            Type type = property.PropertyType;
            object converted = type.IsEnum
                ? Enum.Parse(type, value, true)
                : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            property.SetValue(target, converted, null);
        }
    }

    public interface ILogWriter
    {
        void Warning(string message);

        void Error(Exception exception);
    }

    /// <summary>
    /// Writes warnings and errors to the standard error stream.
    /// </summary>
    public class LogWriter : ILogWriter
    {
        public void Warning(string message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public void Error(Exception exception)
        {
            Console.Error.WriteLine("Error: " + exception.GetType().Name + ": " + exception.Message);
        }
    }

    public interface IExceptionHandler
    {
        void HandleException(Exception exception);
    }

    public class ExceptionHandler : IExceptionHandler
    {
        private readonly ILogWriter _logWriter = new LogWriter();

        public void HandleException(Exception exception)
        {
            _logWriter.Error(exception);
        }
    }
}
