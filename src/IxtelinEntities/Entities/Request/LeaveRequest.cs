/*
 * Leave request shapes. HolidayRequest carries an int selector. LeaveRequest carries the type,
 * dates, optional session, manager and comp-off ids, and a reason. CancelLeaveRequest names the
 * applied leave, and every request except HolidayRequest inherits LoggedInEmpId.
 */
using System;

namespace IxtelinEntities.Entities.Request
{
    public class HolidayRequest
    {
        public int allHolidays { get; set; }
    }

    public class LeaveRequest : BaseRequest
    {
        public int leaveTypeId { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public int? startSession { get; set; }
        public int? endSession { get; set; }
        public string reason { get; set; }
        public int? managerId { get; set; }
        public int? compoffId { get; set; }
    }

    public class CancelLeaveRequest : BaseRequest
    {
        public int leaveAppliedID { get; set; }
    }
}
