/*
 * Holds one customer to-do task and turns its raw fields into display text. Nullable dates become
 * strings in Global.Default.DateFormat, and the Status code becomes boolean flags and a label.
 * None of it raises change events, so each computed value reflects the fields at the moment it is
 * read.
 */
using DrameVik.Models;
using DrameVik.Services;
using DrameVik.Services.Enum;
using DrameVik.Views;
using Ninject;
using Realms;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace DrameVik.Models
{
    public class ToDoModel
    {
        public string ID { get; set; }
        public string ToDoDescription { get; set; }

        public string Type { get; set; }
        public string TypeDescription { get; set; }
        public string Subtype { get; set; }
        public string SubTypeDescription { get; set; }
        public string CreatedNote { get; set; }
        public DateTime? CreationDatetime { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public int? CreatorTerritoryId { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? CompletedDatetime { get; set; }
        public int? EmployeeId { get; set; }
        public string CompletedNoteType { get; set; }
        public string CompletedNote { get; set; }
        public bool Desc { get; set; }
        /// <summary>
        /// RegisterDate and RegisterTime are non-nullable, so an unset model holds
        /// DateTime.MinValue and TimeSpan.Zero rather than null.
        /// </summary>
        public DateTime RegisterDate { get; set; }
        public TimeSpan RegisterTime { get; set; }
        /// <summary>
        /// A null StartDate gives "---". Otherwise the date is formatted with the shared
        /// Global.Default.DateFormat, so changing that setting changes every date shown here.
        /// </summary>
        public string StartDateDescription
        {
            get
            {
                if (StartDate.HasValue)
                {
                    return StartDate.Value.ToString(Global.Default.DateFormat);
                }
                else
                {
                    return "---";
                }
            }
        }

        public string EndDateDescription
        {
            get
            {
                if (EndDate.HasValue)
                {
                    return EndDate.Value.ToString(Global.Default.DateFormat);
                }
                else
                {
                    return "---";
                }
            }
        }

        /// <summary>
        /// Needs both dates: if either is null the result is "---", never a half range. With both
        /// set, it joins the two descriptions with " - ".
        /// </summary>
        public string StartToEndDateDescription
        {
            get
            {
                if (StartDate.HasValue)
                {
                    if (EndDate.HasValue)
                    {
                        return string.Format("{0} - {1}", StartDateDescription, EndDateDescription);
                    }
                }

                return "---";
            }
        }


        /// <summary>
        /// A missing completion date gives an empty string here, not the "---" used for the start
        /// and end dates.
        /// </summary>
        public string CompleteDateDescription
        {
            get
            {
                if (CompletedDatetime.HasValue)
                {
                    return CompletedDatetime.Value.ToString(DrameVik.Global.Default.DateFormat);
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// The three flags compare Status to "ACTV", "DONE" and "NCOM" with case-sensitive ==. At
        /// most one flag is true, and any other value, null included, makes all three false.
        /// </summary>
        public bool IsPend
        {
            get
            {
                return (Status == "ACTV");
            }
        }

        public bool IsDone
        {
            get
            {
                return (Status == "DONE");
            }
        }

        public bool IsNoCompleted
        {
            get
            {
                return (Status == "NCOM");
            }
        }

        /// <summary>
        /// Maps the same three codes to Spanish labels. Any other status returns an empty string.
        /// </summary>
        public string StatusDescription
        {
            get
            {
                if (Status == "ACTV")
                {
                    return "Pendiente";
                }
                if (Status == "DONE")
                {
                    return "Realizada";
                }
                if (Status == "NCOM")
                {
                    return "No Realizada";
                }
                return "";
            }
        }

        public string CompletedNoteTypeDescription { get; set; }
        /// <summary>
        /// Appends " HH:mm" to the shared format, so the 24-hour time follows the date after a
        /// space. A null completion time still gives an empty string.
        /// </summary>
        public string CompleteDateDescription2
        {
            get
            {
                if (CompletedDatetime.HasValue)
                {
                    return CompletedDatetime.Value.ToString(DrameVik.Global.Default.DateFormat + " HH:mm");
                }
                else
                {
                    return "";
                }
            }
        }
    }
}
