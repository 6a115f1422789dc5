/*
 * Rows tying a Date and DayNo to a CycleId; without a primary key, duplicate rows are allowed.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCycleDayPlanning : RealmObject
    {
        public int CycleId { get; set; }
        public DateTimeOffset Date { get; set; }
        public int? DayNo { get; set; }
    }
}
