/*
 * Shows a list of strings as rows in an Android list, picking one of four row layouts by a tier
 * number fixed when the adapter is built. The adapter keeps its own copy of the strings, reports
 * their count, and fills each row's text view with the string at that row's position. Recycled
 * rows are reused as they come, so every row from one adapter shares a layout. SaveButtonHolder
 * separately groups a save button with its text and image views.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using AlertDialog = Android.App.AlertDialog;
using Color = Android.Graphics.Color;
using MvvmCross;
using AndroidX.RecyclerView.Widget;
using Button = Android.Widget.Button;
using MvvmCross.DroidX.RecyclerView;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using MvvmCross.Platforms.Android.Views;
using View = Android.Views.View;

namespace Dradanor.Mobile.App.Droid.Views.Providers
{
    /// <summary>
    /// Keeps a save button together with its text and image views; the properties are set only by
    /// the constructor.
    /// </summary>
    public class SaveButtonHolder
    {
        public Button SaveButton { get; private set; }
        public TextView SaveTextView { get; private set; }
        public ImageView SaveImageView { get; private set; }

        public SaveButtonHolder(Button saveButton, TextView saveTextView, ImageView saveImageView)
        {
            SaveButton = saveButton;
            SaveTextView = saveTextView;
            SaveImageView = saveImageView;
        }
    }

    /// <summary>
    /// Custom Network List; Tier1/Tier2, etc.
    /// </summary>
    public class CustomNetworkListAdapter : BaseAdapter
    {
        /// <summary>
        /// NetworkList is a new list made by ToList, so later changes to the collection passed in
        /// do not show in the adapter.
        /// </summary>
        public IList<string> NetworkList; public Activity Context;
        /// <summary>
        /// Picks both the row layout and the id of the text view that receives the string; GetView
        /// handles values 1 to 4.
        /// </summary>
        public int TierType;

        public CustomNetworkListAdapter(Activity context, ICollection<string> networkList, int TierType) : base()
        {
            NetworkList = networkList.ToList(); // Convert ICollection to List
            Context = context;
            this.TierType = TierType;
        }

        public override int Count
        {
            get { return NetworkList.Count; }
        }
        /// <summary>
        /// Returns the position itself, not the string; GetItemAtPosition gives the text.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public string GetItemAtPosition(int position)
        {
            return NetworkList[position];
        }

        /// <summary>
        /// A recycled convertView is filled without inflating again, which works because TierType
        /// never changes, so recycled rows share one layout; for a TierType outside 1 to 4 the
        /// convertView passed in is returned as is.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (TierType == 1)
            {
                // Example: with TierType 1 and NetworkList ["A", "B"], position 1 shows "B" in
                // SpecialtyTextView.
                convertView = convertView ?? Context.LayoutInflater.Inflate(Resource.Layout.NetworkCustomRowforTier2Only, null);
                TextView textView = convertView.FindViewById<TextView>(Resource.Id.SpecialtyTextView);
                string item = GetItemAtPosition(position);
                textView.Text = item.ToString();
            }
            if (TierType == 2)
            {
                convertView = convertView ?? Context.LayoutInflater.Inflate(Resource.Layout.NetworkCustomRowForTier1And3, null);
                TextView textView = convertView.FindViewById<TextView>(Resource.Id.SpecialtyTextView);
                string item = GetItemAtPosition(position);
                textView.Text = item.ToString();

            }
            if (TierType == 3)
            {
                convertView = convertView ?? Context.LayoutInflater.Inflate(Resource.Layout.NetworkCustomRowForwpctv, null);
                // Tiers 3 and 4 write into differently named text views, so a new layout must
                // match the id used here.
                TextView textView = convertView.FindViewById<TextView>(Resource.Id.SpecialityNameTextView);
                string item = GetItemAtPosition(position);
                textView.Text = item.ToString();

            }
            if (TierType == 4)
            {
                convertView = convertView ?? Context.LayoutInflater.Inflate(Resource.Layout.NetworkCustomRowForwopc, null);
               TextView textView = convertView.FindViewById<TextView>(Resource.Id.ProviderSpecialityNameTextView);
                string item = GetItemAtPosition(position);
                textView.Text = item.ToString();
            }


            return convertView;
        }
    }
}
