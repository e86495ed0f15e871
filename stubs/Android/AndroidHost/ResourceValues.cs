// Stand-in for the app's value resources (strings, colours, arrays, ...) from Resources/values/*.xml.
using System.Globalization;
using System.Text;
using System.Xml.Linq;

namespace AndroidHost
{
    internal static class ResourceValues
    {
        private static readonly object Gate = new object();
        private static Dictionary<string, string> _values;
        private static Dictionary<string, List<string>> _arrays;
        private static string _loadedFrom;

        public static string Get(string kind, string name)
        {
            Ensure();
            return _values.TryGetValue(kind + "/" + name, out var value) ? value : null;
        }

        public static IReadOnlyList<string> Array(string name)
        {
            Ensure();
            return _arrays.TryGetValue(name, out var items) ? items.Select(Text).ToList() : null;
        }

        public static string Text(string value)
        {
            var parsed = ResourceMap.Parse(value);
            if (parsed == null || parsed.Value.Framework || parsed.Value.Kind != "string")
            {
                return value;
            }

            return Get("string", parsed.Value.Name) is string found ? Text(found) : value;
        }

        public static int Color(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            var parsed = ResourceMap.Parse(value);
            if (parsed != null)
            {
                var (framework, _, name) = parsed.Value;
                if (framework)
                {
                    // Only these three framework colours are known here; any other @android:color
                    // reference gives 0, whereas Android resolves every framework colour.
                    return name switch
                    {
                        "white" => unchecked((int)0xFFFFFFFF),
                        "black" => unchecked((int)0xFF000000),
                        "darker_gray" => unchecked((int)0xFFAAAAAA),
                        _ => 0
                    };
                }

                return Color(Get("color", name) ?? ColorFile(name));
            }

            var hex = value.TrimStart('#');
            if (hex.Length <= 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }

            var argb = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return unchecked((int)(hex.Length == 6 ? argb | 0xFF000000 : argb));
        }

        public static string ColorFile(string name)
        {
            var items = ResourceFiles.Load("color", name)?.Elements("item").ToList();
            // This takes the last item that has no state_ attribute. A real ColorStateList instead
            // picks the first item whose states match the view's current state.
            var plain = items?.LastOrDefault(i => i.Attributes().All(a => !a.Name.LocalName.StartsWith("state_", StringComparison.Ordinal))) ?? items?.LastOrDefault();
            return plain?.Attribute(XmlAttributeSet.AndroidNs + "color")?.Value;
        }

        private static void Ensure()
        {
            var directory = Path.Combine(Device.ResourcesDirectory, "values");
            lock (Gate)
            {
                if (_loadedFrom == directory)
                {
                    return;
                }

                var values = new Dictionary<string, string>();
                var arrays = new Dictionary<string, List<string>>();
                foreach (var file in ResourceFiles.All("values", "*.xml"))
                {
                    foreach (var element in XDocument.Load(file).Root.Elements())
                    {
                        var name = element.Attribute("name")?.Value;
                        if (name == null)
                        {
                            continue;
                        }

                        switch (element.Name.LocalName)
                        {
                            case "string":
                            case "color":
                            case "dimen":
                            case "bool":
                            case "integer":
                                values[element.Name.LocalName + "/" + name] = Unescape(element.Value);
                                break;
                            case "item":
                                values[(element.Attribute("type")?.Value ?? "item") + "/" + name] = Unescape(element.Value);
                                break;
                            case "string-array":
                            case "integer-array":
                            case "array":
                                arrays[name] = element.Elements("item").Select(i => Unescape(i.Value)).ToList();
                                break;
                        }
                    }
                }

                _values = values;
                _arrays = arrays;
                _loadedFrom = directory;
            }
        }

        private static string Unescape(string raw)
        {
            var text = raw.Trim();
            // Only a value quoted from end to end keeps its whitespace here. Android also honours
            // quoted runs inside a longer string, keeping their whitespace and dropping the quote
            // marks.
            if (text.Length >= 2 && text[0] == '"' && text[^1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }
            else
            {
                text = string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }

            var result = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] != '\\' || i + 1 == text.Length)
                {
                    result.Append(text[i]);
                    continue;
                }

                var next = text[++i];
                if (next == 'u' && i + 4 < text.Length)
                {
                    result.Append((char)int.Parse(text.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    i += 4;
                    continue;
                }

                result.Append(next switch { 'n' => '\n', 't' => '\t', _ => next });
            }

            return result.ToString();
        }
    }
}
