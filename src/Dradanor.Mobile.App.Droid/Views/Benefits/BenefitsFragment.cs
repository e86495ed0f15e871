/*
 * Shows one benefit type's categories in an expandable list inside the benefits pager. It
 * subscribes to BenefitsLoadedMessage when constructed and fills the list only from messages that
 * a BenefitsViewModel sends for its own Type. A message with no benefits instead clears the list
 * and asks the parent view to load again. Data that arrives before the view exists is stored and
 * applied in OnCreateView. IsLoaded tells the parent whether the tab still needs loading, and taps
 * open benefit detail through the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.Benefits;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Plugin.Messenger;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Dradanor.Mobile.App.Droid.Views.Benefits
{
    public class BenefitsFragment : Fragment, ExpandableListView.IOnChildClickListener
    {
        private BenefitsView _parent;
        private LinearLayout _loadingLayout;
        private List<BenefitsCategory> _benefits { get; set; }
        private readonly MvxSubscriptionToken _token;
        public BenefitType Type { get; set; }
        public bool IsLoaded { get; set; }
        private BenefitsDataAdapter _adapter;
        private ExpandableListView _listView;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Used when Android recreates the fragment; OnCreate then replaces the Medical and null
        /// given here with Type from Arguments and the parent from ParentFragment.
        /// </summary>
        public BenefitsFragment() : this(BenefitType.Medical, null)
        {
        }

        public BenefitsFragment(BenefitType type,BenefitsView parent)
        {
            _parent = parent;
            Type = type;
            Arguments = new Bundle();
            // Type is stored as its enum name so it survives recreation; OnCreate parses it back
            // with Enum.Parse.
            Arguments.PutString(nameof(Type), type.ToString());
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _token = _messenger.SubscribeOnMainThread<BenefitsLoadedMessage>(HandleBenefitsLoadedMessage);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // ParentFragment is used only when no parent was passed to the constructor.
            _parent ??= ParentFragment as BenefitsView;
            Type = Enum.Parse<BenefitType>(Arguments.GetString(nameof(Type)));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.benefit_list_fragment, container, false);
            _loadingLayout = view.FindViewById<LinearLayout>(Resource.Id.LoadingLayout);
            _listView = view.FindViewById<ExpandableListView>(Resource.Id.BenefitListView);
            // Data delivered before the view existed is applied here, and the loading layout is
            // hidden.
            if (IsLoaded)
            {
                _loadingLayout.Visibility = ViewStates.Gone;
            }
            if (_benefits != null) SetBenefits(_benefits);
            return view;
        }

        public override void OnDestroy()
        {
            _messenger.Unsubscribe<BenefitsLoadedMessage>(_token);
            base.OnDestroy();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        private async void HandleBenefitsLoadedMessage(BenefitsLoadedMessage obj)
        {
            // Every live BenefitsFragment is subscribed, so messages from other senders or for
            // another tab are dropped here.
            if (obj.Sender.GetType() != typeof(BenefitsViewModel) || obj.Type != Type)
            {
                return;
            }        
            if(obj.Benefits == null)
            {
                await ReloadFragment();
            }
            else
            {
                SetBenefits(obj.Benefits);
            }
        }

        public async Task ReloadFragment()
        {
            // Shows the loading layout again. A new load is requested only if a non-empty list was
            // shown, and that list is emptied first; otherwise the fragment waits for the next
            // message.
            IsLoaded = false;
            if (_loadingLayout != null)
            {
                _loadingLayout.Visibility = ViewStates.Visible;
            }
            if (_benefits != null && _benefits.Any())
            {
                SetBenefits(new List<BenefitsCategory>()); //clear list
                await _parent.LoadFragment(this);
            }
        }

        public void SetBenefits(List<BenefitsCategory> benefits)
        {
            try
            {
                // Stored before the view is touched: if _listView does not exist yet, the calls
                // below fail into the catch block and are logged, and OnCreateView applies the
                // stored list later.
                _benefits = benefits;
                if (_loadingLayout != null)
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                }
                _adapter = new BenefitsDataAdapter(Activity, _benefits);
                _listView.SetAdapter(_adapter);
                _listView.SetOnChildClickListener(this);
                // Removing the handler before adding it keeps one GroupClick handler across
                // repeated SetBenefits calls.
                _listView.GroupClick -= OnListViewOnGroupClick;
                _listView.GroupClick += OnListViewOnGroupClick;
                _adapter.NotifyDataSetChanged(); //force redraw
                // An empty list leaves IsLoaded unchanged, so BenefitsView can still try to load
                // the tab when it is selected.
                if (_benefits != null && _benefits.Any())
                {
                    IsLoaded = true;
                }
            }
            catch (Exception e)
            {
                var properties = new Dictionary<string, string>
                {
                    { LogApplicationObject.CLASS, "BenefitsFragment" },
                    { LogApplicationObject.METHOD, "SetBenefits" },
                    { "benefits", benefits != null ? string.Join(",", benefits) : "benefits is null" },
                    { "_listView", _listView != null ? "_listView not null" : "_listView is null" }
                };
                Logger.Log(LogType.ERROR, e, properties);
                Console.WriteLine(e.Message);
            }
        }
        private void OnListViewOnGroupClick(object sender, ExpandableListView.GroupClickEventArgs args)
        {
            var category = _adapter.GetItem(args.GroupPosition);
            // Groups with more than one subcategory stay unhandled so the list expands them.
            // Otherwise the group stands for its single subcategory and opens that detail, and a
            // group with no subcategories is only logged.
            if (category.SubCategory != null && category.SubCategory.Count >1)
            {
                args.Handled = false;
                return;
            }

            string.Format(category.Name).LogInfo();
            if (category.SubCategory != null && category.SubCategory.Any())
            {
                _parent.ShowBenefitDetail(category.SubCategory[0],Type);
            }
        }

        public bool OnChildClick(ExpandableListView parent, View clickedView, int groupPosition, int childPosition,
                                    long id)
        {
            var item = _adapter.GetChildItem(groupPosition, childPosition);
            _parent.ShowBenefitDetail(item,Type);
            // Returning true marks the click as consumed.
            return true;
        }

        /// <summary>
        /// Tab label read by BenefitsPagerAdapter; unmatched types give "UNKNOWN".
        /// </summary>
        public string Title
        {
            get
            {
                switch (Type)
                {
                    case BenefitType.Dental:

                        return "DENTAL";
                    case BenefitType.Medical:

                        return "MEDICAL";
                    case BenefitType.Vision:

                        return "VISION";
                    case BenefitType.Contraceptive:

                        return "CONTRACEPTIVE";
                    default:

                        return "UNKNOWN";
                }
            }
        }
    }
   
}
