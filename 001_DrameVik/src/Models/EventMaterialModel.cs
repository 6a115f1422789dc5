/*
 * Sample-shaped row for materials; its constructor clears ItWasModified again after the base
 * constructors have run.
 */
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class EventMaterialModel : EventSampleModel
    {
        public EventMaterialModel()
        {
            this.ItWasModified = false;
        }
    }
}
