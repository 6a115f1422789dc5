/*
 * Plain settings class, not a Realm object, made of ten pairs with one pair per general field.
 * Each Editable flag is followed by its label.
 */
namespace DrameVik.Models
{
    /// <summary>
    /// Editable flags and labels of the general fields of a pharmacy or distributor, read from
    /// the CRM configuration (CustomerEditViewModel.ConfigureSetions).
    /// </summary>
    public class PharConfigModel
    {
        /// <summary>
        /// A new instance has every flag false and every label null until configuration sets them.
        /// </summary>
        public bool Name1Editable { get; set; }
        public string Name1Label { get; set; }
        public bool Name2Editable { get; set; }
        public string Name2Label { get; set; }
        public bool RSocialEditable { get; set; }
        /// <summary>
        /// The label property for RSocial is spelled RSocialabel, and code reading it must use that
        /// name.
        /// </summary>
        public string RSocialabel { get; set; }
        public bool RfcEditable { get; set; }
        public string RfcLabel { get; set; }
        public bool TypeEditable { get; set; }
        public string TypeLabel { get; set; }
        public bool SubTypeEditable { get; set; }
        public string SubTypeLabel { get; set; }
        public bool CompanyEditable { get; set; }
        public string CompanyLabel { get; set; }
        public bool UrlEditable { get; set; }
        public string UrlLabel { get; set; }
        public bool EmailEditable { get; set; }
        public string EmailLabel { get; set; }
        public bool MarketingEditable { get; set; }
        public string MarketingLabel { get; set; }
    }
}
