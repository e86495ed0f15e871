global using static Android.Views.View;
global using DradanorResources = Dradanor.Mobile.App.Shared.Resource;
global using Dradanor.Mobile.App.Droid.Views.Main;
global using MvvmCross.Platforms.Android.Binding.BindingContext;
