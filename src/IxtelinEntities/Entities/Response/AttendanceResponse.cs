/*
 * AttendanceResponse wraps a list of AttendanceDto rows. Each row gives the office as a name
 * string, nullable check-in and check-out times, and an optional shift number.
 */
using System;
using System.Collections.Generic;

namespace IxtelinEntities.Entities.Response
{
    public class AttendanceResponse
    {
        public List<AttendanceDto> attendances { get; set; }
    }

    public class AttendanceDto
    {
        public DateTime Date { get; set; }
        public string Office { get; set; }
        public DateTime? CheckInTime { get; set; }
        public DateTime? CheckOutTime { get; set; }
        public int? Shift { get; set; }
        public int EmployeeId { get; set; }
    }
}
