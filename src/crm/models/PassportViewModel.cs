/*
 * Wraps a Passport for a dialog's bindings. The constructor copies Series, Number, Code, Place and
 * Date into a fresh instance, or starts empty when given null. Each property setter writes into
 * that copy and raises PropertyChanged with its own name, and GetPassport hands the copy back.
 * Date is copied but has no property here, so the dialog cannot change it.
 */
namespace VetDesktop.crm.models {
    using System.ComponentModel;
    using VetDesktop.crm.data;

    /// <summary>
    /// Edits a copy, so the client's Passport changes only when the dialog has sent it.
    /// </summary>
    class PassportViewModel : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        private Passport passport;

        public PassportViewModel(Passport passport) {
            // With a null source the dialog edits a blank Passport instead of failing on the copy
            // below.
            this.passport = new Passport();
            if (passport != null) {
                this.passport = new Passport { Series = passport.Series, Number = passport.Number, Code = passport.Code, Place = passport.Place, Date = passport.Date };
            }
        }

        /// <summary>
        /// Returns the live instance, not a copy.
        /// </summary>
        public Passport GetPassport() {
            return passport;
        }

        public string Series {
            get => passport.Series;
            set { passport.Series = value; NotifyPropertyChanged("Series"); }
        }

        public string Number {
            get => passport.Number;
            set { passport.Number = value; NotifyPropertyChanged("Number"); }
        }

        public int Code {
            get => passport.Code;
            set { passport.Code = value; NotifyPropertyChanged("Code"); }
        }

        public string Place {
            get => passport.Place;
            set { passport.Place = value; NotifyPropertyChanged("Place"); }
        }

        /// <summary>
        /// Passing null, the default, tells bindings that every property has changed.
        /// </summary>
        public void NotifyPropertyChanged(string prop = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
