/*
 * WifiRouterRequest has the same fields as the WifiRouter entity except UpdatedDate, which it does
 * not include.
 */
using System;

namespace IxtelinEntities.Entities.Request.WifiRouter
{
    public class WifiRouterRequest
    {
        public int WifiRouterId { get; set; }
        public string WifiRouterName { get; set; }
        public string BSSID { get; set; }
        public string MacAddress { get; set; }
        public int OfficeId { get; set; }
        public bool IsApproved { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int UpdatedBy { get; set; }
    }
}
