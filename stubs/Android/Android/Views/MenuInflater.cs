// Stand-in for Android.Views.MenuInflater: fills a menu from the app's Resources/menu/*.xml files.
using System.Xml.Linq;
using Android.Content;
using AndroidHost;

namespace Android.Views
{
    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context)
        {
            Context = context;
        }

        internal Context Context { get; }

        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in ResourceFiles.Load("menu", menuRes).Descendants("item"))
            {
                string Attr(string name) => item.Attribute(XmlAttributeSet.AndroidNs + name)?.Value;
                var order = int.TryParse(Attr("orderInCategory"), out var value) ? value : 0;
                // Nested submenu items land in this same menu, all in group 0; Android builds
                // submenus and reads groups.
                var added = (MenuItem)menu.Add(0, ResourceMap.Resolve(Attr("id")), order, ResourceValues.Text(Attr("title")) ?? string.Empty);
                added.IconName = ResourceMap.Parse(Attr("icon"))?.Name;
                added.Visible = Attr("visible") != "false";
            }
        }
    }
}
