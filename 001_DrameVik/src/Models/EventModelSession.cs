/*
 * Holds event values kept across screens as plain settable properties.
 */
using System;

namespace DrameVik.Models
{
    public class EventModelSession
    {
        public string Comment2 { get; set; }
        public string CustomerId { get; set; }
        public string EventId { get; set; }
        public EventRegisterType EventRegister { get; set; }
        public DateTime EventRegisterDate { get; set; }
        public string Objective2 { get; set; }
        /// <summary>
        /// These are nullable flags, so null (not set) stays distinct from false.
        /// </summary>
        public bool? WithoutInventory { get; set; }
        public bool? WithoutSamples { get; set; }
        public bool? WithoutSignature { get; set; }
    }
}
