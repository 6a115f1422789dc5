/*
 * Holds one rule or configuration value, scoped by customer type and an optional sales force id.
 */
namespace DrameVik.Models
{
    public class BRuleAndConfigModel
    {
        public string ID { get; set; }
        public string CustomerType { get; set; }
        public int? SalesForceId { get; set; }
        public int Value { get; set; }
        /// <summary>
        /// Exactly "ALL" gives 2; any other type, including null or "all", gives 1.
        /// </summary>
        public int Priority
        {
            get
            {
                if (CustomerType == "ALL")
                {
                    return 2;
                }
                else
                {
                    return 1;
                }
            }
        }
    }
}
