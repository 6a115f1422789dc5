/*
 * Reduces a customer aggregate to a SafeCustomerEntry that holds only the identifiers of its child
 * records, and declares plain data carriers for customer search rows, sync-log batches, events,
 * note clarifications and GPS batches. The extension reads each child collection of a
 * CustomerEntry in turn and writes the matching list of id strings, so the result keeps the
 * structure but none of the child records' other fields. Several entry classes pair one record
 * with a KEntitySyncLog, so a change and its sync log travel as one object.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace DrameVik.Models
{
    public static class ExtendCustomerEntry
    {
        /// <summary>
        /// Builds a fresh entry field by field. Each populated child collection becomes a list of
        /// its ids in the same order, with duplicates kept. For example, two addresses with
        /// AddressId "A1" and "A2" give AddessInfo ["A1", "A2"]. A null model throws on the first
        /// property read, because an extension method can be called on a null reference.
        /// </summary>
        public static SafeCustomerEntry ToSafeCustomerEntry(this CustomerEntry model)
        {
            SafeCustomerEntry entry = new SafeCustomerEntry();
            // CustomerId is copied only when CustomerInfo is present; otherwise it keeps whatever
            // default SafeCustomerEntry gives it.
            if (model.CustomerInfo != null)
            {
                entry.CustomerId = model.CustomerInfo.CustomerId;
            }
            // The Count > 0 test means an empty source list creates no target list, so empty and
            // missing collections produce the same result.
            if (model.AddessInfo != null && model.AddessInfo.Count > 0)
            {
                entry.AddessInfo = new List<string>();
                foreach (KAddress addess in model.AddessInfo)
                {
                    // A null element in the source list throws here when its id is read. A null id
                    // is added as null.
                    entry.AddessInfo.Add(addess.AddressId);
                }
            }
            if (model.PhonesInfo != null && model.PhonesInfo.Count > 0)
            {
                entry.PhonesInfo = new List<string>();
                foreach (KPhone phone in model.PhonesInfo)
                {
                    entry.PhonesInfo.Add(phone.PhoneId);
                }
            }
            if (model.CustomerCallPlansInfo != null && model.CustomerCallPlansInfo.Count > 0)
            {
                entry.CustomerCallPlansInfo = new List<string>();
                foreach (KCustomerCallPlan callplan in model.CustomerCallPlansInfo)
                {
                    entry.CustomerCallPlansInfo.Add(callplan.CustomerCallPlanId);
                }
            }
            if (model.CustomerParameterValuesInfo != null && model.CustomerParameterValuesInfo.Count > 0)
            {
                entry.CustomerParameterValuesInfo = new List<string>();
                foreach (KCustomerParameterValue parameterValue in model.CustomerParameterValuesInfo)
                {
                    entry.CustomerParameterValuesInfo.Add(parameterValue.CustomerParameterValueId);
                }
            }
            if (model.CustomerRelationsInfo != null && model.CustomerRelationsInfo.Count > 0)
            {
                entry.CustomerRelationsInfo = new List<string>();
                foreach (KCustomerRelation customerRelation in model.CustomerRelationsInfo)
                {
                    entry.CustomerRelationsInfo.Add(customerRelation.CustomerRelationId);
                }
            }
            if (model.CustomerSchedulesInfo != null && model.CustomerSchedulesInfo.Count > 0)
            {
                entry.CustomerSchedulesInfo = new List<string>();
                foreach (KCustomerSchedule customerSchedule in model.CustomerSchedulesInfo)
                {
                    entry.CustomerSchedulesInfo.Add(customerSchedule.CustomerScheduleId);
                }
            }
            if (model.CustomerNoteInfo != null && model.CustomerNoteInfo.Count > 0)
            {
                entry.CustomerNoteInfo = new List<string>();
                foreach (KCustomerNote customerNote in model.CustomerNoteInfo)
                {
                    entry.CustomerNoteInfo.Add(customerNote.CustomerNoteId);
                }
            }
            if (model.ValidationInfo != null && model.ValidationInfo.Count > 0)
            {
                entry.ValidationInfo = new List<string>();
                foreach (KValidationEvent validation in model.ValidationInfo)
                {
                    entry.ValidationInfo.Add(validation.ValidationEventId);
                }
            }
            if (model.CustomerPoliticalMapInfo != null && model.CustomerPoliticalMapInfo.Count > 0)
            {
                entry.CustomerPoliticalMapInfo = new List<string>();
                foreach (KCustomerPoliticalMap politicalMap in model.CustomerPoliticalMapInfo)
                {
                    entry.CustomerPoliticalMapInfo.Add(politicalMap.CustomerPoliticalMapId);
                }
            }

            // Properties that had no matching source data are never assigned, so callers must
            // handle them being unset.
            return entry;
        }
    }
    /// <summary>
    /// Flat row for one customer search hit, mixing ids and display text such as
    /// SpecialtyDescription and TerritoryDescription.
    /// </summary>
    public class CustomerSearchEntryModel
    {
        public string CustomerId { get; set; }

        public string CustomerType { get; set; }

        public string Specialty { get; set; }

        public string Name1 { get; set; }

        public string Name2 { get; set; }

        public string Name3 { get; set; }

        public string Name4 { get; set; }

        public string CityDescription { get; set; }

        public string Calle { get; set; }

        public string Numero { get; set; }

        public string Interior { get; set; }

        public string SpecialtyDescription { get; set; }

        public string License { get; set; }

        /// <summary>
        /// Non-nullable, so a row without a territory reads 0 rather than null.
        /// </summary>
        public int TerritoryId { get; set; }

        public string TerritoryDescription { get; set; }

        public string CustomerName { get; set; }
    }

    /// <summary>
    /// Repeats every property of CustomerSearchEntryModel and adds Validate and Message. Nothing
    /// links the two types, so a change to one must be copied to the other by hand.
    /// </summary>
    public class CustomerSearchEntryModel2
    {
        public string CustomerId { get; set; }
        
        public string CustomerType { get; set; }
        
        public string Specialty { get; set; }
        
        public string Name1 { get; set; }
        
        public string Name2 { get; set; }
        
        public string Name3 { get; set; }
        
        public string Name4 { get; set; }
        
        public string CityDescription { get; set; }
        
        public string Calle { get; set; }
        
        public string Numero { get; set; }
        
        public string Interior { get; set; }
        
        public string SpecialtyDescription { get; set; }
        
        public string License { get; set; }
        
        public int TerritoryId { get; set; }
        
        public string TerritoryDescription { get; set; }
        
        public string CustomerName { get; set; }
        
        /// <summary>
        /// Validate and Message are independent properties; nothing here ties a Message to a
        /// particular Validate value.
        /// </summary>
        public bool Validate { get; set; }
        
        public string Message { get; set; }
    }

    /// <summary>
    /// Pairs a single note with the sync log entry that records its change.
    /// </summary>
    public class CustomerNoteEntry
    {
        public KCustomerNote CustomerNoteInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
    public class CustomerRelationEntry
    {
        public KCustomerRelation CustomerRelationInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
    public class CustomerPoliticalMapEntry
    {
        public KCustomerPoliticalMap CustomerPoliticalMapInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
    public class CustomerInOutEntry
    {
        public KCustomerInOut CustomerInOutInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
    }
    /// <summary>
    /// Groups the three kinds of Rx arrays for one territory. Since is kept as a string and not
    /// parsed here.
    /// </summary>
    public class CustomerRxInfo
    {
        public int TerritoryId { get; set; }
        public string Since { get; set; }
        /// <summary>
        /// The arrays are not initialized, so they are null until assigned.
        /// </summary>
        public KCustomerRxMarketProduct[] CustomerRxMarketProductArray { get; set; }
        public KCustomerRxMarketShare[] CustomerRxMarketShareArray { get; set; }
        public KCustomerRxTotal[] CustomerRxTotalArray { get; set; }
    }
    /// <summary>
    /// Since and SinceDateTime are separate properties, and nothing in this class keeps them
    /// consistent with each other.
    /// </summary>
    public class EntityLogEntry
    {
        public string Since { get; set; }
        public DateTimeOffset? SinceDateTime { get; set; }
        public int Territory { get; set; }
        public EntitySynLogModel[] EntityLogArray { get; set; }
    }
    /// <summary>
    /// One sync log row. SavedDate is required, while TerritoryId and UploadedDate are nullable.
    /// </summary>
    public class EntitySynLogModel
    {
        public string EntityLogId { get; set; }
        public string CrmEntityId { get; set; }
        public int? TerritoryId { get; set; }
        public string Type { get; set; }
        public string SubType { get; set; }
        public DateTimeOffset SavedDate { get; set; }
        public DateTimeOffset? UploadedDate { get; set; }
        /// <summary>
        /// IsUploaded is stored apart from UploadedDate, so the flag and the date can disagree
        /// unless the code that sets them keeps them in step.
        /// </summary>
        public bool IsUploaded { get; set; }
        /// <summary>
        /// Row changes are carried as a single string, not as a structured object.
        /// </summary>
        public string RowChanges { get; set; }
        public string Device_id { get; set; }
    }
    /// <summary>
    /// Bundles an event with all of its child lists and its sync log. With no constructor, every
    /// list starts null, so readers must check before enumerating.
    /// </summary>
    public class EventEntry
    {
        public KEvent EventInfo { get; set; }
        public List<KEventProduct> ProductData { get; set; }
        public List<KEventSample> SampleData { get; set; }
        public List<KEventMaterial> MaterialData { get; set; }
        public List<KEventImages> ImagesData { get; set; }
        public List<KEventInventory> InventoryData { get; set; }
        public List<KEventNote> NotesData { get; set; }
        public List<KEventLog> LogData { get; set; }
        public List<KPromoHelperLog> PromoLogData { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
        public List<KEventMultiple> EventMultipleData { get; set; }
        public List<KEventAccompaniedBy> EventAccompaniedData { get; set; }
    }
    public class EventNoteClarificationEntry
    {
        /// <summary>
        /// Creates both lists up front so callers can Add without a null check. SyncLogEntry and
        /// IdLog still start null.
        /// </summary>
        public EventNoteClarificationEntry()
        {
            EventNoteClarificationInfo = new List<KEventNoteClarification>();
            IdModif = new List<string>();
        }
        public List<KEventNoteClarification> EventNoteClarificationInfo { get; set; }
        public KEntitySyncLog SyncLogEntry { get; set; }
        /// <summary>
        /// IdModif is a list of plain strings, kept separate from the clarification records
        /// themselves.
        /// </summary>
        public List<string> IdModif { get; set; }
        public string IdLog { get; set; }
    }
    /// <summary>
    /// Wraps a batch of GPS points. The list is not initialized, so an entry built without it holds
    /// null.
    /// </summary>
    public class GpsEntry
    {
        public List<KGpsInfo> GpsInfo { get; set; }
    }
}
