/*
 * Records and lists customer visit check-ins and check-outs in a Realm database. GetActiveInfo
 * finds visits that have a check-in but no check-out, optionally for one customer. It joins each
 * visit to its customer record for a display name and turns the stored times into DateTime values.
 * SaveCheckInOut opens a new visit or closes an existing one, and queues a sync log entry in the
 * same write transaction. When Global.Default.ForceTimeZone is set, saving also stores UTC stamps
 * and the zone hour, and reading takes its times from them through SetDatesUtc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;

namespace DrameVik.Repositories
{
    public class RealmCustomerCheckInOut : RealmBaseRepository, ICustomerCheckInOutRepository
    {
        public List<CustomerInOutModel> GetActiveInfo(string CustomerId = "")
        {
            var partialInfo = new List<CustomerInOutModel>();


            List<KCustomerInOut> info = null;

            // A null or empty CustomerId returns the open visits of every customer rather than
            // none.
            if (string.IsNullOrEmpty(CustomerId))
            {
                info = _realm.All<KCustomerInOut>().Where(s => s.CheckIn != null && s.CheckOut == null).ToList();
            }
            else
            {
                info = _realm.All<KCustomerInOut>().Where(s => s.CustomerId == CustomerId && s.CheckIn != null && s.CheckOut == null).ToList();
            }



            foreach (KCustomerInOut item in info)
            {
                var cName = "--";

                // SingleOrDefault throws if two customers share the id; when none matches, the
                // name stays "--".
                var customerInfo = _realm.All<KCustomer>().Where(s => s.CustomerId == item.CustomerId).SingleOrDefault();

                if (customerInfo != null)
                {
                    var customer = new CustomerModel();
                    customer.Name1 = customerInfo.Name1;
                    customer.Name2 = customerInfo.Name2;
                    customer.Name3 = customerInfo.Name3;
                    customer.Name4 = customerInfo.Name4;
                    customer.CustomerType = customerInfo.CustomerType;
                    // The name fields are copied into a CustomerModel so that its IsAPerson and
                    // NameDescription members can build the display text from the customer type.
                    if (customer.IsAPerson)
                    {
                        cName = customer.NameDescription2;
                    }
                    else
                    {
                        cName = customer.NameDescription4;
                    }
                }



                var inOut = new CustomerInOutModel();
                inOut.ID = item.CustomerInOutId;
                inOut.CustomerId = item.CustomerId;
                inOut.CustomerName = cName;

                // Without the forced zone, the stored offset values are converted directly;
                // otherwise only the UTC fields are read.
                if (!Global.Default.ForceTimeZone)
                {
                    inOut.CheckIn = item.CheckIn.ToSafeDateTime2();
                    inOut.Checkout = item.CheckOut.ToSafeDateTime2();
                }
                else
                {
                    SetDatesUtc(item, inOut);
                }
               

                partialInfo.Add(inOut);
            }

            return partialInfo;
        }


        public bool SaveCheckInOut(CustomerInOutModel activity)
        {
            var res = false;

            var now = DateTime.Now;

            using (var trans = _realm.BeginWrite())
            {

                KCustomerInOut info = null;

                // The id decides the action: an existing record is closed with check-out time and
                // coordinates, and an unknown id creates a new open visit with check-in data and
                // the session territory.
                info = _realm.All<KCustomerInOut>().Where(s => s.CustomerInOutId == activity.ID).SingleOrDefault();

                bool update = false;

                if (info != null)
                {
                    update = true;
                    info.LongitudeOut = activity.OutLongitude;
                    info.LatitudeOut = activity.OutLatitude;
                    info.CheckOut = now.ToTimeOffset();

                }
                else
                {
                    info = new KCustomerInOut();

                    info.CustomerInOutId = activity.ID;
                    info.CustomerId = activity.CustomerId;
                    info.TerritoryId = Global.Default.Sesion.TerritoryID;
                    info.CheckIn = now.ToTimeOffset();
                    info.LatitudeIn = activity.InLatitude;
                    info.LongitudeIn = activity.InLongitude;
                }

                // Both paths clear Uploaded, so an opened or closed visit counts as not yet
                // uploaded.
                info.LastUpdated = now.ToTimeOffset();
                info.ClientLastUpdated = now.ToTimeOffset();
                info.Uploaded = false;

                if (Global.Default.ForceTimeZone)
                {
                    // This UTC stamp comes from a second DateTime.Now call, so it can differ
                    // slightly from the local times saved above.
                    var utcNow = DateTime.Now.ToUniversalTime();

                    info.TimeZoneHour = Global.Default.LocalZoneHour;

                    if (!update)
                    {
                        info.UtcCheckIn = utcNow;
                    }
                    else
                    {
                        info.UtcCheckOut = utcNow;
                    }

                }


                // The update flag makes Realm overwrite the existing object with the same primary
                // key instead of adding a duplicate.
                _realm.Add(info, update);

                var action = Constants.SYNC_CUSTOMER_IN_OUT;

                // The log is written in the same transaction, so it is stored only together with
                // the visit change.
                var log = CreateEntityLog(action, "", activity.ID);

                _realm.Add(log);

                // If any step throws before Commit, the exception leaves the method and disposing
                // the transaction discards the writes, so false is never returned.
                trans.Commit();
                res = true;
            }


            return res;
        }


        /// <summary>
        /// A stored zone hour that differs from the current LocalZoneHour converts the UTC stamps
        /// with that stored hour. Otherwise they are converted as plain UTC. A missing UTC stamp
        /// leaves that model time unset.
        /// </summary>
        private void SetDatesUtc(KCustomerInOut customerInOutInfo, CustomerInOutModel customerInOut)
        {
            if (customerInOutInfo.TimeZoneHour != null
                    && customerInOutInfo.TimeZoneHour != Global.Default.LocalZoneHour)
            {
                if (customerInOutInfo.UtcCheckIn != null)
                {
                    customerInOut.CheckIn = customerInOutInfo.UtcCheckIn.ToSafeDateTimeCalculatingByOffset(customerInOutInfo.TimeZoneHour.Value).Value;
                }

                if (customerInOutInfo.UtcCheckOut != null)
                {
                    customerInOut.Checkout = customerInOutInfo.UtcCheckOut.ToSafeDateTimeCalculatingByOffset(customerInOutInfo.TimeZoneHour.Value).Value;
                }

            }
            else
            {
                if (customerInOutInfo.UtcCheckIn != null)
                {
                    customerInOut.CheckIn = customerInOutInfo.UtcCheckIn.ToSafeDateTimeFromUtc().Value;
                }

                if (customerInOutInfo.UtcCheckOut != null)
                {
                    customerInOut.Checkout = customerInOutInfo.UtcCheckOut.ToSafeDateTimeFromUtc().Value;
                }
            }
        }
    }
}
