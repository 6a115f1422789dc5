/*
 * Builds event and census data for the event screens from a Realm database. The first helper sets
 * an entry's register date from an event's UTC or plain value. GetEventModelByModel joins
 * customer, territory, address, geography and catalog records into a new pending event model. The
 * census methods load promotional census details, either for one customer or for the census still
 * running for a customer type. CensoList and Registro_Censo both write the shared Id field with
 * the census they pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.ViewModels;
using Realms;
using Syncfusion.SfDataGrid.XForms;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        /// <summary>
        /// Holds the promotional census id chosen by the most recent CensoList or Registro_Censo
        /// call; each call resets it to null first, so its value only reflects the last call.
        /// </summary>
        public string Id;

        /// <summary>
        /// Sets the register event date utc.
        /// </summary>
        /// <param name="eventInfo">Event information.</param>
        /// <param name="ev">Ev.</param>
        void SetRegisterDateUtc(KEvent eventInfo, EventEntryModel ev)
        {
            // A null TimeZoneHour is handled the same as a zone equal to the device's
            // LocalZoneHour, so only a known, different zone takes the offset branch.
            if(eventInfo.TimeZoneHour != null && eventInfo.TimeZoneHour != Global.Default.LocalZoneHour)
            {
                if (eventInfo.UtcRegisterDatetime != null)
                {
                    // The stored UTC value is shifted by the event's own hour offset rather than
                    // the device's, so the shown time follows the zone the event was registered
                    // in.
                    ev.RegisterDateTime = eventInfo.UtcRegisterDatetime.ToSafeDateTimeCalculatingByOffset(eventInfo.TimeZoneHour.Value).Value;
                }
                else
                {
                    // Without a UTC value, both branches fall back to parsing the plain
                    // RegisterDatetime, so the zone check only matters when UTC is present.
                    ev.RegisterDateTime = eventInfo.RegisterDatetime.ToSafeDateTime4();
                } 
            }
            else
            {
                if (eventInfo.UtcRegisterDatetime != null)
                {
                    // In the same-zone case the UTC value is converted with ToSafeDateTimeFromUtc
                    // instead of an explicit offset.
                    ev.RegisterDateTime = eventInfo.UtcRegisterDatetime.Value.ToSafeDateTimeFromUtc();
                }
                else
                {
                    ev.RegisterDateTime = eventInfo.RegisterDatetime.ToSafeDateTime4();
                }
            }
        }

        /// <summary>
        /// Geta the event model by model.
        /// </summary>
        /// <returns>The event model by model.</returns>
        /// <param name="eventInfo">Event information.</param>
        public EventModel GetEventModelByModel(EventModelSession eventInfo)
        {
            // Stays null until every lookup succeeds; the catch below turns any failure into a
            // null return.
            EventModel eventModel = null;

            try
            {
                // If no customer matches, or more than one does, the next line or SingleOrDefault
                // throws and the method returns null.
                var customer = _realm.All<KCustomer>().Where(w => w.CustomerId == eventInfo.CustomerId).SingleOrDefault();
                string CustomerType = customer.CustomerType;
                // The territory row is the one for this customer in the session's territory; it
                // supplies the call address, the promotion specialty, the call goal and the
                // category used later.
                var territory = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == customer.CustomerId && s.TerritoryId == Global.Default.Sesion.TerritoryID).SingleOrDefault();
                string AdressId = territory.CallAddressId;
                string PromotionSpecialty = territory.PromotionSpecialty;
                var addresses = _realm.All<KAddress>();
                var pharmacies = _realm.All<KPharmacy>();
                var institutions = _realm.All<KInstitution>();
                var distributors = _realm.All<KDistributor>();
                var geografyareas = _realm.All<KGeographyArea>();

                var lstCatalogs = GetUserCatalogs("ESMX");

                var lstPromotionalSpec = new List<UserCatalogInfo>();
                var lstTypes = new List<UserCatalogInfo>();

                var lstEventCatalogs = GetSystemCatalogs("ESMX");
                var lstStatus = new List<SystemCatalogInfo>();
                var lstEventType = new List<SystemCatalogInfo>();

                // Status and event type entries both come from the same system catalog list, split
                // by CatalogRole.
                lstStatus = lstEventCatalogs.Where(d => d.CatalogRole == "event_status").ToList();
                lstEventType = lstEventCatalogs.Where(d => d.CatalogRole == "event_type").ToList();

                //user catalog

				switch (customer.CustomerType)
				{
					// Every branch builds the promotional specialty list the same way; only the
					// type list differs, filtered by pharmacy, institution, distributor or
					// customer_specialties role. The INST branch does not filter its type list by
					// CustomerType.
					case "PHAR":
                        //codigo de especialidad promocional
                        lstPromotionalSpec = lstCatalogs.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        //codigo de pharmacy type
                        lstTypes = lstCatalogs.Where(d => d.CatalogRole == "pharmacy_type" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
						break;

					case "INST":
                        //codigo de especialidad promocional
                        lstPromotionalSpec = lstCatalogs.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        //codigo de insntitution type
                        lstTypes = lstCatalogs.Where(d => d.CatalogRole == "institution_type").ToList();
						break;

					case "DIST":
                        //codigo de especialidad promocional
                        lstPromotionalSpec = lstCatalogs.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        //codigo de distributor type
                        lstTypes = lstCatalogs.Where(d => d.CatalogRole == "distributor_type" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
						break;

					default:
                        //codigo de especialidad promocional
                        lstPromotionalSpec = lstCatalogs.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        //codigo de physician type
                        lstTypes = lstCatalogs.Where(d => d.CatalogRole == "customer_specialties" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
						break;

				}
                   
				
                string PromotionalSpecialty = string.Empty;
                string Type = string.Empty;


                string StatusDescription = string.Empty;
                string TypeDescription = string.Empty;

                //codigo de status
                var compareStatus = lstStatus.Where(d => d.Code == "PEND").Take(1).SingleOrDefault();
                // Take(1) before SingleOrDefault returns the first PEND entry or null, so
                // duplicate codes never throw here; a missing entry leaves an empty description.
                StatusDescription = compareStatus != null ? compareStatus.Description : String.Empty;

                //codigo de event type
                var compareEventType = lstEventType.Where(d => d.Code == "VAP").Take(1).SingleOrDefault();
                TypeDescription = compareEventType != null ? compareEventType.Description : String.Empty;


                KGeographyArea geografyarea = null;
                // The address comes from the territory's CallAddressId; the geography area is
                // looked up only when the address exists and has a ZoneId, otherwise LineAddress2
                // ends up empty.
                var addressInfo = addresses.Where(s => s.AddressId == AdressId).SingleOrDefault();

                if (addressInfo != null)
                {
                    if (addressInfo.ZoneId != null)
                    {
                        geografyarea = geografyareas.Where(s => s.GeographyAreaId == addressInfo.ZoneId).SingleOrDefault();
                    }
                }

                // Each customer type needs its own subtype record (pharmacy, institution or
                // distributor) before any description is resolved; if that record is missing, both
                // Type1 and Type2 stay empty.
                switch (customer.CustomerType)
                {
                    case "PHAR":
						var phInfo = pharmacies.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                        if (phInfo != null)
                        {

                            // Example: territory PromotionSpecialty "C1" and a catalog entry with
                            // Code "C1" and Description "Cardio" give PromotionalSpecialty
                            // "Cardio".
                            var lstPH = lstPromotionalSpec.Where(s => s.Code == PromotionSpecialty).Take(1).SingleOrDefault();
                            PromotionalSpecialty = lstPH != null ? lstPH.Description : string.Empty;

                            // The type code comes from the subtype record, here PharmacyType, and
                            // is matched against the type list built in the first switch.
                            var lstPH2 = lstTypes.Where(s => s.Code == phInfo.PharmacyType).Take(1).SingleOrDefault();
                            Type = lstPH2 != null ? lstPH2.Description : string.Empty;
                        }    
                        break;
                    case "INST":
                        var InstInfo = institutions.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                        if (InstInfo != null)
                        {
                            var lstInst = lstPromotionalSpec.Where(s => s.Code == PromotionSpecialty).Take(1).SingleOrDefault();
                            PromotionalSpecialty = lstInst != null ? lstInst.Description : string.Empty;

                            var lstInst2 = lstTypes.Where(s => s.Code == InstInfo.InstitutionType).Take(1).SingleOrDefault();
                            Type = lstInst2 != null ? lstInst2.Description : string.Empty;
                        }  
                        break;
                    case "DIST":
						var DistInfo = distributors.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                        if (DistInfo != null)
                        {
                            var lstDist = lstPromotionalSpec.Where(s => s.Code == PromotionSpecialty).Take(1).SingleOrDefault();
                            PromotionalSpecialty = lstDist != null ? lstDist.Description : string.Empty;

                            var lstDist2 = lstTypes.Where(s => s.Code == DistInfo.DistributorType).Take(1).SingleOrDefault();
                            Type = lstDist2 != null ? lstDist2.Description : string.Empty;
                        }   
                        break;
                    default:

						// Other customer types take their type code from customer.Specialty1; the
						// inner catch swallows errors so the model is still built with whatever
						// descriptions were set.
						try
						{
							var lstPromotionaldesc = lstPromotionalSpec.Where(s => s.Code == PromotionSpecialty).Take(1).SingleOrDefault();
							PromotionalSpecialty = lstPromotionaldesc != null ? lstPromotionaldesc.Description : string.Empty;

							var lstspecialtytype = lstTypes.Where(s => s.Code == customer.Specialty1).Take(1).SingleOrDefault();
							Type = lstspecialtytype != null ? lstspecialtytype.Description : string.Empty;
						}
						catch { }

                        break;
                }



                // The event is always created as a pending VAP visit that is not reprogrammed.
                // Category falls back to "-" when the territory has none, and address lines fall
                // back to empty strings.
                EventRegisterType eventRegisterType = EventRegisterType.VAP;
                eventModel = new EventModel { ID = eventInfo.EventId, Name1 = customer.Name1, Name2 = customer.Name2, Name3 = customer.Name3, Name4 = customer.Name4, 
                                              CustomerID = customer.CustomerId, CallGoal = territory.CallGoal, Category = (!string.IsNullOrEmpty(territory.CurrentCategory)) ? territory.CurrentCategory : "-",
                                              Address1 = addressInfo != null ? addressInfo.Line1Address : "", Address2 = addressInfo != null ? addressInfo.Line2Address : "", Address3 = addressInfo != null ? addressInfo.Line3Address : "",
                                              LineAddress2 = geografyarea != null ? geografyarea.Description : "",
                                              Type1 = PromotionalSpecialty, Type2 = Type, Status = "PEND", EventType = "VAP", CustomerType = customer.CustomerType, StatusDescription = StatusDescription, EventTypeDescription = TypeDescription,
                                              ReprogramEvent = false, EventRegisterType = eventRegisterType, WithoutInventory = eventInfo.WithoutInventory, WithoutSignature = eventInfo.WithoutSignature, ERegisterType = "VAP", WithoutSamples = eventInfo.WithoutSamples, AddressId = AdressId, PromotionalSpecitalty = PromotionSpecialty, RegisterDate = eventInfo.EventRegisterDate};
                                              
                                              
            }
            catch
            {
                // Any exception, including a missing customer or territory, is reported to callers
                // only as a null model.
                return null;
            }

            return eventModel;
        }

        /// <summary>
        /// Gets the evento censo by customer.
        /// </summary>
        /// <returns>The evento censo by customer.</returns>
        /// <param name="CustomerId">Customer identifier.</param>
        public List<EventCensoModel> GetEventCensoByCustomer(string CustomerId)
        {
            List<EventCensoModel> CensoSelected = new List<EventCensoModel>();

            // Each census record of the customer carries one ContactType, which selects matching
            // rows from that census's details.
            var RegistroCenso = _realm.All<KCustomerPromotionalCensus>().Where(s => s.CustomerId == CustomerId).ToList();

            foreach (var RegistroCensos in RegistroCenso)
            {
                string RegistroTipo = "";
                string CensoTipo = "";


                RegistroTipo = RegistroCensos.ContactType;

                var Censo = _realm.All<KPromotionalCensusDetail>().Where(s => s.PromotionalCensusId == RegistroCensos.PromotionalCensusId).ToList();
                if (Censo != null && Censo.Count > 0)
                {
                    foreach (var Censos in Censo)
                    {
                        CensoTipo = Censos.ContactType;
                        // Example: a record with ContactType "A" against details typed "A" and "B"
                        // adds only the "A" detail's description. Several records for one census
                        // can add the same description more than once.
                        if (RegistroTipo == CensoTipo)
                        {
                            CensoSelected.Add(new EventCensoModel()
                            {
                                ContactTypeDescription = Censos.ContactTypeDescription
                            });
                        }
                    }
                }
            }
            return CensoSelected;
        }


        /// <summary>
        /// Gets the census list of the customer type.
        /// </summary>
        /// <returns>The census list.</returns>
        /// <param name="CustomerType">Customer type.</param>
        public List<EventCensoModel> CensoList(String CustomerType)
        {
            List<EventCensoModel> CensoSelected = new List<EventCensoModel>();

            //OBTIENE EL CENSO

            var Censos = _realm.All<KPromotionalCensus>().Where(s => s.CustomerType == CustomerType).ToList();

            // The current local time, as an offset value, is compared against each census EndDate.
            DateTimeOffset dateoffsetHoy = DateTime.Now.ToTimeOffset();
            Id = null;


            foreach (var censoItem in Censos)
            {

                // Every census whose EndDate is still on or after now overwrites Id, so the last
                // qualifying one in query order wins. If none qualifies, Id stays null.
                if (dateoffsetHoy <= censoItem.EndDate)
                {
                    Id = censoItem.PromotionalCensusId;
                }

            }

            // Only descriptions of the chosen census's details are returned; the result is empty
            // when no details match Id.
            var Censo = _realm.All<KPromotionalCensusDetail>().Where(s => s.PromotionalCensusId == Id).ToList();
            foreach (var CensoDetalle in Censo)
            {
                CensoSelected.Add(new EventCensoModel()
                {
                    ContactTypeDescription = CensoDetalle.ContactTypeDescription


                });

            }
            return CensoSelected;
        }


        /// <summary>
        /// Registros the censo.
        /// </summary>
        /// <returns>The censo.</returns>
        /// <param name="CustomerType">Customer type.</param>
        /// <param name="CustomerId">Customer identifier.</param>
        /// <param name="Registro">Registro.</param>
        public List<EventCensoModelRegistro> Registro_Censo(string CustomerType, string CustomerId, List<EventCensoModel> Registro)
        {

            List<EventCensoModelRegistro> CensoSelected = new List<EventCensoModelRegistro>();


            //OBTIENE EL CENSO
            var Censos = _realm.All<KPromotionalCensus>().Where(s => s.CustomerType == CustomerType).ToList();

            DateTimeOffset dateoffsetHoy = DateTime.Now.ToTimeOffset();
            // Shares the census selection rule of CensoList: the last census, in query order,
            // whose EndDate has not passed.
            Id = null;


            

            foreach (var censoItem in Censos)
            {
					
                if ( dateoffsetHoy <= censoItem.EndDate )
                {
                    Id = censoItem.PromotionalCensusId;
                }

            } 

            var Censo = _realm.All<KPromotionalCensusDetail>().Where(s => s.PromotionalCensusId == Id).ToList();
            foreach (var CensoDetalle in Censo)
            {
                // Each detail of the chosen census is paired with every description the caller
                // passed in Registro.
                foreach (var Registros in Registro)
                {
                    
                    string RegistroTipo = "";
                    string CensoTipo = "";


                    RegistroTipo = CensoDetalle.ContactType;
                    // Looks up details of the same census whose description equals the caller's
                    // entry; a description missing from the census adds nothing.
                    var RegistroCenso = _realm.All<KPromotionalCensusDetail>().Where(s => s.ContactTypeDescription == Registros.ContactTypeDescription && s.PromotionalCensusId == Id).ToList();
                    if (RegistroCenso != null && RegistroCenso.Count > 0)
                    {
                        foreach (var RegistroCensos in RegistroCenso)
                        {
                            
                            CensoTipo = RegistroCensos.ContactType;
                            // A match is kept only if its ContactType equals that of the outer
                            // detail. Example: details D1 (type A, "X") and D2 (type B, "Y") with
                            // Registro ["X"]: the D1 pass adds D1, and the D2 pass adds nothing.
                            if (RegistroTipo == CensoTipo)
                            {
                                CensoSelected.Add(new EventCensoModelRegistro()
                                {
                                    CustomerId = CustomerId,
                                    PromotionalCensusDetailId = RegistroCensos.PromotionalCensusDetailId,
                                    PromotionalCensusId = RegistroCensos.PromotionalCensusId,
                                    ContactType = RegistroCensos.ContactType,
                                    ContactTypeDescription = RegistroCensos.ContactTypeDescription
                                }); 
                            }
                        }
                    }

                }
            }

            // Each kept row carries the caller's CustomerId plus the detail and census ids. A
            // description repeated in Registro produces repeated rows.
            return CensoSelected;
        }
    }
}
