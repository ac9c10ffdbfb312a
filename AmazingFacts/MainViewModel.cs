/*
 * Holds one flag and raises PropertyChanged for IsOpenCustom on every set, even one that keeps the
 * value, so bound views re-read it.
 */
using System.ComponentModel;

namespace AmazingFacts
{
    public class MainViewModel : INotifyPropertyChanged
    {
        bool isOpenCustom;

        public event PropertyChangedEventHandler PropertyChanged;

        // Bound two-way to the facts sheet's IsOpen.
        public bool IsOpenCustom
        {
            get => isOpenCustom;
            set
            {
                isOpenCustom = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsOpenCustom)));
            }
        }
    }
}
