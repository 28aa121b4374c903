using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// Base of every view model: raises PropertyChanged for the named property, or for the calling
    /// member when no name is given.
    /// </summary>
    class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
