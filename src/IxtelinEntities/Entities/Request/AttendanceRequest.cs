/*
 * Attendance input carrying an optional employee id, a device code and a Wi-Fi MAC address as
 * strings, and optional check-in and check-out times.
 */
using System;

namespace IxtelinEntities.Entities.Request
{
    public class AttendanceRequest
    {
        public int? EmpId { get; set; }
        public string DeviceId { get; set; }
        public string WifiMacAddress { get; set; }
        public DateTime? CheckInTime { get; set; }
        public DateTime? CheckOutTime { get; set; }
    }
}
