using System;

namespace DrameVik.Models
{
    public class CustomerScheduleModel
    {
        public string ID { get; set; }
        public string FullAddressLine { get; set; }
        public string FullDescriptionPrevio { get; set; }
        public bool Deleted { get; set; }
    }
}
