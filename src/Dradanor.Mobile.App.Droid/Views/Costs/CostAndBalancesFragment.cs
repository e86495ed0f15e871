/*
 * Shows the costs and balances for one benefit type as an expandable list inside the pager hosted
 * by CostsAndBalancesView. Each instance subscribes to CostAndBalancesLoadedMessage on the main
 * thread when it is constructed. It acts only on messages sent by a CostsAndBalancesViewModel for
 * its own Type: null costs ask the parent to load again, an empty list shows the no-costs message,
 * and anything else goes to SetCosts, which builds a CostAndBalancesDataAdapter. Costs that arrive
 * before the view exists are kept in _cost and applied in OnCreateView. The nested adapter picks a
 * child layout from each value's runtime type and sends taps on the allocation and distribution
 * labels back to popups in the fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;
using Dradanor.Mobile.App.Droid.Helpers.Popups;
using Dradanor.Mobile.App.Droid.Views;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Dradanor.Mobile.App.Droid.Views.Costs
{
	public class CostAndBalancesFragment : MvxProtectedFragment
	{
		/// <summary>
		/// Random per instance and only written to the SetCosts log line, so separate instances can
		/// be told apart.
		/// </summary>
		private readonly string _identifier;
		/// <summary>
		/// Null after the parameterless constructor until OnCreate falls back to ParentFragment.
		/// Popups, the no-costs text, analytics and ReloadFragment all read the view model through
		/// it.
		/// </summary>
		private CostsAndBalancesView _parent;

		private LinearLayout _loadingLayout;
		private readonly MvxSubscriptionToken _token;

		private CostAndBalancesDataAdapter _adapter;
		private ExpandableListView _listView;
		/// <summary>
		/// The last list passed to SetCosts, kept so OnCreateView can rebuild the adapter when the
		/// view is created again.
		/// </summary>
		private List<CostDisplayModel> _cost;
		/// <summary>
		/// Group header texts already sent to analytics, so each header is reported at most once
		/// per fragment instance.
		/// </summary>
		private readonly List<string> _clickedCategories;
		private LinearLayout _noCostLayout;
		private TextView _noCostMessage;
		private readonly int _callNum;
		private readonly IMvxMessenger _messenger;
		private MessagePopupWindow _qbpcPopup;

		/// <summary>
		/// Set true once costs or the no-costs state have been shown. The parent's OnPageSelected
		/// skips loading when it is true, and OnCreateView hides the spinner.
		/// </summary>
		public bool IsLoaded { get; set; }

		/// <summary>
		/// Used as the pager tab text and in the analytics label. Any type not listed here reads
		/// "UNKNOWN".
		/// </summary>
		public override string Title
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

		public BenefitType Type { get; set; }

		/// <summary>
		/// Defaults to Medical with no parent. OnCreate then reads the real Type back from
		/// Arguments and finds the parent through ParentFragment.
		/// </summary>
		public CostAndBalancesFragment() : this(BenefitType.Medical, null)
		{
		}

		public CostAndBalancesFragment(BenefitType type, CostsAndBalancesView parent)
		{
			_identifier = Guid.NewGuid().ToString();
			RetainInstance = false;
			_parent = parent;
			Type = type;
			Arguments = new Bundle();
			// Type is stored by name in Arguments so that OnCreate can parse it back after the
			// fragment is recreated.
			Arguments.PutString(nameof(Type), type.ToString());
			_callNum = 2;
			_messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
			// The subscription lives from construction until OnDestroy and is delivered on the
			// main thread, so the handler can touch views.
			_token = _messenger.SubscribeOnMainThread<CostAndBalancesLoadedMessage>(HandleCostAndBalancesLoadedMessage);
			_clickedCategories = new List<string>();
			ScreenName = "Cost and Balances Fragment";
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The ??= keeps a parent that was passed to the constructor and only uses
			// ParentFragment when none was given.
			_parent ??= ParentFragment as CostsAndBalancesView;
			// The string always comes from the constructor's own PutString, so Enum.Parse gets a
			// valid BenefitType name.
			Type = Enum.Parse<BenefitType>(Arguments.GetString(nameof(Type)));
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_costsandbalances_detail, container, false);

			_loadingLayout = view.FindViewById<LinearLayout>(Resource.Id.fragment_costsandbalances_loading_layout);

			_noCostLayout = view.FindViewById<LinearLayout>(Resource.Id.costs_and_balances_no_costs_layout);
			_noCostLayout.Visibility = ViewStates.Gone;
			_noCostMessage = view.FindViewById<TextView>(Resource.Id.costs_and_balances_no_costs_message);

			_listView = view.FindViewById<ExpandableListView>(Resource.Id.cost_and_balances_list_view);

			// A fragment that loaded before its view was created hides the spinner straight away.
			if (IsLoaded)
			{
				_loadingLayout.Visibility = ViewStates.Gone;
			}

			// Rebinds stored costs to the newly found list view. Without this a recreated view
			// would stay empty until another message arrived.
			if (_cost != null) SetCosts(_cost);
			return view;
		}

		public override void OnDestroy()
		{
			// Pairs with the subscription made in the constructor, so a destroyed fragment no
			// longer gets load messages.
			_messenger.Unsubscribe<CostAndBalancesLoadedMessage>(_token);
			base.OnDestroy();
		}

		#region Parent List Item Clicks

		/// <summary>
		/// Passed to the adapter as a callback. A new popup is anchored to the list and shows the
		/// parent view model's contribution title and message.
		/// </summary>
		void ContributionClicked()
		{
			_qbpcPopup = new MessagePopupWindow(Activity);
			_qbpcPopup.Show(_listView, _parent.ViewModel.ContributionTitle, _parent.ViewModel.ContributionMessage);
		}

		void DistributionClicked()
		{
			_qbpcPopup = new MessagePopupWindow(Activity);
			_qbpcPopup.Show(_listView, _parent.ViewModel.DistributionTitle, _parent.ViewModel.DistributionMessage);
		}

		#endregion

		private void HandleCostAndBalancesLoadedMessage(CostAndBalancesLoadedMessage obj)
		{
			// The sender check is an exact type match, so messages from any other sender type, or
			// for another benefit type, are ignored.
			if (obj.Sender.GetType() != typeof(CostsAndBalancesViewModel) || obj.Type != Type) return;

			// Null costs trigger another fetch for this Type rather than an empty state.
			if (obj.Costs == null)
			{
				ReloadFragment();

				return;
			}

			if (obj.Costs.Any())
			{
				SetCosts(obj.Costs);
			}
			else
			{
				NoCosts();
			}
		}

		/// <summary>
		/// The optional text replaces the view model's default no-costs message. It switches the
		/// fragment to its loaded, empty state.
		/// </summary>
		private void NoCosts(string text = null)
		{
			IsLoaded = true;

			_loadingLayout.Visibility = ViewStates.Gone;
			_noCostLayout.Visibility = ViewStates.Visible;
			_noCostMessage.Text = text ?? _parent.ViewModel.NoCostandBalancesMessage;
			_listView.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Asks the parent view model to fetch this Type again. The result comes back as another
		/// CostAndBalancesLoadedMessage.
		/// </summary>
		public void ReloadFragment()
		{
			_parent.LoadFragment(this);
		}

		/// <summary>
		/// Stores the list first, then only marks the fragment loaded if the list is non-empty. For
		/// example, an empty list on a fragment not yet loaded is stored and nothing else changes.
		/// Views may still be null before OnCreateView, so each one is checked; in that case the
		/// adapter is built but only attached later, through OnCreateView.
		/// </summary>
		public void SetCosts(List<CostDisplayModel> cost)
		{
			ExtensionMethods.LogInfo($"SET COSTS FOR {_identifier}");

			_cost = cost;

			if (_cost != null && _cost.Any())
			{
				IsLoaded = true;
			}

			if (!IsLoaded)
			{
				return;
			}

			if (_loadingLayout != null)
			{
				_loadingLayout.Visibility = ViewStates.Gone;
			}

			if (_noCostLayout != null)
			{
				_noCostLayout.Visibility = ViewStates.Gone;
			}

			_adapter = new CostAndBalancesDataAdapter(Activity, _cost, ContributionClicked, DistributionClicked);

			if (_listView == null)
			{
				return;
			}

			_listView.SetAdapter(_adapter);
			// Removing before adding keeps exactly one handler however often SetCosts runs on the
			// same list view.
			_listView.GroupClick -= _listView_GroupClick;
			_listView.GroupClick += _listView_GroupClick;
			_adapter.NotifyDataSetChanged();
		}

		void _listView_GroupClick(object sender, ExpandableListView.GroupClickEventArgs e)
		{
			// Leaving the event unhandled lets the list still expand and collapse the group.
			e.Handled = false;
			// The visible header text is the key used for de-duplication and in the analytics
			// label.
			var clickedCategory = e.ClickedView.FindViewById<TextView>(Resource.Id.group_header_text).Text;

			if (_clickedCategories.Contains(clickedCategory))
			{
				return;
			}

			SendAnalyticsEvent(_parent.ViewModel.GeneralPresenter.AnalyticsButtonPress, _parent.ViewModel.GeneralPresenter.AnalyticsCostAndBalncesCategory, $"category: {clickedCategory} - type: {Title}");
			_clickedCategories.Add(clickedCategory);
		}

		/// <summary>
		/// Groups are the CostDisplayModel entries and children are each entry's Values. The two
		/// actions are only invoked from the allocation and distribution labels of the health
		/// reimbursement arrangement row.
		/// </summary>
		public class CostAndBalancesDataAdapter : BaseExpandableListAdapter
		{
			private readonly Android.App.Activity _context;
			private readonly List<CostDisplayModel> _data;
			private readonly Action _contributionClicked;
			private readonly Action _distributionClicked;

			public CostAndBalancesDataAdapter(Android.App.Activity context, List<CostDisplayModel> data, Action contributionClicked, Action distributionClicked)
			{
				_context = context;
				_data = data;
				_contributionClicked = contributionClicked;
				_distributionClicked = distributionClicked;
			}

			/// <summary>
			/// A null list gives zero groups.
			/// </summary>
			public override int GroupCount => _data?.Count ?? 0;

			public override int GetChildrenCount(int groupPosition)
			{
				return _data?[groupPosition].Values.Count ?? 0;
			}

			public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
			{
				// Group rows reuse convertView, whereas child rows are always inflated fresh
				// because their layout depends on the value's type.
				var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.list_costsandbalances_group_detail, null);

				view.FindViewById<TextView>(Resource.Id.group_header_text).Text = _data[groupPosition].Header;

				var imageView = view.FindViewById<ImageView>(Resource.Id.group_header_chevron);
				// The caret points up when the group is expanded and down when it is collapsed.
				imageView.SetImageResource(isExpanded ? Resource.Mipmap.ic_caret_up_dark : Resource.Mipmap.ic_caret_down_dark);

				return view;
			}

			public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
			{
				View view;
				// The first matching type wins, and any other value falls through to the plain
				// text row. For example, a Progress value goes to BuildProgressView.
				if (_data[groupPosition].Values[childPosition] is Progress)
				{
					view = BuildProgressView(groupPosition, childPosition);
				}
				else if (_data[groupPosition].Values[childPosition] is CostImageDisplay)
				{
					view = BuildCostImageView(groupPosition, childPosition);
				}
				else if (_data[groupPosition].Values[childPosition] is HealthReimbursementArrangementCostDisplay)
				{
					view = BuildHealthReimbursementArrangementView(groupPosition, childPosition);
				}
				else
				{
					view = BuildCostView(groupPosition, childPosition);
				}

				return view;
			}

			private View BuildCostView(int groupPosition, int childPosition)
			{
				var item = _data[groupPosition].Values[childPosition];

				var view = _context.LayoutInflater.Inflate(Resource.Layout.list_costsandbalances_item_detail, null);
				view.FindViewById<TextView>(Resource.Id.item_cost_text).Text = item.Text;

				return view;
			}

			private View BuildCostImageView(int groupPosition, int childPosition)
			{
				var item = _data[groupPosition].Values[childPosition] as CostImageDisplay;

				var view = _context.LayoutInflater.Inflate(Resource.Layout.list_costsandbalances_image_item_detail, null);
				view.FindViewById<TextView>(Resource.Id.item_cost_image_text).Text = item.Text;
				// Only a Qbpc item gets the blue caret; otherwise the layout's own image is left
				// unchanged.
				if (item.Qbpc)
				{
					view.FindViewById<ImageView>(Resource.Id.item_image).SetImageResource(Resource.Mipmap.ic_caret_down_blue);
				}
				view.FindViewById<TextView>(Resource.Id.item_cost_details).Text = item.Details;

				return view;
			}

			private View BuildProgressView(int groupPosition, int childPosition)
			{
				var item = _data[groupPosition].Values[childPosition] as Progress;

				var view = _context.LayoutInflater.Inflate(Resource.Layout.list_costsandbalances_progress_item_detail, null);
				// A progress entry with no Max whose name contains "all other providers" (any
				// case) shows UNLIMITED in both labels with no bar. Other entries show "Unlimited"
				// or the remaining amount, plus the max text and a bar set to PercentComplete.
				if ((item != null && !item.Max.HasValue) && item.DisplayName.ToLower().Contains("all other providers"))
				{

					view.FindViewById<TextView>(Resource.Id.item_remaining_text).Text = "UNLIMITED";
					view.FindViewById<TextView>(Resource.Id.item_unlimited_text).Text = "UNLIMITED";

					view.FindViewById<ProgressBar>(Resource.Id.item_progressbar).Visibility = ViewStates.Gone;
				}
				else
				{
					var remainingText = item.IsUnlimited ? "Unlimited" : item.AmountRemainingText;
					view.FindViewById<TextView>(Resource.Id.item_remaining_text).Text = remainingText;
					view.FindViewById<TextView>(Resource.Id.item_unlimited_text).Text = item.MaxText;

					view.FindViewById<ProgressBar>(Resource.Id.item_progressbar).Visibility = ViewStates.Visible;
					view.FindViewById<ProgressBar>(Resource.Id.item_progressbar).Progress = item.PercentComplete;
				}

				view.FindViewById<TextView>(Resource.Id.item_paid_text).Text = item.AmountPaidText;
				view.FindViewById<TextView>(Resource.Id.item_progress_label_text).Text = item.DisplayName;

				return view;
			}

			private View BuildHealthReimbursementArrangementView(int groupPosition, int childPosition)
			{
				var item = _data[groupPosition].Values[childPosition] as HealthReimbursementArrangementCostDisplay;

				var view = _context.LayoutInflater.Inflate(Resource.Layout.list_costsandbalances_hra_item_detail, null);

				// A failed cast returns the layout with its default texts.
				if (item == null) return view;


				view.FindViewById<TextView>(Resource.Id.item_carryover_text).Text = item.PriorYearCarryoverText;
				view.FindViewById<TextView>(Resource.Id.item_carryover_remaining).Text = item.PriorYearCarryoverFormatted;


				var allocString = new SpannableString(item.AnnualAllocationText);
				var blue1 = new ForegroundColorSpan(new Color(ContextCompat.GetColor(_context, Resource.Color.tiffanyBlue)));
				// Colours the characters at indices 6 to 17 (the end index of 18 is exclusive).
				// The text must therefore be at least 18 characters long for SetSpan to accept the
				// range.
				allocString.SetSpan(blue1, 6, 18, SpanTypes.ExclusiveExclusive);
				var allocText = view.FindViewById<TextView>(Resource.Id.item_allocation_text);
				allocText.TextFormatted = allocString;
				allocText.Clickable = true;
				// The row is freshly inflated on every call, so each label gets exactly one click
				// handler.
				allocText.Click += OnContributionTap;


				view.FindViewById<TextView>(Resource.Id.item_allocation_remaining).Text = item.AnnualAllocationFormatted;

				var distributionString = new SpannableString(item.AnnualDistributionText);
				// The same colour span instance is applied to the distribution text as well.
				distributionString.SetSpan(blue1, 6, 18, SpanTypes.ExclusiveExclusive);
				var distText = view.FindViewById<TextView>(Resource.Id.item_distribution_text);
				distText.TextFormatted = distributionString;
				distText.Clickable = true;
				distText.Click += OnDistributionTap;
				view.FindViewById<TextView>(Resource.Id.item_distribution_remaining).Text = item.AnnualDistributionFormatted;

				view.FindViewById<TextView>(Resource.Id.item_accountbalance_text).Text = item.AccountBalanceText;
				view.FindViewById<TextView>(Resource.Id.item_accountbalance_remaining).Text = item.AccountBalanceFormatted;


				return view;
			}

			private void OnContributionTap(object sender, System.EventArgs e)
			{
				_contributionClicked?.Invoke();
			}

			private void OnDistributionTap(object sender, System.EventArgs e)
			{
				_distributionClicked?.Invoke();
			}

			/// <summary>
			/// The child object is just its display text. Ids are plain positions, reported as
			/// stable via HasStableIds.
			/// </summary>
			public override Object GetChild(int groupPosition, int childPosition)
			{
				return _data[groupPosition].Values[childPosition].Text;
			}

			public override long GetChildId(int groupPosition, int childPosition)
			{
				return childPosition;
			}

			public override Object GetGroup(int groupPosition)
			{
				return _data[groupPosition].Header;
			}

			public override long GetGroupId(int groupPosition)
			{
				return groupPosition;
			}

			public override bool IsChildSelectable(int groupPosition, int childPosition)
			{
				// Children are not selectable; taps on them are handled only by the label click
				// handlers set in BuildHealthReimbursementArrangementView.
				return false;
			}

			public override bool HasStableIds => true;

			/// <summary>
			/// Gives typed access to a group's model, unlike GetGroup, which returns only the
			/// header.
			/// </summary>
			public CostDisplayModel GetItem(int groupPosition)
			{
				return _data[groupPosition];
			}

		}
	}
}
