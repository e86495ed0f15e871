// Stand-in for Android.Util.IAttributeSet: the attributes of a layout element, as the inflater hands them to views.
namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        string GetAttributeValue(string namespaceURI, string name);

        int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue);
    }
}
