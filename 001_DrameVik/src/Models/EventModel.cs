/*
 * Represents one scheduled or recorded visit event for list and detail screens. The stored fields
 * come from the event and its customer. Many getters derive state flags from Status, EventType,
 * ERegisterType, EventRegisterType and ReprogramEvent, and the display getters (TextCont,
 * ColorLbl, TextLbl, SeeLbl) read those flags in a fixed priority order. A date counts as set only
 * when its year is after 1900, and date text uses the format in
 * DrameVik.Global.Default.DateFormat. The getters raise no change notifications, so changing
 * Status does not by itself refresh a bound label.
 */
using System;
using System.Collections.Generic;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;

namespace DrameVik.Models
{
    public class EventModel
    {

        
        public bool Desc { get; set; }

        /// <summary>
        /// The first matching flag wins, so the order decides the label. Status PEND with
        /// ReprogramEvent true on a VIRT event gives "Reagen", because PendientReprogramEvent is
        /// checked before VirtualCallEvent. Status PEND without reprogramming on a VIRT event gives
        /// "Virtual", not StatusDescription. Status VFNS on a VIRT event gives "Virt.Real", and an
        /// unrecognized Status on a non-virtual event gives "".
        /// </summary>
        public String TextCont
        {
            get
            {
                if (this.NVisEvent == true)
                {
                    return "N.Vis";
                }
                if (this.RegisteredEvent == true)
                {
                    return this.StatusDescription;
                }
                if (this.ClosedEvent)
                {
                    return "Cerrada";
                }
                if (this.PendientReprogramEvent)
                {
                    return "Reagen";
                }
                if (this.VirtuCallFinishedEvent)
                {
                    return "Virt.Real";
                }
                if (this.VirtualCallEvent)
                {
                    return "Virtual";
                }
                if (this.ProgressEvent)
                {
                    return "Proceso";
                }
                if (this.PendientEvent)
                {
                    return this.StatusDescription;
                }

                return "";

            }
        }


        /// <summary>
        /// Express comes first, then any virtual call gives black, then VAP takes a resource
        /// colour; every other event is white. The colour keys are read from
        /// Application.Current.Resources and cast directly, so those keys must be present and must
        /// hold Color values.
        /// </summary>
        public Color ColorLbl 
        {
            get {
                if (this.ExpressEvent == true)
                {
                    return (Color)Application.Current.Resources["KangarooColor4"];
                }
                if (this.VirtualCallEvent == true)
                {
                    return Color.Black;
                }
                if (this.VapEvent == true)
                {
                    return (Color)Application.Current.Resources["KangarooColor1"];
                }

                if (this.VirtualCallEvent == true && this.PendientReprogramEvent == true )
                {
                    return Color.Black;
                }

                return Color.White;
            }
        }

        /// <summary>
        /// Supplies the VAP label text that TextLbl returns.
        /// </summary>
        public string ver()
        {
            return "VAP";
        }

        /// <summary>
        /// A virtual call is labelled "Virtual" only when it is reprogram-pending or registered. A
        /// plain pending virtual call falls through to the later checks, e.g. it gets "VAP" when
        /// its EventRegisterType is VAP and "" otherwise.
        /// </summary>
        public string TextLbl
        {
            get
            {
                if (this.VirtualCallEvent == true && this.PendientReprogramEvent == true)
                {
                    return "Virtual";
                }
                if (this.VirtualCallEvent == true && this.RegisteredEvent == true)
                {
                    return "Virtual";
                }
                if (this.ExpressEvent == true)
                {
                    return "Express";
                }
                if (this.VapEvent == true)
                {
                    return ver();
                }

                return "";
            }
        }

        public List<CrmConfigModel> CrmConfig { get; set; }

