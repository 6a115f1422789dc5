/*
 * Holds one cycle date with an optional day number and count.
 */
using System;

namespace DrameVik.Models
{
    public class CycleInfoModel
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public int? DayNum { get; set; }
        public int? EffectiveDays { get; set; }
    }
}
