/*
 * Holds the coordinates taken at an event's check-in, check-out and signature.
 */
using System;

namespace DrameVik.Models
{
    public class EventCheckInOutModel
    {
        public double? InLatitude { get; set; }
        public double? InLongitude { get; set; }
        /// <summary>
        /// Only the In pair is nullable; Out and Signature default to 0 when they are not set.
        /// </summary>
        public double OutLatitude { get; set; }
        public double OutLongitude { get; set; }
        public double SignatureLatitude { get; set; }
        public double SignatureLongitude { get; set; }
    }
}
