/*
 * Stores sync log entries in Realm and converts them to and from EntitySynLogModel.
 * ToEntitySyncLogModel copies each field out of a KEntitySyncLog. ToKEntitySyncLog builds a new
 * unmanaged KEntitySyncLog from a model, and that object must still be added to a realm before it
 * is stored.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEntitySyncLog : RealmObject
    {
        [PrimaryKey]
        public string EntityLogId { get; set; }

        public string CrmEntityId { get; set; }
        public bool IsUploaded { get; set; }
        public string RowChanges { get; set; }
        public DateTimeOffset SavedDate { get; set; }
        public string SubType { get; set; }
        public int TerritoryId { get; set; }
        public string Type { get; set; }
        public DateTimeOffset? UploadedDate { get; set; }

        /// <summary>
        /// Reads every property of this object, so a managed instance must still be valid and must
        /// be used on its realm's thread.
        /// </summary>
        public EntitySynLogModel ToEntitySyncLogModel()
        {
            return new EntitySynLogModel
            {
                EntityLogId = EntityLogId,
                CrmEntityId = CrmEntityId,
                TerritoryId = TerritoryId,
                Type = Type,
                SubType = SubType,
                SavedDate = SavedDate,
                UploadedDate = UploadedDate,
                IsUploaded = IsUploaded,
                RowChanges = RowChanges
            };
        }
    }

    public static class ExtendEntitySynLogModel
    {
        public static KEntitySyncLog ToKEntitySyncLog(this EntitySynLogModel model)
        {
            return new KEntitySyncLog
            {
                EntityLogId = model.EntityLogId,
                CrmEntityId = model.CrmEntityId,
                TerritoryId = model.TerritoryId ?? 0,
                Type = model.Type,
                SubType = model.SubType,
                SavedDate = model.SavedDate,
                UploadedDate = model.UploadedDate,
                IsUploaded = model.IsUploaded,
                RowChanges = model.RowChanges
            };
        }
    }
}
