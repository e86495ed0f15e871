/*
 * Fragment that inflates the forms layout with bindings and wires the injury or illness item's
 * click to the view model's async command.
 */
using Android.OS;
using Android.Views;
using Dradanor.Mobile.App.Core.ViewModels.Forms;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.Forms
{
    public class FormsView : BaseFragment<FormsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            SetupDefaultBindings(inflater);
            // The layout is inflated with no parent. The returned view is what the fragment
            // framework attaches.
            var view = this.BindingInflate(Resource.Layout.fragment_forms, null);
            view.FindViewById(Resource.Id.forms_injury_or_illness).Click += async (sender, args) => await ViewModel.DoInjuryorIllnessCommand();
            return view;
        }
    }
}
