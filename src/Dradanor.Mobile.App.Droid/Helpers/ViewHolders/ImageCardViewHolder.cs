/*
 * Holds an image card's title view and image container, as a Java object that Android APIs can
 * store.
 */
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;


namespace Dradanor.Mobile.App.Droid.Helpers.ViewHolders
{
    public class ImageCardViewHolder : Object
    {
        public TextView TitleTextView { get; set; }
        public LinearLayout ImagesLayout { get; set; }
    }
}
