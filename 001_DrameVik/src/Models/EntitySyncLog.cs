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
    }
}
