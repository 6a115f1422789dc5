
/*
 * Describes one system message: an integer ID, a code and its text, plus the customer type, sales
 * force id, view model name and section and subsection labels tied to it.
 */
namespace DrameVik.Models
{
    public class SystemMessageDescriptionModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string CustomerType { get; set; }
        public int? SalesForceId { get; set; }
        public string ViewModel { get; set; }
        public string SeccionDescription { get; set; }
        public string SubseccionDescription { get; set; }
    }
}
