using System;
using Microsoft.Practices.Prism.ViewModel;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Base of the log book's view models: change notification, and Dispose for those that let go
    /// of what they listen to when their record goes.
    /// </summary>
    public abstract class ViewModel : NotificationObject, IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}
