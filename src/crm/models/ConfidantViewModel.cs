/*
 * Wraps a Confidant for a data-bound dialog. The constructor starts from a blank instance or a
 * clone of the source. Each property reads from and writes to that instance, and raises
 * PropertyChanged after every write. GetConfidant hands the edited instance back to the caller.
 * The three name fields pass through TextUtils.FirstCharToUpper before they are stored.
 */
namespace VetDesktop.crm.models {
    using System.ComponentModel;
    using VetDesktop.crm.data;
    using VetDesktop.utils;

    /// <summary>
    /// Edits a clone, so the caller's Confidant is untouched until the dialog sends it.
    /// </summary>
    class ConfidantViewModel : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        private Confidant confidant;

        /// <summary>
        /// Without a source this is a new confidant.
        /// </summary>
        public ConfidantViewModel(Confidant confidant) {
            // The blank instance is replaced only when a source is given.
            this.confidant = new Confidant();
            if (confidant != null) {
                this.confidant = (Confidant)confidant.Clone();
            }
        }

        /// <summary>
        /// Returns the live instance, not a copy.
        /// </summary>
        public Confidant GetConfidant() {
            return confidant;
        }

        public string Surname {
            get => confidant.Surname;
            // The stored text can differ from the typed text, so the event is raised after the
            // store; bindings on Surname then re-read the stored value.
            set { confidant.Surname = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Surname"); }
        }

        public string Name {
            get => confidant.Name;
            set { confidant.Name = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Name"); }
        }

        public string Patronymic {
            get => confidant.Patronymic;
            set { confidant.Patronymic = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Patronymic"); }
        }

        public long Phone {
            get => confidant.Phone;
            set { confidant.Phone = value; NotifyPropertyChanged("Phone"); }
        }

        public int Sex {
            get => confidant.Sex;
            set { confidant.Sex = value; NotifyPropertyChanged("Sex"); }
        }

        /// <summary>
        /// With no argument the event carries a null name, which WPF bindings treat as every
        /// property having changed.
        /// </summary>
        public void NotifyPropertyChanged(string prop = null) {
            // The null-conditional call skips the event when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
