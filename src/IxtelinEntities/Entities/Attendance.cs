/*
 * Attendance-related entities. Offices have Wi-Fi routers linked by OfficeId, devices are
 * optionally tied to an employee, and attendance rows hold an employee, an office and check-in and
 * check-out times.
 */
using System;

namespace IxtelinEntities.Entities
{
    /// <summary>
    /// EF Core takes OfficeId as the key because it is named class name plus Id. The other entity
    /// classes in this file follow the same rule.
    /// </summary>
    public class Office
    {
        public int OfficeId { get; set; }
        public string Name { get; set; }
    }

    public class WifiRouter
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
        public DateTime UpdatedDate { get; set; }
    }

    public class Device
    {
        public int DeviceId { get; set; }
        public string DeviceCode { get; set; }
        /// <summary>
        /// Nullable, so a device row can exist with no employee assigned.
        /// </summary>
        public int? EmpId { get; set; }
    }

    public class Attendance
    {
        public int AttendanceId { get; set; }
        public int EmployeeId { get; set; }
        public int OfficeId { get; set; }
        /// <summary>
        /// Both times are nullable, so a row can hold a check-in with no check-out yet recorded.
        /// </summary>
        public DateTime? CheckInTime { get; set; }
        public DateTime? CheckOutTime { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int UpdatedBy { get; set; }
        public DateTime UpdatedDate { get; set; }
    }
}
