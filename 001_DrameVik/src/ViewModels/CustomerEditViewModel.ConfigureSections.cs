/*
 * Turns the CRM configuration rows of the customer-general section into a model of which form
 * fields may be edited and what each is labelled, for the selected customer's type, and publishes
 * it in DCTRConfig. ConfigureSetions reads SelectedItem.CustomerType and CrmConfig, so both must
 * be set before it runs: a null SelectedItem throws at the first test, and a null CrmConfig throws
 * once a branch matches. Each branch filters the rows to its own type, then looks up one row per
 * field code and copies its Editable flag and, when that is true, its Label. DCTRConfigModel
 * serves DCTR and NPRE, PharConfigModel serves PHAR and DIST, and InstConfigModel serves INST.
 * DCTRConfig is the only state the method writes.
 */
using System.Linq;
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Services;
using Ninject;
using Realms;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfBadgeView.XForms;
using Syncfusion.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    public partial class CustomerEditViewModel : BaseViewModel<CustomerModel>
    {
        /// <summary>
        /// Builds the general-data editability and labels for the selected customer's type and
        /// stores them in DCTRConfig. At most one branch runs, since CustomerType can equal only
        /// one code. For any other code DCTRConfig keeps whatever value it held before the call.
        /// </summary>
        private void ConfigureSetions()
        {
            // Customer-type codes use exact, case-sensitive string equality, so a code in other
            // casing or with padding matches no branch.
            if (SelectedItem.CustomerType == "DCTR")
            {
                // A fresh model is built on every call, so flags and labels from an earlier
                // customer or an earlier call never carry over into this one.
                DCTRConfigModel dctrConfig = new DCTRConfigModel();
                // Filtering on both section and customer type keeps rows with the same CrmField
                // code from other customer types out of the lookups. ToList materialises the rows
                // once, and each lookup below scans that list.
                var custSection = CrmConfig.Where(s => s.CrmSection == Constants.CUSTOMER_GRAL && s.CustomerType == "DCTR").ToList();

                #region Doctor
                // SingleOrDefault gives null when no row has this CrmField, and throws
                // InvalidOperationException when two rows for this section and customer type share
                // it. One duplicate row therefore aborts the whole method.
                var field = custSection.Where(s => s.CrmField == "CustGend").SingleOrDefault();
                // A missing row and a row whose Editable is null both mean not editable. For
                // example, Editable null gives false and Editable true gives true.
                dctrConfig.GenderEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                // The label is copied only for editable fields, so a non-editable field keeps the
                // model's default label. Reaching this line implies field is non-null, because the
                // check above returned false otherwise.
                if (dctrConfig.GenderEditable)
                    dctrConfig.GenderLabel = field.Label;

                // Each following block repeats the gender pattern for one more field code, and
                // only the code and the two target properties change. To add a field, copy a block
                // and change all three.
                field = custSection.Where(s => s.CrmField == "CustName1").SingleOrDefault();
                // Editable false gives false even when the row has a Label, and then the label is
                // not copied.
                dctrConfig.Name1Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name1Editable)
                    dctrConfig.Name1Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName2").SingleOrDefault();
                dctrConfig.Name2Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name2Editable)
                    dctrConfig.Name2Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName3").SingleOrDefault();
                dctrConfig.Name3Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name3Editable)
                    dctrConfig.Name3Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName4").SingleOrDefault();
                dctrConfig.Name4Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name4Editable)
                    dctrConfig.Name4Label = field.Label;

                // CustBirth controls only the birth flag and label; no date value is read here.
                field = custSection.Where(s => s.CrmField == "CustBirth").SingleOrDefault();
                dctrConfig.BirthEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.BirthEditable)
                    dctrConfig.BirthLabel = field.Label;

                // The row code is CustSocial while the model properties are SocialStyle, so
                // renaming either side must keep this pairing.
                field = custSection.Where(s => s.CrmField == "CustSocial").SingleOrDefault();
                dctrConfig.SocialStyleEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.SocialStyleEditable)
                    dctrConfig.SocialStyleLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustMark").SingleOrDefault();
                dctrConfig.MarketingEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.MarketingEditable)
                    dctrConfig.MarketingLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustEmail").SingleOrDefault();
                dctrConfig.EmailEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.EmailEditable)
                    dctrConfig.EmailLabel = field.Label;

                // The license, specialty and sub-specialty codes are read only in the DCTR and
                // NPRE branches.
                field = custSection.Where(s => s.CrmField == "CustLicens").SingleOrDefault();
                dctrConfig.LicenseEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.LicenseEditable)
                    dctrConfig.LicenseLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustSpec").SingleOrDefault();
                dctrConfig.SpecialtyEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.SpecialtyEditable)
                    dctrConfig.SpecialtyLabel = field.Label;

                // CustSubSp is looked up on its own, so a sub-specialty can be editable while the
                // specialty is not, or the reverse.
                field = custSection.Where(s => s.CrmField == "CustSubSp").SingleOrDefault();
                dctrConfig.SubSpecialtyEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.SubSpecialtyEditable)
                    dctrConfig.SubSpecialtyLabel = field.Label;
                // DCTRConfig is assigned only after every lookup has succeeded, so an exception
                // from a duplicate row leaves the previous value in place.
                DCTRConfig = dctrConfig;
                #endregion
            }

            // Pharmacies read ten codes: CustName1, CustName2, CustRSoc, CustType, CustSubTy,
            // CustMark, CustComp, CustUrl, CustRfc and CustEmail. They read no gender, Name3,
            // Name4, birth, license or specialty rows.
            if (SelectedItem.CustomerType == "PHAR")
            {
                // A separate PharConfigModel instance is filled here, and none of the
                // DCTRConfigModel properties are set for this customer type.
                PharConfigModel pharConfig = new PharConfigModel();
                // The filter matches the DCTR branch but is keyed on PHAR, so a PHAR customer
                // ignores rows written for other types even when they share a CrmField code.
                var custSection = CrmConfig.Where(s => s.CrmSection == Constants.CUSTOMER_GRAL && s.CustomerType == "PHAR").ToList();

                #region Pharmacy
                // CrmField codes must match the configuration rows exactly. A code with no row
                // simply leaves that field non-editable, with no error.
                var field = custSection.Where(s => s.CrmField == "CustName1").SingleOrDefault();
                // For example, a CustName1 row with Editable true and a Label makes Name1Editable
                // true and copies the label. With Editable null, Name1Editable is false and
                // Name1Label keeps the model's default.
                pharConfig.Name1Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.Name1Editable)
                    pharConfig.Name1Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName2").SingleOrDefault();
                pharConfig.Name2Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.Name2Editable)
                    pharConfig.Name2Label = field.Label;

                // The CustRSoc row drives RSocialEditable, and its label goes to the property
                // spelled RSocialabel.
                field = custSection.Where(s => s.CrmField == "CustRSoc").SingleOrDefault();
                pharConfig.RSocialEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.RSocialEditable)
                    pharConfig.RSocialabel = field.Label;

                // CustType and CustSubTy are read separately, so the type can be locked while the
                // subtype stays editable, or the reverse.
                field = custSection.Where(s => s.CrmField == "CustType").SingleOrDefault();
                pharConfig.TypeEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.TypeEditable)
                    pharConfig.TypeLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustSubTy").SingleOrDefault();
                pharConfig.SubTypeEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.SubTypeEditable)
                    pharConfig.SubTypeLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustMark").SingleOrDefault();
                pharConfig.MarketingEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.MarketingEditable)
                    pharConfig.MarketingLabel = field.Label;

                // CustComp is read for PHAR, DIST and INST but never for DCTR or NPRE.
                field = custSection.Where(s => s.CrmField == "CustComp").SingleOrDefault();
                pharConfig.CompanyEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.CompanyEditable)
                    pharConfig.CompanyLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustUrl").SingleOrDefault();
                pharConfig.UrlEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.UrlEditable)
                    pharConfig.UrlLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustRfc").SingleOrDefault();
                pharConfig.RfcEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.RfcEditable)
                    pharConfig.RfcLabel = field.Label;

                // CustName1, CustMark and CustEmail are the only codes read in all five branches
                // of this method.
                field = custSection.Where(s => s.CrmField == "CustEmail").SingleOrDefault();
                pharConfig.EmailEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.EmailEditable)
                    pharConfig.EmailLabel = field.Label;

                // A PharConfigModel is stored in DCTRConfig as well, as are InstConfigModel and
                // DCTRConfigModel elsewhere. Code that reads DCTRConfig has to tell these models
                // apart by their runtime type.
                DCTRConfig = pharConfig;
                #endregion
            }

            // Health institutions read seven codes: CustName1, CustType, CustSubTy, CustMark,
            // CustComp, CustEmail and CustUrl. There is no CustName2, CustRSoc or CustRfc here.
            if (SelectedItem.CustomerType == "INST")
            {
                // The local is called dctrConfig but holds an InstConfigModel; its declared type
                // decides which properties are available.
                InstConfigModel dctrConfig = new InstConfigModel();
                // Only INST rows are read, so an INST customer with no rows of its own gets every
                // field non-editable.
                var custSection = CrmConfig.Where(s => s.CrmSection == Constants.CUSTOMER_GRAL && s.CustomerType == "INST").ToList();

                #region Intituciones de salud
                var field = custSection.Where(s => s.CrmField == "CustName1").SingleOrDefault();
                dctrConfig.Name1Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name1Editable)
                    dctrConfig.Name1Label = field.Label;

                // Each INST lookup writes only its own pair of properties, so the order of the
                // blocks doesn't change the result.
                field = custSection.Where(s => s.CrmField == "CustType").SingleOrDefault();
                dctrConfig.TypeEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.TypeEditable)
                    dctrConfig.TypeLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustSubTy").SingleOrDefault();
                dctrConfig.SubTypeEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.SubTypeEditable)
                    dctrConfig.SubTypeLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustMark").SingleOrDefault();
                dctrConfig.MarketingEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.MarketingEditable)
                    dctrConfig.MarketingLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustComp").SingleOrDefault();
                dctrConfig.CompanyEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.CompanyEditable)
                    dctrConfig.CompanyLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustEmail").SingleOrDefault();
                dctrConfig.EmailEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.EmailEditable)
                    dctrConfig.EmailLabel = field.Label;

                // CustUrl is read after CustEmail here, while the PHAR branch reads it before
                // CustRfc; the order has no effect on the model.
                field = custSection.Where(s => s.CrmField == "CustUrl").SingleOrDefault();
                dctrConfig.UrlEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.UrlEditable)
                    dctrConfig.UrlLabel = field.Label;
                // DCTRConfig is a plain auto-property with no change notification, so bound views
                // see the new model only when they next read the property.
                DCTRConfig = dctrConfig;
                #endregion
            }

            // New prescribers use the same model and the same twelve field codes as doctors. Only
            // the CustomerType filter differs, so their editability is configured by their own
            // rows.
            if (SelectedItem.CustomerType == "NPRE")
            {
                // NPRE also produces a DCTRConfigModel, so the runtime type of DCTRConfig alone
                // can't tell an NPRE customer from a DCTR one.
                DCTRConfigModel dctrConfig = new DCTRConfigModel();
                // Only rows tagged NPRE are read, so an NPRE customer with no rows of its own gets
                // every field locked even when DCTR rows exist.
                var custSection = CrmConfig.Where(s => s.CrmSection == Constants.CUSTOMER_GRAL && s.CustomerType == "NPRE").ToList();

                #region Nuevo prescriptor
                // The NPRE lookups follow the same SingleOrDefault rule, so a duplicated NPRE row
                // throws here even when the DCTR rows have no duplicates.
                var field = custSection.Where(s => s.CrmField == "CustGend").SingleOrDefault();
                dctrConfig.GenderEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.GenderEditable)
                    dctrConfig.GenderLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName1").SingleOrDefault();
                dctrConfig.Name1Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name1Editable)
                    dctrConfig.Name1Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName2").SingleOrDefault();
                dctrConfig.Name2Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name2Editable)
                    dctrConfig.Name2Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName3").SingleOrDefault();
                dctrConfig.Name3Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name3Editable)
                    dctrConfig.Name3Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName4").SingleOrDefault();
                dctrConfig.Name4Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.Name4Editable)
                    dctrConfig.Name4Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustBirth").SingleOrDefault();
                dctrConfig.BirthEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.BirthEditable)
                    dctrConfig.BirthLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustSocial").SingleOrDefault();
                dctrConfig.SocialStyleEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.SocialStyleEditable)
                    dctrConfig.SocialStyleLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustMark").SingleOrDefault();
                dctrConfig.MarketingEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.MarketingEditable)
                    dctrConfig.MarketingLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustEmail").SingleOrDefault();
                dctrConfig.EmailEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.EmailEditable)
                    dctrConfig.EmailLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustLicens").SingleOrDefault();
                dctrConfig.LicenseEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.LicenseEditable)
                    dctrConfig.LicenseLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustSpec").SingleOrDefault();
                dctrConfig.SpecialtyEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.SpecialtyEditable)
                    dctrConfig.SpecialtyLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustSubSp").SingleOrDefault();
                dctrConfig.SubSpecialtyEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (dctrConfig.SubSpecialtyEditable)
                    dctrConfig.SubSpecialtyLabel = field.Label;
                // As in the DCTR branch, the finished model is assigned only after all eleven
                // lookups have returned.
                DCTRConfig = dctrConfig;
                #endregion
            }

            // Distributors reuse PharConfigModel and the same ten field codes as pharmacies, read
            // from the rows whose CustomerType is "DIST".
            if (SelectedItem.CustomerType == "DIST")
            {
                // DIST fills a PharConfigModel exactly as PHAR does. The two results have the same
                // type and differ only in the flags and labels their own rows set.
                PharConfigModel pharConfig = new PharConfigModel();
                // DIST rows are read on their own, so PHAR rows never configure a DIST customer.
                var custSection = CrmConfig.Where(s => s.CrmSection == Constants.CUSTOMER_GRAL && s.CustomerType == "DIST").ToList();

                #region Distribuidor

                var field = custSection.Where(s => s.CrmField == "CustName1").SingleOrDefault();
                pharConfig.Name1Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.Name1Editable)
                    pharConfig.Name1Label = field.Label;

                field = custSection.Where(s => s.CrmField == "CustName2").SingleOrDefault();
                pharConfig.Name2Editable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.Name2Editable)
                    pharConfig.Name2Label = field.Label;

                // CustRSoc drives RSocialEditable and RSocialabel for DIST exactly as it does for
                // PHAR.
                field = custSection.Where(s => s.CrmField == "CustRSoc").SingleOrDefault();
                pharConfig.RSocialEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.RSocialEditable)
                    pharConfig.RSocialabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustType").SingleOrDefault();
                pharConfig.TypeEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.TypeEditable)
                    pharConfig.TypeLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustSubTy").SingleOrDefault();
                pharConfig.SubTypeEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.SubTypeEditable)
                    pharConfig.SubTypeLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustMark").SingleOrDefault();
                pharConfig.MarketingEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.MarketingEditable)
                    pharConfig.MarketingLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustComp").SingleOrDefault();
                pharConfig.CompanyEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.CompanyEditable)
                    pharConfig.CompanyLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustUrl").SingleOrDefault();
                pharConfig.UrlEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.UrlEditable)
                    pharConfig.UrlLabel = field.Label;

                // Each DIST lookup writes only its own pair of properties, so reordering the
                // blocks doesn't change the result.
                field = custSection.Where(s => s.CrmField == "CustRfc").SingleOrDefault();
                pharConfig.RfcEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.RfcEditable)
                    pharConfig.RfcLabel = field.Label;

                field = custSection.Where(s => s.CrmField == "CustEmail").SingleOrDefault();
                pharConfig.EmailEditable = field != null && field.Editable != null ? (bool)field.Editable : false;
                if (pharConfig.EmailEditable)
                    pharConfig.EmailLabel = field.Label;

                // Because DIST and PHAR both store a PharConfigModel, code that branches on the
                // runtime type of DCTRConfig treats them the same.
                DCTRConfig = pharConfig;
                #endregion
            }
        }
    }
}
