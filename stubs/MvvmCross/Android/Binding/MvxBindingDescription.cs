// Stand-in for MvvmCross's binding description and its MvxBind text: "Target Source.Path[, Converter=Name][, ConverterParameter=Value]", several separated by ';' (MvvmCross is not served here).
using System.Text;
using MvvmCross.Exceptions;

namespace MvvmCross.Binding
{
    public class MvxBindingDescription
    {
        public MvxBindingDescription(string targetName, string sourcePath, string converterName = null, string converterParameter = null)
        {
            TargetName = targetName;
            SourcePath = sourcePath;
            ConverterName = converterName;
            ConverterParameter = converterParameter;
        }

        public string TargetName { get; }

        // Dotted property names from the data context; empty or "." is the data context itself.
        public string SourcePath { get; }

        public string ConverterName { get; }

        public string ConverterParameter { get; }

        public static IReadOnlyList<MvxBindingDescription> Parse(string text)
        {
            var descriptions = new List<MvxBindingDescription>();
            foreach (var clause in Split(text, ';').Select(c => c.Trim()).Where(c => c.Length > 0))
            {
                var space = clause.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                var target = space < 0 ? clause : clause.Substring(0, space);
                var parts = space < 0 ? new List<string>() : Split(clause.Substring(space + 1), ',').Select(p => p.Trim()).ToList();
                string source = string.Empty;
                string converter = null;
                string parameter = null;
                for (var i = 0; i < parts.Count; i++)
                {
                    var equals = parts[i].IndexOf('=');
                    if (equals < 0 && i == 0)
                    {
                        source = parts[i];
                        continue;
                    }

                    var key = equals < 0 ? parts[i] : parts[i].Substring(0, equals).Trim();
                    var value = equals < 0 ? null : Unquote(parts[i].Substring(equals + 1).Trim());
                    switch (key)
                    {
                        case "Converter":
                            converter = value;
                            break;
                        case "ConverterParameter":
                            parameter = value;
                            break;
                        default:
                            // Any other key, such as Mode, FallbackValue or CommandParameter,
                            // throws in this stub. MvvmCross's binding text accepts those keys.
                            throw new MvxException($"Binding '{clause}': unknown part '{parts[i]}'.");
                    }
                }

                descriptions.Add(new MvxBindingDescription(target, source, converter, parameter));
            }

            return descriptions;
        }

        private static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            char quote = '\0';
            foreach (var c in text)
            {
                if (quote != '\0')
                {
                    quote = c == quote ? '\0' : quote;
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == separator)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }

                current.Append(c);
            }

            parts.Add(current.ToString());
            return parts;
        }

        private static string Unquote(string value)
        {
            return value.Length >= 2 && (value[0] == '\'' || value[0] == '"') && value[^1] == value[0] ? value.Substring(1, value.Length - 2) : value;
        }
    }
}
