/*
 * Realm record of a login keyed by the int SystemUserId and tied to an employee by EmployeeId,
 * with user name and password strings.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KSystemUsers : RealmObject
    {
        [PrimaryKey]
        public int SystemUserId { get; set; }

        public int EmployeeId { get; set; }
        public string LoginUserName { get; set; }
        public string LoginUserPassword { get; set; }
        public string Md5Password { get; set; }
    }
}
