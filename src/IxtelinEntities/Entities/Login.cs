/*
 * Login holds a token per employee with issue and expiry times and a status flag, and User holds a
 * user name and password as strings.
 */
using System;

namespace IxtelinEntities.Entities
{
    public class Login
    {
        public int LoginId { get; set; }
        public int EmpId { get; set; }
        public string Token { get; set; }
        public DateTime IssuedOn { get; set; }
        public DateTime ExpiresOn { get; set; }
        public bool IsLoginStatus { get; set; }
    }

    public class User
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
