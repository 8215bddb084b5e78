/*
 * Base view model that gives each instance a random Guid identity for equality and hashing, plus a
 * helper that raises PropertyChanged for bindings.
 */
using System;
using System.ComponentModel;

namespace Alravio.Revit.UI.ViewModels
{
    public class ViewModel : INotifyPropertyChanged
    {
        public readonly Guid VMGuid = Guid.NewGuid();
        public event PropertyChangedEventHandler PropertyChanged;

        public override bool Equals(object obj)
        {
            // A null or non-ViewModel argument produces a null Guid here, so the result is false.
            return VMGuid.Equals((obj as ViewModel)?.VMGuid);
        }

        public override int GetHashCode()
        {
            return VMGuid.ToString().GetHashCode();
        }

        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
    }
}
