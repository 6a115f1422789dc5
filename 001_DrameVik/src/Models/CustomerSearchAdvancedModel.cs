/*
 * Collects the criteria of an advanced customer search: single catalog selections, free-text Brick
 * and CP, three-state sequence flags, plain address and plan switches, and lists for multi-value
 * choices. No field has an initializer, so selections and lists stay null until a caller fills
 * them.
 */
using System;
using System.Collections.Generic;

namespace DrameVik.Models
{
    public class CustomerSearchAdvancedModel
    {
        public UserCatalogInfo Specialty { get; set; }
        public UserCatalogInfo Marketing { get; set; }
        public UserCatalogInfo Status { get; set; }
        public UserCatalogInfo Category { get; set; }
        public UserCatalogInfo Rx { get; set; }
        public UserCatalogInfo AddressType { get; set; }
        public string Brick { get; set; }
        public string CP { get; set; }

        /// <summary>
        /// Nullable, so an unset state can be told apart from an explicit true or false.
        /// </summary>
        public bool? Sequence_1 { get; set; }
        public bool? Sequence_2 { get; set; }
        public bool? Sequence_3 { get; set; }

        public bool SinDirecionSi { get; set; }
        public bool SinDirecionNo { get; set; }
        public bool AllPlan { get; set; }
        public bool WihtoutPlan { get; set; }
        public bool PlanCC { get; set; }
        public bool WithoutPlanCC { get; set; }

        public UserCatalogInfo Target { get; set; }
        public UserCatalogInfo CallGoal { get; set; }
        public string Flags { get; set; }
        public UserCatalogInfo GeographyType { get; set; }
        public UserCatalogInfo State { get; set; }
        public UserCatalogInfo City { get; set; }
        public UserCatalogInfo Municipality { get; set; }
        public UserCatalogInfo SinDireccion { get; set; }
        public UserCatalogInfo CpZone { get; set; }
        public UserCatalogInfo cpcat { get; set; }
        public UserCatalogInfo brck { get; set; }

        /// <summary>
        /// These lists are never created here, so code that reads them has to allow for null as
        /// well as empty.
        /// </summary>
        public List<string> Specialties { get; set; }
        public List<string> Targets { get; set; }
        public List<int?> CallGoals { get; set; }
        public List<string> Marketings { get; set; }
        public List<string> Categories { get; set; }
    }
    
}
