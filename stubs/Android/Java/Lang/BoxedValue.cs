// Stand-in for the Java boxes (java.lang.Integer and friends) that Xamarin's implicit conversions create.
namespace Java.Lang
{
    internal sealed class BoxedValue : Object
    {
        public BoxedValue(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public override string ToString() => Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }
}
