/*
 * Leave entities. These cover the holiday calendar, leave types, per-type allocation counts and
 * compensatory-off records. LeaveDetail holds each leave application, with its type, employee,
 * status id, dates, optional sessions and an optional approver employee.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IxtelinEntities.Entities
{
    public class Holiday
    {
        public int HolidayId { get; set; }
        public DateTime HolidayDate { get; set; }
        public string Name { get; set; }
        public bool IsOptional { get; set; }
    }

    public class LeaveType
    {
        public int LeaveTypeId { get; set; }
        public string Name { get; set; }
    }

    public class LeaveAllocation
    {
        public int LeaveAllocationId { get; set; }
        public int LeaveTypeId { get; set; }
        public int Count { get; set; }
    }

    public class CompensatoryOffDetail
    {
        /// <summary>
        /// [Key] is required here because the property name CompensatoryOffDetailsId does not match
        /// the conventional CompensatoryOffDetailId, so EF Core would find no key without it.
        /// </summary>
        [Key]
        public int CompensatoryOffDetailsId { get; set; }
        public int AllocatedTo { get; set; }
        public string Description { get; set; }
    }

    public class LeaveDetail
    {
        public int LeaveDetailId { get; set; }
        public int LeaveTypeId { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// A plain int with no foreign key, so EF Core does not check its value.
        /// </summary>
        public int LeaveStatusId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? StartSessionId { get; set; }
        public int? EndSessionId { get; set; }
        public int? ApproverId { get; set; }
        public int? AllocatedLeaveId { get; set; }
        public string Description { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int UpdatedBy { get; set; }
        public DateTime UpdatedDate { get; set; }

        /// <summary>
        /// Binds the Approver navigation to the nullable ApproverId, which makes the relationship
        /// optional. Approver stays null unless it is loaded with Include or the employee is
        /// already tracked.
        /// </summary>
        [ForeignKey("ApproverId")]
        public virtual Employee Approver { get; set; }
    }
}