        /// <summary>
        /// True in exactly the cases where TextLbl returns a non-empty label, so the label and its
        /// visibility stay in step; keep the two condition lists matching when either one changes.
        /// </summary>
        public bool SeeLbl
        {
            
            get
            {
                if (this.ExpressEvent == true)
                {
                    return true;
                }
                if (this.VirtualCallEvent == true && this.PendientReprogramEvent == true)
                {
                    return true;
                }
                if (this.VirtualCallEvent == true && this.RegisteredEvent == true)
                {
                    return true;
                }
                if (this.VapEvent == true)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the same conditions as SeeLbl, except that an event matching only the VAP test
        /// reports false.
        /// </summary>
        public bool SeeLbl2
        {

            get
            {
                if (this.ExpressEvent == true)
                {
                    return true;
                }
                if (this.VirtualCallEvent == true && this.PendientReprogramEvent == true)
                {
                    return true;
                }
                if (this.VirtualCallEvent == true && this.RegisteredEvent == true)
                {
                    return true;
                }
                if (this.VapEvent == true)
                {
                    return false;
                }

                return false;
            }
        }


        public string ID { get; set; }

        public string CustomerID { get; set; }

        public string CustomerType { get; set; }

        public string ERegisterType { get; set; }

        public string ContactIn { get; set; }

        public string ERegisterTypeDescription { get; set; }

        public string ContactInDescription { get; set; }

        /// <summary>
        /// Name1 and Name3 joined by one space, the same as CustomerModel.Name.
        /// </summary>
        public string Name
        {
            get
            {
                return Name1 + " " + Name3;
            }
        }


        public string NameFilter { get; set; }

        public string Name1 { get; set; } = string.Empty;

        public string Name2 { get; set; } = string.Empty;

        public string Name3 { get; set; } = string.Empty;

        public string Name4 { get; set; } = string.Empty;

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        /// <summary>
        /// Uses the same three-part join as CustomerModel.LineAddress1; LineAddress2 is stored
        /// separately and is not appended here.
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
        /// A null date, or any year up to 1900, gives an empty string, so 1 January 1900 reads as
        /// no date; later dates use the shared format. ProgramDateDescription2 and
        /// ProgramDateTimeDescription follow the same rule and add hours and minutes in 24-hour
        /// form.
        /// </summary>
        public string ProgramDateDescription
        {
            get
            {
                if (this.ProgramDate != null)
                {
                    if (this.ProgramDate.Value.Year > 1900)
                    {
                        return this.ProgramDate.Value.ToString(DrameVik.Global.Default.DateFormat);
                    }
                }
                return "";

            }
        }

        /// <summary>
        /// Produces the same text as ProgramDateTimeDescription.
        /// </summary>
        public string ProgramDateDescription2
        {
            get
            {
                if (this.ProgramDate != null)
                {
                    if (this.ProgramDate.Value.Year > 1900)
                    {
                        return this.ProgramDate.Value.ToString(DrameVik.Global.Default.DateFormat + " HH:mm");
                    }
                }
                return "";

            }
        }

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

        public string Status { get; set; }

        public string StatusDescription { get; set; }

        public DateTime? ProgramDate { get; set; }

        public EventModel()
        {
        }

        public EventSearchType SearchType { get; set; }

        public DateTime? StartSearchDate { get; set; }

        public DateTime? EndSearchDate { get; set; }

        public string EventType { get; set; }

        public string EventTypeDescription { get; set; }

        public string Objective { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public EventEntryModel EventEntry { get; set; }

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

        /// <summary>
        /// Read by VapEvent and ExpressEvent; it is separate from the ERegisterType string code.
        /// </summary>
        public EventRegisterType EventRegisterType { get; set; }

        public int? CallGoal { get; set; }

        /// <summary>
        /// Gives the same output as CustomerModel.CallGoalDescription: null gives "-", and a value
        /// v gives "F:" followed by v.
        /// </summary>
        public string CallGoalDescription
        {
            get
            {
                if (CallGoal == null)
                {
                    return "-";
                }
                else
                {
                    return "F:" + CallGoal.ToString();
                }
            }
        }

        public string Comments { get; set; }

        public string Objectives { get; set; }

        public string AccompaniedBy { get; set; }

        public int MinutesDuration { get; set; }

        public string MinutesDurationDescription { get; set; }

        public bool AccompaniedByManager { get; set; }

        /// <summary>
        /// Shows "Seleccionado" when the manager flag is set and five dashes otherwise.
        /// </summary>
        public string AccompaniedByManagerDescription
        {
            get
            {
                if (this.AccompaniedByManager)
                {
                    return "Seleccionado";
                }
                return "-----";
            }
        }

        /// <summary>
        /// Not nullable, so an unset value has year 1; the register descriptions below treat it,
        /// like any year up to 1900, as missing.
        /// </summary>
        public DateTime RegisterDate { get; set; }

        public TimeSpan RegisterTime { get; set; }

        /// <summary>
        /// Needs both dates: the register date, prefixed with two spaces, is returned only when
        /// RegisterDate and ProgramDate both have years after 1900. A set RegisterDate without a
        /// program date gives "".
        /// </summary>
        public string RegisterDateDescription
        {
            get
            {
                if (this.RegisterDate.Year > 1900)
                {
                    if (this.ProgramDate != null)
                    {
                        if (this.ProgramDate.Value.Year > 1900)
                        {
                            return "  " + this.RegisterDate.ToString(DrameVik.Global.Default.DateFormat);
                        }
                    }
                }

                return "";
            }
        }


        /// <summary>
        /// Both branches format RegisterDate the same way, so ProgramDate never changes the result
        /// and the text equals RegisterDateTimeDescription2. A register year after 1900 gives the
        /// date plus HH:mm; anything else gives "".
        /// </summary>
        public string RegisterDateTimeDescription
        {
            get
            {
                if (this.RegisterDate.Year > 1900)
                {
                    if (this.ProgramDate != null)
                    {
                        if (this.ProgramDate.Value.Year > 1900)
                        {
                            return this.RegisterDate.ToString(DrameVik.Global.Default.DateFormat + " HH:mm");
                        }
                    }
                }
                if (this.RegisterDate.Year > 1900)
                {
                    return this.RegisterDate.ToString(DrameVik.Global.Default.DateFormat + " HH:mm");
                }
                return "";
            }
        }

        public string RegisterDateTimeDescription2
        {
            get
            {
                if (this.RegisterDate.Year > 1900)
                {
                    return this.RegisterDate.ToString(DrameVik.Global.Default.DateFormat + " HH:mm");
                }
                return "";
            }
        }

        public string ProgramDateTimeDescription
        {
            get
            {
                if (this.ProgramDate != null)
                {
                    if (this.ProgramDate.Value.Year > 1900)
                    {
                        return this.ProgramDate.Value.ToString(DrameVik.Global.Default.DateFormat + " HH:mm");
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Status codes are compared case-sensitively, and only "DONE" counts as registered; a null
        /// or empty Status is not registered. NotRegisteredEvent is the exact negation, so it
        /// reports true for a null Status.
        /// </summary>
        public bool RegisteredEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Status))
                {
                    if (this.Status == "DONE")
                    {
                        return true;

                    }
                    return false;
                }
                return false;
            }
        }

        public bool NotRegisteredEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Status))
                {
                    if (this.Status == "DONE")
                    {
                        return false;

                    }
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// PendientEvent and PendientReprogramEvent split PEND events by ReprogramEvent, so at most
        /// one of them is true; e.g. PEND with ReprogramEvent false sets only PendientEvent.
        /// </summary>
        public bool PendientEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Status))
                {
                    if (this.Status == "PEND")
                    {
                        if (this.ReprogramEvent)
                        {
                            return false;
                        }
                        return true;

                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// ProgressEvent, NVisEvent and ClosedEvent each test one exact code (PROG, NVIS, CLSD).
        /// Status holds only one value, so at most one of these, together with RegisteredEvent, is
        /// true.
        /// </summary>
        public bool ProgressEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Status))
                {
                    if (this.Status == "PROG")
                    {
                        return true;

                    }
                    return false;
                }
                return false;
            }
        }

        public bool NVisEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Status))
                {
                    if (this.Status == "NVIS")
                    {
                        return true;

                    }
                    return false;
                }
                return false;
            }
        }

        public bool ClosedEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Status))
                {
                    if (this.Status == "CLSD")
                    {
                        return true;

                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Compares EventRegisterType only, not EventType; VirtualCallEvent reads the EventType
        /// string "VAP" instead.
        /// </summary>
        public bool VapEvent
        {
            get
            {
                if (this.EventRegisterType == EventRegisterType.VAP)
                {
                    return true;

                }
                return false;
            }
        }

        public bool ExpressEvent
        {
            get
            {
                if (this.EventRegisterType == EventRegisterType.Express)
                {
                    return true;

                }
                return false;
            }
        }

        public bool PendientReprogramEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Status))
                {
                    if (this.Status == "PEND")
                    {
                        if (this.ReprogramEvent)
                        {
                            return true;
                        }
                        return false;

                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Unlike PendientReprogramEvent, any non-empty Status qualifies, so a DONE event with
        /// ReprogramEvent set also raises this flag; an empty Status never does.
        /// </summary>
        public bool ReprogramEventicon
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Status))
                {
                    
                        if (this.ReprogramEvent)
                        {
                            return true;
                        }
                        return false;
                }
                return false;
            }
        }

        /// <summary>
        /// These name layouts match the CustomerModel getters of the same names.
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
                return Extend.ToSafeString(Name3)+" "+ Name1;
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
                return Extend.ToSafeString(Name3)+" "+Extend.ToSafeString(Name4) +","+ Extend.ToSafeString(Name1) + " " + Extend.ToSafeString(Name2);
            }
        }

	    public string NameDescription4
        {
            get
            {
                return Name1 + " " + Extend.ToSafeString(Name2);
            }
        }


	    public byte[] Signature { get; set; }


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

        public EventSearchStatus EventSearchStatus { get; set; }

        public UserCatalogInfo SelectedSortTypeItem { get; set; }
        public string AddressId { get; set; }
        public string PromotionalSpecitalty { get; set; }

        

        public string NotRegisterReason { get; set; }

        public string NotRegisterComment { get; set; }

        public string NotRegisterCommentDescription { get; set; }

        public bool ContactEvent { get; set; }

        /// <summary>
        /// Plain flag that feeds PendientEvent, PendientReprogramEvent and ReprogramEventicon.
        /// </summary>
        public bool ReprogramEvent { get; set; }

        public string Comment2 { get; set; }
        public string Objective2 { get; set; }
        public string Cp { get; set; }
        public string Brick { get; set; }
        public int? NumVisit { get; set; }
        public string LastEventDatetime { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Municipality { get; set; }
        public bool ActiveToDo { get; set; }

        public bool? WithoutInventory { get; set; }
        public bool? WithoutSignature { get; set; }
        
        public bool ActiveCheckIn { get; set; }
        /// <summary>
        /// ActiveToDo takes precedence here: both flags true give 1, whereas
        /// CustomerModel.ActiveMode gives 3 for the same pair.
        /// </summary>
        public int ActiveMode
        {
            get
            {
                    if (ActiveToDo == true)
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

        /// <summary>
        /// An event is virtual when EventType is VIRT, or when EventType is VAP and ERegisterType
        /// is VIRT; any other EventType, including null or empty, is not. The two getters below add
        /// a Status test to this same rule.
        /// </summary>
        public bool VirtualCallEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.EventType))
                {
                    if (this.EventType == "VIRT")
                    {
                        return true;
                    }
                    if (this.EventType == "VAP")
                    {
                        if (this.ERegisterType == "VIRT")
                        {
                            return true;
                        }
                    }
                    return false;

                }
                return false;
            }
        }

        /// <summary>
        /// Adds Status PEND to the virtual rule without looking at ReprogramEvent, so a
        /// reprogram-pending virtual call is included as well.
        /// </summary>
        public bool VirtualCallEventAndPendient
        {
            get
            {
                if (!String.IsNullOrEmpty(this.EventType))
                {
                    if (this.EventType == "VIRT" && this.Status == "PEND")
                    {
                        return true;
                    }
                    if (this.EventType == "VAP")
                    {
                        if (this.ERegisterType == "VIRT" && this.Status == "PEND")
                        {
                            return true;
                        }
                    }
                    return false;

                }
                return false;
            }
        }
        
        /// <summary>
        /// Adds Status VFNS to the virtual rule; e.g. EventType VAP with ERegisterType VIRT and
        /// Status VFNS gives true, while the same with any other ERegisterType gives false.
        /// </summary>
        public bool VirtuCallFinishedEvent
        {
            get
            {
                if (!String.IsNullOrEmpty(this.EventType))
                {
                    if (this.Status == "VFNS" && this.EventType == "VIRT")
                    {
                        return true;
                    }
                    if (this.Status == "VFNS" && this.EventType == "VAP")
                    {
                        if (this.ERegisterType == "VIRT")
                        {
                            return true;
                        }
                    }
                    return false; 

                }
                return false;
            }
        }


        public bool ?WithoutSamples { get; set; }

        public bool ?SendMail { get; set; }
        
        

    }
}
