/*
 * Holds one entry of the sync log. The display texts are derived on each read from the stored
 * dates and the date format in Global.Default.
 */
using System;

namespace DrameVik.Models
{
    public class EntitySyncLog
    {
        public string ID { get; set; }
        public string CrmID { get; set; }
        public string Type { get; set; }
        public string TypeDescription { get; set; }
        public string Subtype { get; set; }
        public string SubtypeDescription { get; set; }
        public string Text { get; set; }
        public DateTime SavedDate { get; set; }
        public DateTime? UploadDate { get; set; }
        public bool IsUpload { get; set; }
        /// <summary>
        /// Always the opposite of IsUpload; it has no storage of its own.
        /// </summary>
        public bool IsLocal => !IsUpload;
        /// <summary>
        /// Appends hours and minutes to the app's date format. With a format of "dd/MM/yyyy", the
        /// pattern becomes "dd/MM/yyyy HH:mm".
        /// </summary>
        public string SavedDateDescription => SavedDate.ToString(Global.Default.DateFormat + " HH:mm");
        /// <summary>
        /// Gives an empty string when UploadDate is null, whatever IsUpload says.
        /// </summary>
        public string UploadDateDescription => UploadDate.HasValue ? UploadDate.Value.ToString(Global.Default.DateFormat + " HH:mm") : "";
    }
}
