/*
 * Shows a popup the size of the display with a title, a message and a Done button. The message
 * sits on a button, so tapping it closes the popup and then runs the optional callback. When a url
 * argument is given and occurs in the message, that part of the text is coloured. The IsShowing
 * flag makes repeat Show calls do nothing until Hide has run.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
    public class MessagePopupWindow : BasePopupWindow
	{
	    private readonly Action _callback;

        public MessagePopupWindow(Activity context, Action onClick) : base(context)
        {
		    _callback = onClick;
        }

        /// <summary>
        /// With no callback, tapping the message only closes the popup.
        /// </summary>
        public MessagePopupWindow(Activity context) : this(context, null)
        {
        }

        public void Show(View container, string title, string message, string url)
		{
            // IsShowing is cleared only by Hide, so a second Show call before that returns here.
            if (IsShowing) return;

			var window = View.Inflate(Context, Resource.Layout.popup_message, null);
			SetupWindow(window, GetSize(), container);
			window.FindViewById<TextView>(Resource.Id.message_title).Text = title;

			var bodyButton = window.FindViewById<Button>(Resource.Id.message_body);
			bodyButton.Click += HandleClick;
			// TextFormatted keeps the colour span, which a plain Text assignment would drop.
			bodyButton.TextFormatted = CreateSpannableString(message, url);

			var doneButton = window.FindViewById<Button>(Resource.Id.message_donebutton);
			doneButton.Click += DoneButtonClicked;

			IsShowing = true;
		}

        public void Show(View container, string title, string message)
        {
            Show(container, title, message, null);
        }

        private SpannableString CreateSpannableString(string text, string link)
		{
			var spannable = new SpannableString(text);

		    // A null, empty or whitespace link leaves the message uncoloured.
		    if (string.IsNullOrWhiteSpace(link))
		        return spannable;

            // Only the first ordinal match is coloured; for text "Visit example.org now" and link
            // "example.org", position is 6 and the span covers 6 to 17.
            var linkPosition = text.IndexOf(link, StringComparison.Ordinal);
			if (linkPosition == -1)
				return spannable;
			
			var colorSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(Context, Resource.Color.easiblue)));
		    // ExclusiveExclusive stops text inserted at either edge of the span from taking on the
		    // colour.
		    spannable.SetSpan(colorSpan, linkPosition, linkPosition + link.Length, SpanTypes.ExclusiveExclusive);
			return spannable;
		}

		/// <summary>
		/// Fills a Point with the default display's width and height in pixels, and the popup uses
		/// that as its size.
		/// </summary>
		private Point GetSize()
		{
			var display = Context.WindowManager.DefaultDisplay;
			var size = new Point();
			display.GetSize(size);
			return size;
		}

		private void DoneButtonClicked(object sender, EventArgs e) => Hide();

        private void HandleClick(object sender, EventArgs eventArgs)
		{
			Hide();
			_callback?.Invoke();
		}
	}
}
