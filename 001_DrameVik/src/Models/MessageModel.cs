using System;

namespace DrameVik.Models
{
    public class MessageModel
    {
        public int ID { get; set; }
        public string MessageId { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
        public string Type { get; set; }
        public string Priority { get; set; }
        public string PriorityDescription { get; set; }
        public string Status { get; set; }
        public DateTime? SendDate { get; set; }
        public DateTime? ReadDate { get; set; }
        public int? ReceiveSystemUserId { get; set; }
        public bool Desc { get; set; }

        /// <summary>
        /// Send date and time as the list and the detail show them; empty when unset.
        /// </summary>
        public string SendDateDescription => SendDate.HasValue ? SendDate.Value.ToString(Global.Default.DateFormat + " HH:mm") : "";
    }
}
