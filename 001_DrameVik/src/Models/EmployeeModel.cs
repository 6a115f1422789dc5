/*
 * Holds one employee's names, contact data, territory, cycle text and photo bytes, with two
 * getters that join stored strings for display.
 */
using Syncfusion.XForms.Buttons;

namespace DrameVik.Models
{
    public class EmployeeModel
    {
        public int ID { get; set; }

        public string Name1 { get; set; }

        public string Name2 { get; set; }

        public string Name3 { get; set; }

        public string Name4 { get; set; }

        public string TerritoryDesc { get; set; }

        public string CycleName { get; set; }

        public string CycleDatesDesc { get; set; }

        public string Alias { get; set; }

        public string Email1 { get; set; }

        public string Email2 { get; set; }

        public string Phone1 { get; set; }

        public string Phone2 { get; set; }

        public string CycleD { get; set; }

        public string SFdesc { get; set; }

        public byte[] Photo { get; set; }

        /// <summary>
        /// Joins all four name parts with single spaces; null parts become empty, so a missing
        /// Name2 and Name4 give e.g. "Ana  Ruiz " with a doubled and a trailing space.
        /// </summary>
        public string FullName
        {
            get
            {
                return Name1+" "+Name2+" "+Name3+" "+Name4;
            }
        }

        /// <summary>
        /// Concatenates the cycle name and the dates text with no separator.
        /// </summary>
        public string CycleDesc
        {
            get
            {
                return CycleName + CycleDatesDesc;
            }
        }

        public string Gender { get; set; }

        
        public string StarDateCycle { get; set; }

        public string EndDateCycle { get; set; }

        public EmployeeModel()
        {
        }
    }
}
