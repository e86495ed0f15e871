/*
 * Android application class that starts MvvmCross with the Setup class and the core App. The
 * runtime calls the IntPtr constructor to create the managed wrapper.
 */
using System;
using Android.App;
using Android.Runtime;
using MvvmCross.Platforms.Android.Views;

namespace Dradanor.Mobile.App.Droid
{
    [Application]
    public class MainApplication : MvxAndroidApplication<Setup, Core.App>
    {
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
