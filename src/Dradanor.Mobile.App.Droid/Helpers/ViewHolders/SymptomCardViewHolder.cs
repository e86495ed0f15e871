/*
 * Holds references to a symptom card's views: two titles, two topic containers, and the
 * saved-doctors and urgent-care buttons. Deriving from Java.Lang.Object lets Android APIs store
 * it.
 */
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;


namespace Dradanor.Mobile.App.Droid.Helpers.ViewHolders
{
    public class SymptomCardViewHolder : Object
    {
        public TextView TitleTextView { get; set; }
        public TextView AlternateTitleTextView { get; set; }
        public LinearLayout TopicsLayout { get; set; }
        public LinearLayout AlternateTopicsLayout { get; set; }
        public Button SavedDoctorsButton { get; set; }
        public Button UrgentCareButton { get; set; }
    }
}
