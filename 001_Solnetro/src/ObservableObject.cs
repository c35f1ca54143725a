/*
 * Base for plain objects that tell bindings and listeners when one of their properties changes.
 */
using System.ComponentModel;

namespace Solnetro
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
