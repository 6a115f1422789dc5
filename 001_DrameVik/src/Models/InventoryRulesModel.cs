/*
 * Describes how one inventory field is shown for a customer type: visibility, mandatory flag,
 * order and whether the last value is shown.
 */
namespace DrameVik.Models
{
    public class InventoryRulesModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string FielName { get; set; }
        public bool? Visible { get; set; }
        public bool? Mandatory { get; set; }
        public int? Sequence { get; set; }
        public string CustomerType { get; set; }
        public bool? LastValue { get; set; }
        public bool ShowLastValue
        {
            get
            {
                // Collapses the three-state LastValue: null reads as false, so an unset rule hides
                // the last value.
                if (LastValue.HasValue)
                {
                    return LastValue.Value;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
