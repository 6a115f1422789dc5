/*
 * Holds an extra activity with type, subtype, dates and a review status, and offers display text
 * for two dates plus status checks. Status is matched against three fixed codes. The date strings
 * use the shared Default.DateFormat, reached through the static import of Global.
 */
using System;
using static DrameVik.Global;

namespace DrameVik.Models
{
    public class ExtraActivityModel
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string TypeDescription { get; set; }
        public string SubTypeDescription { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Status { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// EndDate and StatusChangeDate have no formatted counterpart in this class.
        /// </summary>
        public DateTime? StatusChangeDate { get; set; }

        public DateTime? ValidatedDate { get; set; }
        public string StartDateDescription
        {
            get
            {
                // A null StartDate gives an empty string rather than a formatted default date.
                if (StartDate.HasValue)
                {
                    return StartDate.Value.ToString(Default.DateFormat);
                }
                else
                {
                    return "";
                }
            }
        }
        public string ValidatedDateDescription
        {
            get
            {
                if (ValidatedDate.HasValue)
                {
                    return ValidatedDate.Value.ToString(Default.DateFormat);
                }
                else
                {
                    return "";
                }
            }
        }
        public string Type { get; set; }
        public string SubType { get; set; }
        public bool IsPend
        {
            get
            {
                // The match is exact and case-sensitive: "pend", null or any other code leaves
                // IsPend, IsAcpt and IsRjct all false. At most one of the three is true at a time.
                if (Status == "PEND")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool IsAcpt
        {
            get
            {
                if (Status == "ACPT")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool IsRjct
        {
            get
            {
                if (Status == "RJCT")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool Desc { get; set; }
    }
}
