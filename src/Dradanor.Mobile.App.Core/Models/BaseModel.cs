/*
 * Abstract base that makes each model subclass supply its own IsValid check.
 */
namespace Dradanor.Mobile.App.Core.Models
{
    public abstract class BaseModel
    {
        public abstract bool IsValid();
    }
}
