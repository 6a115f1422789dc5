/*
 * Holds the stored login details: user, password, remember-me choice, last login date, and module,
 * entity and service codes.
 */
using System;

namespace DrameVik.Models
{
    public class LoginInfo
    {
        public DateTime LastLoginDate { get; set; }
        public bool RememberMe { get; set; }
        public string User { get; set; }
        public string Pass { get; set; }
        public string ModuleCode { get; set; }
        public string EntityId { get; set; }
        public string ServiceId { get; set; }
    }
}
