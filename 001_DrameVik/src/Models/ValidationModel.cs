/*
 * Holds a data change request for a customer, with old and new values, status, dates, and name and
 * address parts, and derives display strings from them. The name and address getters join the
 * parts with spaces. The date getters format with Default.DateFormat plus hours and minutes, and
 * the status checks compare against three fixed codes. Everything is recomputed on each read;
 * nothing is cached.
 */
using static DrameVik.Global;
using System;

namespace DrameVik.Models
{
    public class ValidationModel
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string TypeDescription { get; set; }
        public string CustomerId { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public string Name4 { get; set; }
        /// <summary>
        /// Name1 is joined as is, and in C# a null string adds nothing to a concatenation, so a
        /// null Name1 still yields a leading space.
        /// </summary>
        public string NameDescription0 { get { return this.Name1 + " " + this.Name3.ToSafeString(); } }
        public string NameDescription1 { get { return this.Name3.ToSafeString() + " " + this.Name1; } }
        public string NameDescription2 { get { return this.Name1 + " " + this.Name2.ToSafeString() + " " + this.Name3.ToSafeString() + " " + this.Name4.ToSafeString(); } }
        /// <summary>
        /// The parts appear as Name3, Name4, a comma with no space after it, then Name1 and Name2.
        /// </summary>
        public string NameDescription3 { get { return this.Name3.ToSafeString() + " " + this.Name4.ToSafeString() + "," + this.Name1.ToSafeString() + " " + this.Name2.ToSafeString(); } }
        public string NameDescription4 { get { return this.Name1 + " " + this.Name2.ToSafeString(); } }

        public string LineAddress1 { get; set; }
        public string LineAddress2 { get; set; }
        public string LineAddress3 { get; set; }
        public string LineAddress4 { get; set; }

        public string PromoSpecialtyDescription { get; set; }
        public string SpecialtyDescription { get; set; }

        public string ChangeDesription { get; set; }
        public string Note { get; set; }

        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime CreatedDate { get; set; }        
        public DateTime? AppliedDate  { get; set; }
        public string Status { get; set; }
        public string StatusDescription { get; set; }
        /// <summary>
        /// All four parts are always joined with single spaces; unlike CustomerGeolocation.Name, no
        /// part is skipped when it is empty.
        /// </summary>
        public string FullName
        {
            get
            {
                return this.Name1.ToSafeString() + " " + this.Name2.ToSafeString() + " " + this.Name3.ToSafeString() + " " + this.Name4.ToSafeString();
            }
        }
        /// <summary>
        /// Uses the same scheme for the four address lines, in order 1 to 4.
        /// </summary>
        public string FullAddress
        {
            get
            {
                return this.LineAddress1.ToSafeString() + " " + this.LineAddress2.ToSafeString() + " " + this.LineAddress3.ToSafeString() + " " + this.LineAddress4.ToSafeString();
            }
        }
        public string DetailDescription { get; set; }
        public bool Desc { get; set; }
        public string CreatedDateDescription
        {
            get
            {
                // The " HH:mm" suffix adds the 24-hour time, so five past two in the afternoon
                // appears as " 14:05" after the date.
                return this.CreatedDate.ToString(Default.DateFormat + " HH:mm");
            }
        }
        public string AppliedDateDescription
        {
            get
            {
                if (this.AppliedDate.HasValue)
                {
                    // A null AppliedDate yields an empty string, so an unapplied request shows no
                    // date.
                    return this.AppliedDate.Value.ToString(Default.DateFormat + " HH:mm");
                }
                else
                {
                    return "";
                }
            }
        }
        public string Field { get; set; }
        public string CType { get; set; }
        public bool IsPend
        {
            get
            {
                // The null-or-empty guard gives the same result as a direct comparison, since
                // neither null nor "" equals "PEND". Matching is case-sensitive, so "pend" reads
                // as false.
                if (!string.IsNullOrEmpty(this.Status))
                {
                    if (Status == "PEND")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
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
                if (!string.IsNullOrEmpty(this.Status))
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
                if (!string.IsNullOrEmpty(this.Status))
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
                else
                {
                    return false;
                }
            }
        }

        public string ValidationApplyType { get; set; }

        /// <summary>
        /// RawOldValue and RawNewValue are stored beside OldValue and NewValue; this class never
        /// derives either pair from the other.
        /// </summary>
        public string RawOldValue { get; set; }
        public string RawNewValue { get; set; }
    }
}
