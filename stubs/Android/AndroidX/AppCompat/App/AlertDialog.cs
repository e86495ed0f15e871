// Stand-in for AndroidX.AppCompat.App.AlertDialog: behaves as Android.App.AlertDialog.
using Android.Content;

namespace AndroidX.AppCompat.App
{
    /// <summary>
    /// This stub derives from Android.App.AlertDialog, whereas the AndroidX AlertDialog derives
    /// from AppCompatDialog, so code here also matches the platform dialog type.
    /// </summary>
    public class AlertDialog : Android.App.AlertDialog
    {
        protected internal AlertDialog(Context context)
            : base(context)
        {
        }

        public new class Builder : Java.Lang.Object
        {
            private readonly Android.App.AlertDialog.Builder _builder;
            private readonly Context _context;

            public Builder(Context context)
            {
                _context = context;
                _builder = new Android.App.AlertDialog.Builder(context);
            }

            public Builder SetTitle(string title)
            {
                _builder.SetTitle(title);
                return this;
            }

            public Builder SetMessage(string message)
            {
                _builder.SetMessage(message);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _builder.SetPositiveButton(text, handler);
                return this;
            }

            public AlertDialog Create() => _builder.Fill(new AlertDialog(_context));

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
