/*
 * WifiRouterResponse returns the router's id, name, BSSID, MAC address, office and approval flag,
 * without the audit fields.
 */
namespace IxtelinEntities.Entities.Response.WifiRouter
{
    public class WifiRouterResponse
    {
        public int WifiRouterId { get; set; }
        public string WifiRouterName { get; set; }
        public string BSSID { get; set; }
        public string MacAddress { get; set; }
        public int OfficeId { get; set; }
        public bool IsApproved { get; set; }
    }
}
