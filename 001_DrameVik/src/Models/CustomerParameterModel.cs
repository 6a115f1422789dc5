/*
 * Holds one customer parameter value with its descriptions, status, sequence and the Deleted and
 * IsEdited flags; IsNew is true exactly while customerparametervalueid is null or empty.
 */
namespace DrameVik.Models
{
    public class CustomerParameterModel
    {
        public string Parameterdescription { get; set; }
        public string Parametervaluedescription { get; set; }
        public string Parameterid { get; set; }
        public string Parametervalueid { get; set; }
        public string Status { get; set; }
        public string customerparametervalueid { get; set; }
        public string sequence { get; set; }
        public bool Deleted { get; set; }
        public bool IsNew
        {
            get
            {
                return string.IsNullOrEmpty(customerparametervalueid);
            }
        }

        public bool IsEdited { get; set; }
    }
}
