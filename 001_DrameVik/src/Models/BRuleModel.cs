/*
 * Pairs a string ID with an integer Value; nothing here is computed.
 */
namespace DrameVik.Models
{
    public class BRuleModel
    {
        public string ID { get; set; }
        public int Value { get; set; }
    }
}
