/*
 * Feeds the navigation menu list, choosing a row layout for each menu item's view model type and
 * then styling link rows with a section icon and a text color. The color depends on service
 * availability data that UpdateButtonsForServiceAvailability stores and then applies by asking the
 * list to redraw its rows. Until that data arrives, or when it lacks the services a row needs,
 * rows keep their base colors.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Core.ViewModels.Menu;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dradanor.Mobile.App.Core.ApplicationObjects;

namespace Dradanor.Mobile.App.Droid.Views.Main
{
    public class MenuAdapter : MvxAdapter
    {
        private readonly Context _context;
        /// <summary>
        /// Services from the latest availability update; null before the first update or when a
        /// null model was passed.
        /// </summary>
        private List<Service> _serviceList;

        /// <summary>
        /// Holds the two child views of a link row; a row missing either view is left unstyled.
        /// </summary>
        private class MenuViewHolder
        {
            public ImageView Image { get; set; }
            public TextView  Name  { get; set; }
            
            public bool IsValid() => Image != null && Name != null;
        }
        
        public MenuAdapter(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
            _context = context;
        }

        public override int ViewTypeCount => 2;

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent,
            int templateId)
        {
            // The incoming templateId is ignored and replaced based on the item's view model type;
            // any type not listed, including link items, uses the standard menu row.
            switch (dataContext)
            {
                case UserMenuViewModel _:
                    templateId = Resource.Layout.menu_item_modern_user;
                    break;
                
                case LoginMenuViewModel _:
                    templateId = Resource.Layout.menu_item_modern_login;
                    break;
                
                case LogoutMenuViewModel _:
                    templateId = Resource.Layout.menu_item_modern_logout;
                    break;
                
                default:
                    templateId = Resource.Layout.menu_item_modern;
                    break;
            }

            return base.GetBindableView(convertView ,dataContext, parent, templateId);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The base adapter creates or reuses the row and binds it before it is styled below.
            View view = base.GetView(position, convertView, parent);

            // Items that are not MenuViewModel instances are returned as bound, without styling.
            if (!(GetRawItem(position) is MenuViewModel menuModel))
                return view;

            if (menuModel is LinkMenuViewModel linkMenu)
            {
                var holder = new MenuViewHolder
                {
                    Name  = view.FindViewById<TextView>(Resource.Id.menu_text),
                    Image = view.FindViewById<ImageView>(Resource.Id.menu_image)
                };

                // The holder is wrapped in MvxJavaContainer because View.Tag only accepts Java
                // objects; it is rebuilt on every call rather than read back from the tag.
                view.Tag = new MvxJavaContainer<MenuViewHolder>(holder);

                // A template without menu_text or menu_image is left as the base adapter bound it.
                if (!holder.IsValid())
                    return view;

                holder.Image.SetImageResource(GetImage(linkMenu.Section));
                holder.Name.SetTextColor(GetTextColor(linkMenu.Section));
            }
            return view;
        }

        private static int GetImage(BaseViewModel.Section section)
        {
            // Maps each known section to its icon drawable; any other section returns 0.
            return section switch
            {
                BaseViewModel.Section.MyBenefits          => Resource.Drawable.menu_button_benefits,
                BaseViewModel.Section.BenefitsSearch      => Resource.Drawable.menu_button_search,
                BaseViewModel.Section.Home                => Resource.Drawable.menu_button_home,
                BaseViewModel.Section.Dependents          => Resource.Drawable.menu_button_family,
                BaseViewModel.Section.PreAuth             => Resource.Drawable.menu_button_preauth,
                BaseViewModel.Section.Prescriptions       => Resource.Drawable.menu_button_prescription,
                BaseViewModel.Section.IdCard              => Resource.Drawable.menu_button_id,
                BaseViewModel.Section.BenefitsSummary     => Resource.Drawable.menu_button_benefit_summary,
                BaseViewModel.Section.FindAProvider       => Resource.Drawable.modern_menu_button_find_provider,
                BaseViewModel.Section.PlanDocuments       => Resource.Drawable.modern_menu_button_plan_documents,
                _ => 0
            };
        }

        private Color GetTextColor(BaseViewModel.Section section)
        {
            ServiceType serviceType = section.ToServiceType();
            
            // The base color is gray for the protected benefits search service and navy for every
            // other service.
            int protectedColorRes = serviceType.Equals(ServiceType.ProtectedBenefitsSearch) ? Resource.Color.mironiaGray : Resource.Color.mironiaNavy;
            
            var color = new Color(ContextCompat.GetColor(_context, protectedColorRes));
            
            Service service = _serviceList?.FirstOrDefault(s => s.ServiceType.Equals(serviceType));
            Service protectedService = _serviceList?.FirstOrDefault(s => s.ServiceType.Equals(ServiceType.ProtectedBenefitsSummary));

            // The base color is kept when there is no availability data, or when either the
            // section's service or the protected benefits summary entry is missing.
            if (service == null || protectedService == null)
                return color;

            // A protected service also depends on the protected benefits summary. For example, if
            // the service is available but the summary is not, the text turns dark gray.
            if (service.IsProtected())
            {
                color = service.Available && protectedService.Available ? color : new Color(ContextCompat.GetColor(_context, Resource.Color.mironiaDarkGray));
                return color;
            }

            // An unprotected service turns dark gray only when it is itself unavailable.
            color = service.Available ? color : new Color(ContextCompat.GetColor(_context, Resource.Color.mironiaDarkGray));
            return color;
        }
        

        public void UpdateButtonsForServiceAvailability(ServiceAvailabilityModel serviceAvailabilityModel)
        {
            _serviceList = serviceAvailabilityModel?.Services;
            // This makes the list call GetView again for its rows, which is where the new colors
            // are applied.
            NotifyDataSetChanged();
        }
    }
}
