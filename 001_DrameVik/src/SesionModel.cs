/*
 * Holds session settings as plain properties and derives save limits from them. The Enable and
 * Notify properties compare saved counts against configured maximums. GetRuleConfigValueFromMemory
 * picks a rule value from SysmteRulesConfig, which must be assigned before that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;

namespace DrameVik
{
    public class SesionModel
    {
        public string Custimg { get; set; }
        public string FilterGeography { get; set; }

        public bool CCSchedule { get; set; }
        public int TerritoryID { get; set; }
        public string TerritoryDesc { get; set; }
        public int? CycleID { get; set; }
        public string CycleName { get; set; }
        public string CycleDesc { get; set; }
        public DateTime? CycleStartDate { get; set; }
        public DateTime? CycleEndDate { get; set; }
        public int EmployeeID { get; set; }
        public string ExternalId2 { get; set; }
        public int SalesForceId { get; set; }
        public string SalesForceDesc { get; set; }
        public string SalesForceType { get; set; }
        public DateTime? CycleWeekStart { get; set; }
        public DateTime? CycleWeekEnd { get; set; }

        public string Service { get; set; }

        public string SelectedCustomerId { get; set; }
        public string SelectedEventId { get; set; }
        public string TerritoryDescriptionForVc { get; set; }

        public int CustomerNameType { get; set; }

        public int ExpressEvent { get; set; }

        public int MaxEnableSaveEvents { get; set; }
        public int CountSavedEvents { get; set; }

        /// <summary>
        /// True while the count has not passed the maximum: with a maximum of 10, a count of 10
        /// gives true and a count of 11 gives false.
        /// </summary>
        public bool EnableSaveEvents => CountSavedEvents <= MaxEnableSaveEvents;

        /// <summary>
        /// True when 0 to 2 saves remain: a maximum of 10 with a count of 8 leaves 2, giving true,
        /// while a count of 11 leaves -1, giving false.
        /// </summary>
        public bool NotifySaveEvents => (MaxEnableSaveEvents - CountSavedEvents) <= 2 && ((MaxEnableSaveEvents - CountSavedEvents) >= 0)? true : false;

        public int MaxEnableSaveCustomers { get; set; }
        public int CountSavedCustomers { get; set; }
        public bool EnableSaveCustomers => CountSavedCustomers <= MaxEnableSaveCustomers;

        /// <summary>
        /// Same 0-to-2 remaining window as NotifySaveEvents, applied to customers.
        /// </summary>
        public bool NotifySaveCustomers => (MaxEnableSaveCustomers - CountSavedCustomers) <= 2 && ((MaxEnableSaveCustomers - CountSavedCustomers)>=0) ? true : false;

        public bool SaveInApiOnline { get; set; }

        public bool SaveGpsInfo { get; set; }

        public bool TextInputUpperCaseRule { get; set; }

        public int DayNumbersToReceiptSamples { get; set; }

        public bool EnableVirtualCall { get; set; }

        public bool ValidationDoesNotEditValue { get; set; }

        public List<BRuleAndConfigModel> SysmteRulesConfig { get; set; }

        
        /// <summary>
        /// Keeps rules matching Id whose CustomerType is ALL or the given type, orders them by
        /// ascending Priority, and returns only the first one's Value together with Id. The stable
        /// sort keeps list order when priorities are equal, and no match returns null. A null
        /// SysmteRulesConfig makes Where throw.
        /// </summary>
        public BRuleModel GetRuleConfigValueFromMemory(string Id, string customerType)
        {
            var rule = SysmteRulesConfig.Where(s => s.ID == Id && (s.CustomerType == "ALL" || s.CustomerType == customerType)).OrderBy(o=>o.Priority).ToList();
            if (rule.Count > 0)
            {
                return new BRuleModel
                {
                    ID = Id,
                    Value = rule[0].Value
                };
            }
            return null;
        }
    }
}
