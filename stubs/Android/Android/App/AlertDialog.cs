// Stand-in for Android.App.AlertDialog: title, message, an optional view and up to three buttons, each closing the dialog after its handler.
using Android.Content;
using Android.Views;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        internal const int ButtonPositive = -1;
        internal const int ButtonNegative = -2;
        internal const int ButtonNeutral = -3;

        private readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        protected internal AlertDialog(Context context)
            : base(context)
        {
        }

        internal string Message { get; private set; }

        // As Android lays them out: neutral, negative, positive.
        internal IEnumerable<(int Which, string Text)> Buttons => new[] { ButtonNeutral, ButtonNegative, ButtonPositive }
            .Where(_buttons.ContainsKey).Select(w => (w, _buttons[w].Text));

        public void SetMessage(string message) => Message = message;

        public void SetView(View view) => SetContentView(view);

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => _buttons[ButtonPositive] = (text, handler);

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => _buttons[ButtonNegative] = (text, handler);

        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => _buttons[ButtonNeutral] = (text, handler);

        internal void Click(int which)
        {
            _buttons[which].Handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private string _title;
            private string _message;
            private (string Text, EventHandler<DialogClickEventArgs> Handler)? _positive;

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _positive = (text, handler);
                return this;
            }

            public AlertDialog Create() => Fill(new AlertDialog(_context));

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            internal T Fill<T>(T dialog)
                where T : AlertDialog
            {
                if (_title != null)
                {
                    dialog.SetTitle(_title);
                }

                if (_message != null)
                {
                    dialog.SetMessage(_message);
                }

                if (_positive != null)
                {
                    dialog.SetButton(_positive.Value.Text, _positive.Value.Handler);
                }

                return dialog;
            }
        }
    }
}
