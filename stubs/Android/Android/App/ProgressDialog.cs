// Stand-in for Android.App.ProgressDialog: an alert dialog with a title and message while work goes on.
using Android.Content;

namespace Android.App
{
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// This value is only stored here, whereas Android passes it to the progress bar the dialog
        /// shows.
        /// </summary>
        public bool Indeterminate { get; set; }

        public static ProgressDialog Show(Context context, string title, string message) => Show(context, title, message, false);

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context) { Indeterminate = indeterminate };
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Show();
            return dialog;
        }
    }
}
