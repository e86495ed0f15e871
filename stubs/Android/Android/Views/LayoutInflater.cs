// Stand-in for Android.Views.LayoutInflater: builds view trees from the app's Resources/layout/*.xml files.
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidHost;
using AndroidX.Fragment.App;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly string[] SimpleNamePrefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        protected internal LayoutInflater(Context context)
        {
            Context = context;
        }

        public interface IFactory2
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }

        public Context Context { get; }

        public IFactory2 Factory2 { get; set; }

        internal FragmentManager FragmentManager { get; set; }

        public static LayoutInflater From(Context context) => (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

        public static LayoutInflater FromContext(Context context) => From(context);

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext) { Factory2 = Factory2, FragmentManager = FragmentManager };

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = ResourceFiles.Load("layout", resource);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    // Android throws InflateException with this message; this stub throws
                    // InvalidOperationException.
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }

                InflateChildren(element, root);
                return root;
            }

            var view = CreateFromElement(root, element);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }

            // Without attaching, the root is unused here, while Android still builds the view's
            // layout params from it.
            return view;
        }

        // Creates the view an element names: simple names from Android.Widget, Android.Views and Android.Webkit,
        // dotted names from any loaded type of that full name (ignoring case); unknown names give a plain view.
        public View CreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            var type = name.Contains('.')
                ? TypeIndex.Find(name, typeof(View))
                : SimpleNamePrefixes.Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(t => t != null && !t.IsAbstract);
            // Android would throw InflateException for an unknown class instead of giving this
            // plain view.
            if (type == null)
            {
                var hasChildren = (attrs as XmlAttributeSet)?.Element.Elements().Any() == true;
                var plain = hasChildren ? new ViewGroup(context, attrs) : new View(context, attrs);
                plain.ElementName = name.Substring(name.LastIndexOf('.') + 1);
                return plain;
            }

            var withAttrs = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            var withContext = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null);
            try
            {
                return withAttrs != null
                    ? (View)withAttrs.Invoke(new object[] { context, attrs })
                    : (View)(withContext ?? throw new InvalidOperationException($"{type.FullName} has no (Context) constructor.")).Invoke(new object[] { context });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal LayoutInflater ForFragments(FragmentManager manager)
        {
            var clone = CloneInContext(Context);
            clone.FragmentManager = manager;
            return clone;
        }

        private View CreateFromElement(View parent, XElement element)
        {
            var attrs = new XmlAttributeSet(element);
            var name = element.Name.LocalName == "view" ? element.Attribute("class")?.Value : element.Name.LocalName;
            var view = Factory2?.OnCreateView(parent, name, Context, attrs) ?? CreateView(parent, name, Context, attrs);
            if (view.Id == View.NoId && view.IdName == null)
            {
                view.SetIdFromXml(View.Attr(attrs, "id"));
            }

            if (view is ViewGroup group)
            {
                InflateChildren(element, group);
            }
            else if (element.Elements().Any(e => e.Name.LocalName != "requestFocus" && e.Name.LocalName != "tag"))
            {
                throw new InvalidOperationException($"<{element.Name.LocalName}> is not a ViewGroup but has child elements.");
            }

            return view;
        }

        private void InflateChildren(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    // Ignored here; on Android, requestFocus gives the parent focus and tag sets a
                    // keyed tag on it.
                    case "requestFocus":
                    case "tag":
                        break;
                    case "include":
                        Include(child, parent);
                        break;
                    case "fragment":
                        parent.AddView(InflateFragment(child, parent));
                        break;
                    default:
                        parent.AddView(CreateFromElement(parent, child));
                        break;
                }
            }
        }

        private void Include(XElement include, ViewGroup parent)
        {
            var layout = ResourceMap.Resolve(include.Attribute("layout")?.Value);
            var root = ResourceFiles.Load("layout", layout);
            if (root.Name.LocalName == "merge")
            {
                InflateChildren(root, parent);
                return;
            }

            var view = CreateFromElement(parent, root);
            // Only id and visibility carry over from the include tag here; Android also applies
            // its layout_ attributes.
            var overrides = new XmlAttributeSet(include);
            if (View.Attr(overrides, "id") is string id)
            {
                view.SetIdFromXml(id);
            }

            if (View.Attr(overrides, "visibility") is string visibility)
            {
                view.Visibility = View.VisibilityOf(visibility);
            }

            parent.AddView(view);
        }

        private View InflateFragment(XElement element, ViewGroup parent)
        {
            var attrs = new XmlAttributeSet(element);
            var className = element.Attribute("class")?.Value ?? View.Attr(attrs, "name");
            var type = className == null ? null : TypeIndex.Find(className, typeof(Fragment));
            var manager = FragmentManager ?? (Context.FindActivity() as FragmentActivity)?.SupportFragmentManager;
            // A fragment class that cannot be found gives this placeholder here, where Android's
            // inflation throws.
            if (type == null || manager == null)
            {
                var placeholder = new View(Context, attrs) { ElementName = "fragment" };
                return placeholder;
            }

            var id = ResourceMap.Resolve(View.Attr(attrs, "id"));
            var fragment = (Fragment)Activator.CreateInstance(type);
            var view = manager.AddFromLayout(fragment, id, View.Attr(attrs, "tag"), parent, this) ?? new View(Context) { ElementName = "fragment" };
            if (view.Id == View.NoId)
            {
                view.SetIdFromXml(View.Attr(attrs, "id"));
            }

            return view;
        }
    }
}
