/*
 * Pairs an event with a virtual call response, and records a virtual event's status and launch
 * date. Its relaunch and completion dates stay null until set.
 */
using DrameVik.Models;
using DrameVik.Services;
using DrameVik.Services.Enum;
using Syncfusion.SfDataGrid.XForms;
using System;

namespace DrameVik.Models
{
    public class VirtualEventHeader
    {
        public string EventId { get; set; }
        public VisitStatus CurrentStatus { get; set; }
        public DateTime LaunchDate { get; set; }
        public DateTime? ReLaunchDate { get; set; }
        public DateTime? CompleteDate { get; set; }
    }

    public class EventVirtualModel
    {
        public EventModel CurrentEvent { get; set; }
        public VirtualCallResponse Result { get; set; }
    }
}
