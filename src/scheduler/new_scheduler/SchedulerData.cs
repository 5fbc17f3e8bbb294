/*
 * Builds one doctor's colour row for a month view. The constructor keeps only the events whose
 * Doctor field equals the doctor's Id and passes the base date through DateUtils.FirstDayOfMonth,
 * so Year and Month come from that result. Each weekday getter passes a fixed number from 1 to 7
 * to GetColor, and every setter discards the value it is given.
 */
using System.Collections.Generic;
using System.Windows.Media;
using VetDesktop.scheduler.data;
using VetDesktop.data;
using VetDesktop.utils;

namespace VetDesktop.scheduler.new_scheduler
{
    internal class SchedulerData
    {
        private List<SchedulerEvent> Events;
        
        private System.DateTime BaseDate;

        private User Doctor;

        private int Year { get { return BaseDate.Year; } }
        private int Month { get { return BaseDate.Month; } }

        public SchedulerData(List<SchedulerEvent> events, System.DateTime baseDate, User doctor)
        {
            Events = new List<SchedulerEvent>();
            // Year and Month read BaseDate, so GetColor builds its days in this month.
            BaseDate = DateUtils.FirstDayOfMonth(baseDate);
            Doctor = doctor;
            foreach (SchedulerEvent schedulerEvent in events)
            {
                if (schedulerEvent.Doctor == Doctor.Id)
                    Events.Add(schedulerEvent);
            }
        }

        public string Name { get { return Doctor.FullFullname; } }
        
        public Brush Mon { get { return GetColor(1); } set { }}
        
        public Brush Tue { get { return GetColor(2); } set { }}
        
        public Brush Wed { get { return GetColor(3); } set { }}
        
        public Brush Thu { get { return GetColor(4); } set { }}
        
        public Brush Fri { get { return GetColor(5); } set { }}
        
        public Brush Sat { get { return GetColor(6); } set { }}
        
        public Brush Sun { get { return GetColor(7); } set { }}

        public Brush GetColor(int day)
        {
            // Mon gives day 1 of the base month, Tue day 2, and so on up to Sun with day 7. A
            // value outside the month's days makes the DateTime constructor throw.
            var start = new System.DateTime(Year, Month, day);
            var end = DateUtils.GetDateTimeEndDay(start);
            foreach (var schedulerEvent in Events)
            {
                // Both comparisons are strict, so an event that starts exactly at the day's start
                // is skipped. The first matching event in list order wins. If nothing matches,
                // including when the list is empty, a new transparent brush is returned.
                if (schedulerEvent.Start > start && schedulerEvent.End < end)
                    return schedulerEvent.Color;
            }
            return new SolidColorBrush(Colors.Transparent);
        }
    }
}
