/*
 * Visit states, explicitly numbered from Scheduled = 0 to Cancelled = 4.
 */
using System;

namespace DrameVik.Services.Enum
{
    public enum VisitStatus
    {
        Scheduled=0,
        Started=1,
        InProgress=2,
        Completed=3,
        Cancelled=4
    }
}
