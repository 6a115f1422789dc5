/*
 * One statistics row for a territory, cycle and customer type. It holds a count, an optional
 * objective, several event counts and three coverage values. Every number except TerritoryId and
 * Count may be null.
 */
using System;

namespace DrameVik.Models
{
    public class StatiscticEntryModel
    {
        public int TerritoryId { get; set; }
        public string TerritoryDescription { get; set; }
        public string CycleDescription { get; set; }
        public string CustomerType { get; set; }
        public string CtypeDesc { get; set; }
        public int Count { get; set; }
        public int? Objective { get; set; }
        public int? EventCount { get; set; }
        public int? EventNoCount { get; set; }
        public int? EventSystem { get; set; }
        public int? EventCustom { get; set; }
        public decimal? Coverage { get; set; }
        public decimal? CoverageCustom { get; set; }
        public decimal? CoverageSystem { get; set; }
    }
}
