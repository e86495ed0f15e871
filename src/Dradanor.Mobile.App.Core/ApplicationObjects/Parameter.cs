/*
 * Plain name-and-value string pair, settable through public fields or the two-argument
 * constructor.
 */
namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class Parameter
    {
        public string Name;
        public string Value;

        public Parameter() { }

        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
