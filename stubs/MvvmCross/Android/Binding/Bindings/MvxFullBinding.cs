// Stand-in for MvvmCross's full binding: a source path, an optional value converter and a target binding; the source updates the target (on the UI thread), a two-way target updates the source; failures are logged, as MvvmCross does (MvvmCross is not served here).
using System.Globalization;
using Microsoft.Extensions.Logging;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Logging;

namespace MvvmCross.Binding.Bindings
{
    internal sealed class MvxFullBinding : IDisposable
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _target;
        private readonly IMvxValueConverter _converter;
        private readonly MvxSourcePath _source;
        private readonly SynchronizationContext _uiContext;
        private bool _updatingTarget;
        private bool _disposed;

        public MvxFullBinding(object target, MvxBindingDescription description)
        {
            _description = description;
            _uiContext = SynchronizationContext.Current;
            _target = Mvx.IoCProvider.Resolve<IMvxTargetBindingFactoryRegistry>().CreateBinding(target, description.TargetName);
            if (_target == null)
            {
                MvxLogHost.Default?.LogWarning("Binding: {Type} has no target {Target}.", target.GetType().Name, description.TargetName);
            }
            else
            {
                // No binding mode is read here, so every target change flows back to the source;
                // MvvmCross does that only for two-way and one-way-to-source bindings.
                _target.ValueChanged += OnTargetChanged;
            }

            if (description.ConverterName != null)
            {
                _converter = Mvx.IoCProvider.Resolve<MvxValueConverterRegistry>().Find(description.ConverterName);
                if (_converter == null)
                {
                    MvxLogHost.Default?.LogWarning("Binding: no value converter named {Converter}.", description.ConverterName);
                }
            }

            _source = new MvxSourcePath(description.SourcePath, OnSourceChanged);
        }

        public object DataContext
        {
            set
            {
                _source.DataContext = value;
                UpdateTarget();
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _source.Dispose();
            if (_target != null)
            {
                _target.ValueChanged -= OnTargetChanged;
                _target.Dispose();
            }
        }

        private void OnSourceChanged()
        {
            // When no SynchronizationContext existed at construction, updates run on whichever
            // thread raised the change; MvvmCross marshals them to the UI thread through its
            // dispatcher.
            if (_uiContext != null && SynchronizationContext.Current != _uiContext)
            {
                _uiContext.Post(_ => UpdateTarget(), null);
                return;
            }

            UpdateTarget();
        }

        private void UpdateTarget()
        {
            if (_target == null || _disposed)
            {
                return;
            }

            _updatingTarget = true;
            try
            {
                var value = _source.GetValue();
                if (_converter != null)
                {
                    value = _converter.Convert(value, _target.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }

                _target.SetValue(value);
            }
            catch (Exception e)
            {
                Log(e);
            }
            finally
            {
                _updatingTarget = false;
            }
        }

        private void OnTargetChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_updatingTarget || _disposed)
            {
                return;
            }

            try
            {
                var value = e.Value;
                if (_converter != null)
                {
                    value = _converter.ConvertBack(value, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }

                _source.TrySetValue(value);
            }
            catch (Exception exception)
            {
                Log(exception);
            }
        }

        private void Log(Exception e)
        {
            var cause = e is System.Reflection.TargetInvocationException { InnerException: Exception inner } ? inner : e;
            MvxLogHost.Default?.LogWarning(cause, "Binding {Target} {Source} failed.", _description.TargetName, _description.SourcePath);
        }
    }
}
