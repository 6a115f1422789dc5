/*
 * Describes one customer for display and search: stored name, address, type, birth and flag
 * fields, plus getters that build display text and image file names from them. It inherits the
 * product, sample and quantity members of EventSampleModel, so construction first runs those base
 * constructors (Quantity and Available 0, ItWasModified false) before this class sets its own
 * defaults. The computed getters keep no state and raise no change notifications, so a bound view
 * sees new values only when it reads them again.
 */
using System;
using System.Collections.ObjectModel;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;
using System.ComponentModel;
namespace DrameVik.Models
{
    public class CustomerModel : EventSampleModel, INotifyPropertyChanged
    {
        public bool validate { get; set; }

        public string message { get; set; }

        public bool? posibleduplicated { get; set; }

        public DateTime? LastEventDate { get; set; }

        public bool Desc { get; set; }

        public string CustomerType { get; set; }

        /// <summary>
        /// Joins Name1 and Name3 with one space; an empty Name3 leaves a trailing space, e.g. "Ana"
        /// and "" give "Ana ".
        /// </summary>
        public string Name
        {
            get
            {
                return Name1 + " " + Name3;
            }
        }

        /// <summary>
        /// The name parts start as empty strings rather than null, so the joining getters below
        /// start from empty text unless a caller assigns null.
        /// </summary>
        public string Name1 { get; set; } = string.Empty;

        public string NameSearch { get; set; } = string.Empty;

        public string NameSearch2 { get; set; } = string.Empty;

        public string Name2 { get; set; } = string.Empty;

        public string Name3 { get; set; } = string.Empty;

        public string Name4 { get; set; } = string.Empty;

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        /// <summary>
        /// Joins only the first three address parts with single spaces; a null part concatenates as
        /// empty and leaves a doubled space, e.g. "Av 5", null, "Centro" gives "Av 5  Centro".
        /// </summary>
        public string LineAddress1
        {
            get
            {
                return Address1 + " " + Address2 + " " + Address3;
            }
        }

        public string LineAddress2 { get; set; }

        /// <summary>
        /// Adds LineAddress2, passed through Extend.ToSafeString, after one space.
        /// </summary>
        public string LineAddressFull
        {
            get
            {
                return LineAddress1 + " " + Extend.ToSafeString(LineAddress2);
            }
        }

        /// <summary>
        /// Type1 and Type2 joined by a slash; with both left at their empty defaults the result is
        /// just "/".
        /// </summary>
        public string Type
        {
            get
            {
                return Type1 + "/" + Type2;
            }
        }

        public string Type1 { get; set; } = string.Empty;

        public string Type2 { get; set; } = string.Empty;

        public string Category { get; set; }

        public int? CallGoal { get; set; }

        /// <summary>
        /// No goal gives "-"; otherwise the value follows "F:", e.g. CallGoal 4 gives "F:4".
        /// </summary>
        public string CallGoalDescription
        {
            get
            {
                if (!CallGoal.HasValue)
                {
                    return "-";
                }
                else
                {
                    return "F:" + CallGoal.ToString();
                }
            }
        }


        public string Status { get; set; }

        /// <summary>
        /// Declared nullable but starts at false, so it is null only if a caller sets it so.
        /// </summary>
        public bool? Sindireccion { get; set; } = false;
        
        public string StarsImage { get; set; }

        /// <summary>
        /// Runs after the EventSampleModel constructor; FechaNacd starts at 1 January 1900 instead
        /// of null, and StarsImage starts with a fixed image name.
        /// </summary>
        public CustomerModel()
        {
            StarsImage = "img_estrellas3.png";
            FechaNacd =new DateTime(1900, 1, 1);
        }
        
        public DateTime? StartSearchDate { get; set; }

        public DateTime? EndSearchDate { get; set; }

        public string Phone { get; set; }

        public string Notes { get; set; }

        public string Subespecialidad { get; set; }

        public string Especialidad { get; set; }

        public string EstiloSocial { get; set; }

        public string Marketing { get; set; }

        public string Email { get; set; }

        public int? BirthDay { get; set; }

        public int? BirthMonth { get; set; }

        public int? BirthYear { get; set; }

        public DateTime? FechaNacd { get; set; }

