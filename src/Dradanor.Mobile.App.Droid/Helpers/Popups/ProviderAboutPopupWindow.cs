/*
 * Shows a popup the size of the display with a provider's details: gender, whether new patients
 * are accepted, medical school and up to two residencies with their year. It then downloads one
 * seal image per non-empty distinction code and tiles the images into a single two-column bitmap.
 * Show is async void, so the popup is already on screen while downloads run. The Done handler and
 * IsShowing are set only after all downloads finish.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.Models.Providers;
using MvvmCross;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using System;
using Android.Content.Res;
using Android.Text;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
	public class ProviderAboutPopupWindow : BasePopupWindow
	{
		public ProviderAboutPopupWindow(Activity context) : base(context)
		{
		}
        
		/// <summary>
		/// Callers get control back at the first await; the rest of the method resumes after each
		/// download.
		/// </summary>
		public async void Show(View container, ProviderModel provider)
		{
            if (IsShowing)
                return;

			var window = View.Inflate(Context, Resource.Layout.popup_provider_about_2, null);
            SetupWindow(window, GetSize(), container);

			window.FindViewById<TextView>(Resource.Id.about_gender).Text = provider.Gender;
			// The boolean is shown as "Yes" or "No".
			window.FindViewById<TextView>(Resource.Id.about_newpatient).Text = provider.AcceptingNewPatients ? "Yes" : "No";
			window.FindViewById<TextView>(Resource.Id.about_school).Text = provider.MedicalSchoolName;

			var residency1 = window.FindViewById<TextView>(Resource.Id.about_residency1);
			var hospital1 = window.FindViewById<TextView>(Resource.Id.about_hospital1);

			if (!string.IsNullOrWhiteSpace(provider.ResidencyName1))
			{
				// Only the year is kept, giving text such as "General Surgery (2004)".
				residency1.Text = provider.ResidencyName1 + " (" + Convert.ToDateTime(provider?.YearOfResidency1).Year.ToString() + ")";
			}
			else
			{
				// Invisible hides the residency and hospital fields but keeps their space in the
				// layout.
				residency1.Visibility = ViewStates.Invisible;
				hospital1.Visibility = ViewStates.Invisible;
			}

            var residency2 = window.FindViewById<TextView>(Resource.Id.about_residency2);
            var hospital2 = window.FindViewById<TextView>(Resource.Id.about_hospital2);

            if (!string.IsNullOrWhiteSpace(provider.ResidencyName2))
            {
                residency2.Text = provider.ResidencyName2 + " (" + Convert.ToDateTime(provider?.YearOfResidency2).Year.ToString() + ")";

            }
            else
            {
                residency2.Visibility = ViewStates.Invisible;
                hospital2.Visibility = ViewStates.Invisible;
            }

			var bluedistinctions = window.FindViewById<ImageView>(Resource.Id.about_bluedistinction);
			if (provider.BlueDistinctionCodes.Count > 0)
			{
                //Generate bitmap arrary based on number of distinction codes 
                var bitmaps = new Bitmap[provider.BlueDistinctionCodes.Count];
                // i only advances for non-empty codes, so downloads fill the array from the front
                // and the slots for empty codes stay null at the end.
                var i = 0;
                var appConfig = Mvx.IoCProvider.Resolve<AppConfig>();
                foreach (var c in provider.BlueDistinctionCodes)
                {
                    if (!string.IsNullOrEmpty(c)) {
                        // The seal URL is the configured base URL with the code appended.
                        var url = appConfig.ProviderSealsUrl + c;
                        // Downloads run one after another; a failed download leaves a null slot.
                        bitmaps[i] = await GetImageBitmapFromUrl(url);
                        i++;
                    }
                }
                
                //Combine bitmap array into Single Image
                var first = Array.Find(bitmaps, b => b != null);
                // When every download failed, the image view is left unchanged.
                if (first != null)
                {
                    var dest = Bitmap.CreateBitmap(first.Width * 2, first.Height * Math.Max(2, (bitmaps.Length + 1) / 2), Bitmap.Config.Argb8888);
                    var cs = new Canvas(dest);
                    var paint = new Paint();
                    for (var j = 0; j < bitmaps.Length; j++)
                    {
                        if (bitmaps[j] != null)
                            cs.DrawBitmap(bitmaps[j], bitmaps[j].Width * (j % 2), bitmaps[j].Height * ( j / 2), paint);
                    }
                    bluedistinctions.SetImageBitmap(dest);
                }
               
            }

			var doneButton = window.FindViewById<Button>(Resource.Id.about_donebutton);
			doneButton.Click += (sender, args) =>
			{
				Hide();
			};

			IsShowing = true;
		}

        /// <summary>
        /// Returns null when the response is empty or cannot be decoded. If the request throws, the
        /// exception is logged with the URL and null is returned.
        /// </summary>
        private async Task<Bitmap> GetImageBitmapFromUrl(string url)
		{
			Bitmap imageBitmap = null;

			try
			{
				var imageBytes = await Mvx.IoCProvider.Resolve<IHttpClientService>().GetByteArrayAsync(url);
				if (imageBytes != null && imageBytes.Length > 0)
				{
					imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
				}
			}
			catch (Exception ex)
			{
				ex.LogError(url);
			}

			return imageBitmap;
		}

		/// <summary>
		/// Same display-size lookup as in MessagePopupWindow; the popup fills the default display.
		/// </summary>
		private Point GetSize()
		{
			var display = Context.WindowManager.DefaultDisplay;
			var size = new Point();
			display.GetSize(size);
			return size;
		}
	}
}
