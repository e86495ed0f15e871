// Stand-in for java.lang.String as Xamarin exposes it.
namespace Java.Lang
{
    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public int Length() => _value.Length;

        public override string ToString() => _value;
    }
}
