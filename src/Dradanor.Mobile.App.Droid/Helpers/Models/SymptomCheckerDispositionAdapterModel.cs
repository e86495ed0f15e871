/*
 * Wraps a symptom-checker disposition together with an Android adapter, copying its Text, Level
 * and Questions into this subclass so list code can hold both as one object.
 */
using Android.Widget;
using Dradanor.Mobile.App.Core.Models.SymptomChecker;

namespace Dradanor.Mobile.App.Droid.Helpers.Models;
public class SymptomCheckerDispositionAdapterModel : SymptomCheckerDisposition
{
    public SymptomCheckerDispositionAdapterModel(SymptomCheckerDisposition disposition, IAdapter adapter)
    {
        Text = disposition.Text;
        Level = disposition.Level;
        Questions = disposition.Questions;

        Adapter = adapter;
    }

    #region Properties
    public IAdapter Adapter { get; set; }
    #endregion
}
