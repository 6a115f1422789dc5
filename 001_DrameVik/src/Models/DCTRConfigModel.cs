/*
 * Holds display settings for a set of customer fields: each field has a flag and a label, and both
 * are set independently.
 */
using System;

namespace DrameVik.Models
{
    public class DCTRConfigModel
    {
        /// <summary>
        /// A new instance starts with every flag false and every label null, so a field counts as
        /// non-editable until something sets its flag.
        /// </summary>
        public bool BirthEditable { get; set; }
        public string BirthLabel { get; set; }
        public bool EmailEditable { get; set; }
        public string EmailLabel { get; set; }
        public bool GenderEditable { get; set; }
        public string GenderLabel { get; set; }
        public bool LicenseEditable { get; set; }
        public string LicenseLabel { get; set; }
        public bool MarketingEditable { get; set; }
        public string MarketingLabel { get; set; }
        /// <summary>
        /// Name1 through Name4 each carry their own flag and label, in the same way as the other
        /// fields.
        /// </summary>
        public bool Name1Editable { get; set; }
        public string Name1Label { get; set; }
        public bool Name2Editable { get; set; }
        public string Name2Label { get; set; }
        public bool Name3Editable { get; set; }
        public string Name3Label { get; set; }
        public bool Name4Editable { get; set; }
        public string Name4Label { get; set; }
        public bool SocialStyleEditable { get; set; }
        public string SocialStyleLabel { get; set; }
        public bool SpecialtyEditable { get; set; }
        public string SpecialtyLabel { get; set; }
        public bool SubSpecialtyEditable { get; set; }
        public string SubSpecialtyLabel { get; set; }
    }
}