        public string CedProfesional { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public string Flag1 { get; set; }
        public string Flag2 { get; set; }
        public string Flag3 { get; set; }
        public string Flag4 { get; set; }
        public string Flag5 { get; set; }
        public string Flag6 { get; set; }
        public string Flag7 { get; set; }
        public string Flag8 { get; set; }
        public string Flag9 { get; set; }
        public string Flag10 { get; set; }

        public string NFlag1 { get; set; }
        public string NFlag2 { get; set; }
        public string NFlag3 { get; set; }
        public string NFlag4 { get; set; }
        public string NFlag5 { get; set; }
        public string NFlag6 { get; set; }
        public string NFlag7 { get; set; }
        public string NFlag8 { get; set; }
        public string NFlag9 { get; set; }
        public string NFlag10 { get; set; }

        public string NameFilter { get; set; }

        public ObservableCollection<CustomerParameterModel> CustomerParametersModel { get; set; }

        /// <summary>
        /// Built from the separate day, month and year fields, not from FechaNacd; numbers are not
        /// padded and a null part becomes empty, e.g. 7, 3, 1985 gives "7-3-1985" and all null
        /// gives "--".
        /// </summary>
        public string FechaNac
        {
            get
            {
                return BirthDay.ToString() + "-" + BirthMonth.ToString()  + "-" + BirthYear.ToString();
            }
        }

        /// <summary>
        /// Maps the five known type codes to image file names with a case-sensitive match; any
        /// other code, including null, gives an empty string.
        /// </summary>
        public string CustomerImage
        {
            get
            {
                switch (this.CustomerType)
                {
                    case "DCTR": return "dctr.png";
                    case "PHAR": return "phar.png";
                    case "INST": return "inst.png";
                    case "NPRE": return "npre.png";
                    case "DIST": return "dist.png";
                    default: return "";
                }
            }
        }

        public string RSocial { get; set; }

        public string Url { get; set; }

        public string Rfc { get; set; }

        public string TypeDescription { get; set; }

        public string SubTypeDescription { get; set; }

        public string Company { get; set; }

        public string PromoSpecialty { get; set; }

        public string Gender { get; set; }

        public string GenderDescription { get; set; }

        public string Prefix { get; set; }

        public string SocialStyle { get; set; }

        public string PharmaInstType { get; set; }

        public string PharmaInstSubtype { get; set; }

        public string StatusDescription { get; set; }

        public string AddressId { get; set; }

        /// <summary>
        /// These name layouts differ only in the order of the parts and in which parts pass through
        /// Extend.ToSafeString; NameDescription3 puts Name3 and Name4 first and separates them from
        /// Name1 and Name2 with a comma.
        /// </summary>
        public string NameDescription0
        {
            get
            {
                return Name1 + " " + Extend.ToSafeString(Name3);
            }
        }

        public string NameDescription1
        {
            get
            {
                return Extend.ToSafeString(Name3) + " " + Name1;
            }
        }

        public string NameDescription2
        {
            get
            {
                return Name1 + " " + Extend.ToSafeString(Name2) + " " + Extend.ToSafeString(Name3) + " " + Extend.ToSafeString(Name4);
            }
        }

        public string NameDescription3
        {
            get
            {
                return Extend.ToSafeString(Name3) + " " + Extend.ToSafeString(Name4) + "," + Extend.ToSafeString(Name1) + " " + Extend.ToSafeString(Name2);
            }
        }

        public string NameDescription4
        {
            get
            {
                return  Name1 + " " + Extend.ToSafeString(Name2);
            }
        }

        /// <summary>
        /// True only for the DCTR and NPRE codes; IsAEntity is its exact negation, so a null or
        /// unknown CustomerType counts as an entity.
        /// </summary>
        public bool IsAPerson
        {
            get
            {
                return CustomerType == "DCTR" || CustomerType == "NPRE";
            }
        }

        public bool IsAEntity
        {
            get
            {
                return !(CustomerType == "DCTR") && !(CustomerType == "NPRE");

            }
        }

        public bool Sequence1 { get; set; }
        public bool Sequence2 { get; set; }
        public bool Sequence3 { get; set; }

        /// <summary>
        /// Each of the eight combinations of the three flags has its own branch, so one of s1.png
        /// to s8.png is always returned; e.g. only Sequence1 true gives s7.png, and only Sequence3
        /// true gives s4.png.
        /// </summary>
        public string SequenceImage
        {
            get
            {
                var image = "";
                if (Sequence1 == false && Sequence2 == false && Sequence3 == false)
                {
                    image = "s1.png";
                }
                else if (Sequence1 == true && Sequence2 == true && Sequence3 == true)
                {
                    image = "s2.png";
                }
                else if (Sequence1 == false && Sequence2 == true && Sequence3 == true)
                {
                    image = "s3.png";
                }
                else if (Sequence1 == false && Sequence2 == false && Sequence3 == true)
                {
                    image = "s4.png";
                }
                else if (Sequence1 == false && Sequence2 == true && Sequence3 == false)
                {
                    image = "s5.png";
                }
                else if (Sequence1 == true && Sequence2 == true && Sequence3 == false)
                {
                    image = "s6.png";
                }
                else if (Sequence1 == true && Sequence2 == false && Sequence3 == false)
                {
                    image = "s7.png";
                }
                else if (Sequence1 == true && Sequence2 == false && Sequence3 == true)
                {
                    image = "s8.png";
                }

                return image;
            }
        }

        public string License2 { get; set; }
        public string License3 { get; set; }
        public DateTime PlanInCalendarDay { get; set; }
        
        public string CustomerPlanId { get; set; }
        public string Cp { get; set; }
        public string Brick { get; set; }
        public int TerritoryId { get; set; }
        
        public bool? WithoutPlan { get; set; }
        
        public bool? PlanCC { get; set; }
        public bool? WithoutPlanCC { get; set; }

        public string State { get; set; }
        public string City { get; set; }
        public string Municipality { get; set; }
        
        public bool? SinDireccionSi { get; set; }
        public bool? SinDireccionNo { get; set; }

        public string zone { get; set; }
        
        public bool ActiveToDo { get; set; }
        

        public bool ActiveCheckIn { get; set; }
        

        /// <summary>
        /// Works like a two-bit value where ActiveToDo adds 1 and ActiveCheckIn adds 2: both true
        /// gives 3 and neither gives 0. EventModel.ActiveMode differs and never returns 3.
        /// </summary>
        public int ActiveMode
        {
            get
            {
                
                    if (ActiveToDo == true && ActiveCheckIn == true)
                    {
                        return 3;
                    }
                    else if (ActiveToDo == true)
                    {
                        return 1;
                    }
                    else if (ActiveCheckIn == true)
                    {
                        return 2;
                    }
                    else
                    {
                        return 0;
                    }
                
            }
        }
        
        public bool? VirtualCall { get; set; }
        public bool CustomerVirtualCall { get; set; }
    }
}
