namespace VetDesktop.crm.models {
    using System.ComponentModel;
    using VetDesktop.crm.data;
    using VetDesktop.utils;

    /// <summary>
    /// Edits a clone, so the caller's Pet is untouched until the dialog sends it. The clone keeps
    /// Id, Owner, Alive, Hospital, Weight and the loaded visits and examinations.
    /// </summary>
    class PetViewModel : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        private Pet pet;

        /// <summary>
        /// Without a source this is a new, living pet.
        /// </summary>
        public PetViewModel(Pet pet) {
            this.pet = new Pet { Alive = true };
            if (pet != null) {
                this.pet = (Pet)pet.Clone();
            }
        }

        /// <summary>
        /// Returns the live instance, not a copy.
        /// </summary>
        public Pet GetPet() {
            return pet;
        }

        public string Nickname {
            get => pet.Nickname;
            set { pet.Nickname = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Nickname"); }
        }

        public string Kind {
            get => pet.Kind;
            set { pet.Kind = value; NotifyPropertyChanged("Kind"); }
        }

        public string Breed {
            get => pet.Breed;
            set { pet.Breed = value; NotifyPropertyChanged("Breed"); }
        }

        public int Sex {
            get => pet.Sex;
            set { pet.Sex = value; NotifyPropertyChanged("Sex"); }
        }

        /// <summary>
        /// The age boxes of the pet dialogs: each rebuilds Birthday and keeps the other part.
        /// </summary>
        public int AgeYear {
            get => pet.AgeYear;
            set { pet.AgeYear = value; NotifyPropertyChanged("AgeYear"); }
        }

        public int AgeMonth {
            get => pet.AgeMonth;
            set { pet.AgeMonth = value; NotifyPropertyChanged("AgeMonth"); }
        }

        public void NotifyPropertyChanged(string prop = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
