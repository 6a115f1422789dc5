/*
 * Reuses SampleEntryModel unchanged under a separate type name.
 */
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class MaterialEntryModel : SampleEntryModel
    {
        
    }
}
