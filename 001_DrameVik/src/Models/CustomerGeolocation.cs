
/*
 * Carries a customer's name parts, type, coordinates and distance, and builds display strings from
 * them. The name parts start as empty strings, and Category and PromotionSpecialtyDescription
 * start as "nd", so the computed strings join non-null parts until a setter assigns null. Each
 * string getter rebuilds its text on every read.
 */
namespace DrameVik.Models
{
    public class CustomerGeolocation
    {
        public CustomerGeolocation()
        {
            this.Category = "nd";
            this.PromotionSpecialtyDescription = "nd";
        }
        public string ctype { get; set; }
        public string Id { get; set; }
        public string Name1 { get; set; } = string.Empty;
        public string Name2 { get; set; } = string.Empty;
        public string Name3 { get; set; } = string.Empty;
        public string Name4 { get; set; } = string.Empty;
        /// <summary>
        /// With Name1..3 = "A","B","C" the result is "A B C". When Name2 is empty or null, the
        /// middle part and its space are skipped, giving "A C".
        /// </summary>
        public string Name {
            get
            {
                if (!string.IsNullOrEmpty(this.Name2))
                {
                    return Name1 + " " + Name2 + " " + Name3;
                }
                else
                {
                    return Name1 + " " + Name3;
                }                
            }
        }
        /// <summary>
        /// Name4 is appended only in the Name2 branch: Name1..4 = "A","","C","D" yields "A C" and
        /// the "D" is dropped.
        /// </summary>
        public string NameFull
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Name2))
                {
                    return Name1 + " " + Name2 + " " + Name3 + " " + Name4;
                }
                else
                {
                    return Name1 + " " + Name3;
                }
            }
        }
        public string NameDescription0 { get { return this.Name1 + " " + this.Name3.ToSafeString(); } }
        public string NameDescription1 { get { return this.Name3.ToSafeString() + " " + this.Name1; } }
        public string NameDescription2 { get { return this.Name1 + " " + this.Name2.ToSafeString() + " " + this.Name3.ToSafeString() + " " + this.Name4.ToSafeString(); } }
        public string NameDescription3 { get { return this.Name3.ToSafeString() + " " + this.Name4.ToSafeString() + "," + this.Name1.ToSafeString() + " " + this.Name2.ToSafeString(); } }
        public string NameDescription4 { get { return this.Name1 + " " + this.Name2.ToSafeString(); } }
        public string TypeDescription { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string OtherInfo
        {
            get
            {
                // Renders Category and PromotionSpecialtyDescription into a fixed labelled text;
                // string.Format writes a null argument as empty text.
                return string.Format("Categoría:{0} - EP:{1}", this.Category, this.PromotionSpecialtyDescription);
            }
        }
        public string Category { get; set; }
        public string PromotionSpecialtyDescription { get; set; }
        /// <summary>
        /// Not computed here; it stays 0 until a caller assigns it.
        /// </summary>
        public double Distance { get; set; }
    }
}
