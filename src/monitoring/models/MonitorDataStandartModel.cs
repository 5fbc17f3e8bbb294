/*
 * Wraps a MonitorDataStandart record as a WPF binding source, with one string property for each
 * day and night vital sign plus therapy, treatment and comment text. Each setter writes through to
 * the wrapped record only when the text differs. It then marks the model changed and raises
 * PropertyChanged for SaveBtnVisibility and for itself. SaveBtnVisibility reports that
 * unsaved-changes flag, and DataSaved is the only way it gets cleared.
 */
using System.ComponentModel;
using VetDesktop.monitoring.data;

namespace VetDesktop.monitoring.models
{
    /// <summary>
    /// Keeps no values of its own; every getter reads the wrapped record, so the view shows
    /// whatever that record currently holds.
    /// </summary>
    class MonitorDataStandartModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private MonitorDataStandart monitorData = null;

        /// <summary>
        /// The record is stored as given, without checks, and the change flag starts false whatever
        /// it holds, so a newly opened dialog counts as saved.
        /// </summary>
        public MonitorDataStandartModel(MonitorDataStandart monitorData)
        {
            this.monitorData = monitorData;
        }

        public string RespiratoryRateDay
        {
            get
            {
                return monitorData.RespiratoryRateDay;
            }
            set
            {
                // string.Equals is ordinal and case-sensitive, so setting "12" over "12" does
                // nothing while "ok" over "OK" counts as an edit; a field that starts null takes
                // any non-null text as a change.
                if (!value.Equals(monitorData.RespiratoryRateDay))
                {
                    monitorData.RespiratoryRateDay = value;
                    // The flag is raised before the field's own notification, so listeners of
                    // SaveBtnVisibility hear of the edit first.
                    DataChanged();
                    NotifyPropertyChanged("RespiratoryRateDay");
                }
            }
        }


        public string HeartRateDay
        {
            get
            {
                return monitorData.HeartRateDay;
            }

            set
            {
                // Skipping the write on equal text keeps two-way binding echoes from marking the
                // record unsaved.
                if (!value.Equals(monitorData.HeartRateDay))
                {
                    monitorData.HeartRateDay = value;
                    DataChanged();
                    NotifyPropertyChanged("HeartRateDay");
                }
            }
        }

        public string ArterialPressureDay
        {
            get
            {
                return monitorData.ArterialPressureDay;
            }

            set
            {
                // Pressure is kept as plain text, so a value like "120/80" is stored exactly as
                // typed; this model does no parsing or range check.
                if (!value.Equals(monitorData.ArterialPressureDay))
                {
                    monitorData.ArterialPressureDay = value;
                    DataChanged();
                    NotifyPropertyChanged("ArterialPressureDay");
                }
            }
        }

        public string TemperatureDay
        {
            get
            {
                return monitorData.TemperatureDay;
            }

            set
            {
                if (!value.Equals(monitorData.TemperatureDay))
                {
                    monitorData.TemperatureDay = value;
                    DataChanged();
                    NotifyPropertyChanged("TemperatureDay");
                }
            }
        }

        public string SkinTurgorDay
        {
            get
            {
                return monitorData.SkinTurgorDay;
            }

            set
            {
                if (!value.Equals(monitorData.SkinTurgorDay))
                {
                    monitorData.SkinTurgorDay = value;
                    DataChanged();
                    NotifyPropertyChanged("SkinTurgorDay");
                }
            }
        }

        public string MembraneseDay
        {
            get
            {
                return monitorData.MembraneseDay;
            }

            set
            {
                if (!value.Equals(monitorData.MembraneseDay))
                {
                    monitorData.MembraneseDay = value;
                    DataChanged();
                    NotifyPropertyChanged("MembraneseDay");
                }
            }
        }

        public string CapillaryRateDay
        {
            get
            {
                return monitorData.CapillaryRateDay;
            }

            set
            {
                if (!value.Equals(monitorData.CapillaryRateDay))
                {
                    monitorData.CapillaryRateDay = value;
                    DataChanged();
                    NotifyPropertyChanged("CapillaryRateDay");
                }
            }
        }

        /// <summary>
        /// The night properties repeat the day pattern, and the name passed to
        /// NotifyPropertyChanged must match the property name exactly, or a bound control misses
        /// the update.
        /// </summary>
        public string RespiratoryRateNight
        {
            get
            {
                return monitorData.RespiratoryRateNight;
            }

            set
            {
                if (!value.Equals(monitorData.RespiratoryRateNight))
                {
                    monitorData.RespiratoryRateNight = value;
                    DataChanged();
                    NotifyPropertyChanged("RespiratoryRateNight");
                }
            }
        }


