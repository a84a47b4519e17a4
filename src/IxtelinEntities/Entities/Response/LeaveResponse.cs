/*
 * Leave outputs. HolidayResponse splits holidays into normal and optional lists. LeaveResponse
 * lists managers, comp-offs and per-type counts. LeaveHistoryResponse returns a page of
 * LeaveHistory rows plus managers and a hasMorePages flag.
 */
using System;
using System.Collections.Generic;

namespace IxtelinEntities.Entities.Response
{
    public class HolidayResponse
    {
        public List<HolidayModel> normalHolidays { get; set; }
        public List<HolidayModel> optionalHolidays { get; set; }
    }

    public class HolidayModel
    {
        public DateTime date { get; set; }
        public string name { get; set; }
        public bool isOptional { get; set; }
    }

    public class LeaveResponse
    {
        public List<Manager> managers { get; set; }
        public List<CompOff> compOffs { get; set; }
        public List<Leave> leaveCount { get; set; }
    }

    public class Manager
    {
        public int mId { get; set; }
        public string name { get; set; }
    }

    public class CompOff
    {
        public int compOffId { get; set; }
        public string label { get; set; }
    }

    public class Leave
    {
        public int leaveTypeId { get; set; }
        public string label { get; set; }
        /// <summary>
        /// A string, not a number, so each count reaches the caller already formatted.
        /// </summary>
        public string applied { get; set; }
    }

    public class LeaveHistoryResponse
    {
        public List<Manager> managers { get; set; }
        public List<LeaveHistory> history { get; set; }
        public bool hasMorePages { get; set; }
    }

    public class LeaveHistory
    {
        public int leaveId { get; set; }
        public DateTime appliedOn { get; set; }
        /// <summary>
        /// A raw int, which Program prints as a number.
        /// </summary>
        public int approvalStatus { get; set; }
        /// <summary>
        /// The date range arrives as one preformatted string, and days is nullable.
        /// </summary>
        public string dates { get; set; }
        public int? days { get; set; }
        public string manager { get; set; }
        public string reason { get; set; }
        public string type { get; set; }
        public string name { get; set; }
    }
}
