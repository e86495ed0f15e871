/*
 * Holds a self-care card's title view and button, as a Java object that Android APIs can store.
 */
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;


namespace Dradanor.Mobile.App.Droid.Helpers.ViewHolders
{
    public class SelfCareCardViewHolder : Object
    {
        public TextView TitleTextView { get; set; }
        public Button SelfCareButton { get; set; }
    }
}