        public string HeartRateNight
        {
            get
            {
                return monitorData.HeartRateNight;
            }

            set
            {
                if (!value.Equals(monitorData.HeartRateNight))
                {
                    monitorData.HeartRateNight = value;
                    DataChanged();
                    NotifyPropertyChanged("HeartRateNight");
                }
            }
        }

        public string ArterialPressureNight
        {
            get
            {
                return monitorData.ArterialPressureNight;
            }

            set
            {
                if (!value.Equals(monitorData.ArterialPressureNight))
                {
                    monitorData.ArterialPressureNight = value;
                    DataChanged();
                    NotifyPropertyChanged("ArterialPressureNight");
                }
            }
        }

        public string TemperatureNight
        {
            get
            {
                return monitorData.TemperatureNight;
            }

            set
            {
                if (!value.Equals(monitorData.TemperatureNight))
                {
                    monitorData.TemperatureNight = value;
                    DataChanged();
                    NotifyPropertyChanged("TemperatureNight");
                }
            }
        }

        public string SkinTurgorNight
        {
            get
            {
                return monitorData.SkinTurgorNight;
            }

            set
            {
                if (!value.Equals(monitorData.SkinTurgorNight))
                {
                    monitorData.SkinTurgorNight = value;
                    DataChanged();
                    NotifyPropertyChanged("SkinTurgorNight");
                }
            }
        }

        public string MembraneseNight
        {
            get
            {
                return monitorData.MembraneseNight;
            }

            set
            {
                if (!value.Equals(monitorData.MembraneseNight))
                {
                    monitorData.MembraneseNight = value;
                    DataChanged();
                    NotifyPropertyChanged("MembraneseNight");
                }
            }
        }

        public string CapillaryRateNight
        {
            get
            {
                return monitorData.CapillaryRateNight;
            }

            set
            {
                if (!value.Equals(monitorData.CapillaryRateNight))
                {
                    monitorData.CapillaryRateNight = value;
                    DataChanged();
                    NotifyPropertyChanged("CapillaryRateNight");
                }
            }

        }

        /// <summary>
        /// The free-text fields follow the same write-through and change-flag rule as the vitals,
        /// so any edit here also blocks closing the dialog until it is saved.
        /// </summary>
        public string Therapy
        {
            get
            {
                return monitorData.Therapy;
            }
            set
            {
                if (!value.Equals(monitorData.Therapy))
                {
                    monitorData.Therapy = value;
                    DataChanged();
                    NotifyPropertyChanged("Therapy");
                }
            }
        }

        public string Treatment
        {
            get
            {
                return monitorData.Treatment;
            }
            set
            {
                if (!value.Equals(monitorData.Treatment))
                {
                    monitorData.Treatment = value;
                    DataChanged();
                    NotifyPropertyChanged("Treatment");
                }
            }
        }

        public string Comments
        {
            get
            {
                return monitorData.Comments;
            }
            set
            {
                if (!value.Equals(monitorData.Comments))
                {
                    monitorData.Comments = value;
                    DataChanged();
                    NotifyPropertyChanged("Comments");
                }
            }
        }

        /// <summary>
        /// A single unsaved-changes flag shared by all the properties: one accepted edit in any
        /// field sets it.
        /// </summary>
        private bool isDataChanged = false;

        /// <summary>
        /// Resets the flag without touching the record, so the values stay as edited; the dialog
        /// calls this after a successful update or when the user declines a retry.
        /// </summary>
        public void DataSaved()
        {
            isDataChanged = false;
            NotifyPropertyChanged("SaveBtnVisibility");
        }

        /// <summary>
        /// Raises SaveBtnVisibility on every accepted edit, even when the flag was already true.
        /// </summary>
        private void DataChanged()
        {
            isDataChanged = true;
            NotifyPropertyChanged("SaveBtnVisibility");
        }

        /// <summary>
        /// Although named for visibility, this returns the bool unsaved flag itself, which the
        /// dialog also reads to refuse closing.
        /// </summary>
        public bool SaveBtnVisibility
        {
            get
            {
                return isDataChanged;
            }
        }

        /// <summary>
        /// Checks for subscribers first because the event is null until a binding attaches; calling
        /// it with no argument passes a null name, which WPF treats as all properties changed.
        /// </summary>
        public void NotifyPropertyChanged(string prop = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }
}
