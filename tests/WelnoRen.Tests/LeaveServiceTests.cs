/*
 * xUnit tests for LeaveService covering holidays, the leave summary, applying, the status changes,
 * and the paged history seen by an employee and by the approving manager. Helpers build a
 * three-day leave from a given date, apply one and read back its id, and read a leave's stored
 * status id. The asserts expect status 1 after applying, 4 after cancel, 2 after approve and 3
 * after reject.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using System;
using System.Linq;
using WelnoRen.Services;
using Xunit;

namespace WelnoRen.Tests
{
    public class LeaveServiceTests
    {
        private static LeaveService NewService()
        {
            return new LeaveService(new UnitOfWork());
        }

        private static LeaveRequest NewLeave(int empId, int managerId, int leaveTypeId, DateTime startDate)
        {
            // The end date is two days after the start, so the leave spans three calendar days.
            return new LeaveRequest { LoggedInEmpId = empId, managerId = managerId, leaveTypeId = leaveTypeId, startDate = startDate, endDate = startDate.AddDays(2), reason = "Family" };
        }

        /// <summary>
        /// The first entry of a one-row history page is taken as the id of the leave just applied.
        /// </summary>
        private static int ApplyAndGetId(int empId, int managerId)
        {
            NewService().ApplyLeave(NewLeave(empId, managerId, 7, DateTime.Today));
            return NewService().GetLeaveHistory(new Page { LoggedInEmpId = empId, pageNumber = 1, pageSize = 1 }).history[0].leaveId;
        }

        private static int StatusOf(int leaveId)
        {
            return new UnitOfWork().LeaveDetailRepository.GetById(leaveId).LeaveStatusId;
        }

        [Fact]
        public void GetHolidaysGivesAllOrThoseFromTodaySplitIntoNormalAndOptional()
        {
            // GUIDs keep these holiday names apart from any other holiday in the table.
            string past = "Past " + Guid.NewGuid();
            string optional = "Optional " + Guid.NewGuid();
            var unitOfWork = new UnitOfWork();
            unitOfWork.HolidayRepository.Insert(new Holiday { Name = past, HolidayDate = DateTime.Today.AddDays(-30) });
            unitOfWork.HolidayRepository.Insert(new Holiday { Name = optional, HolidayDate = DateTime.Today.AddDays(30), IsOptional = true });
            unitOfWork.Save();

            // allHolidays 1 returns every holiday. allHolidays 0 keeps only those from today on,
            // split into normal and optional lists by IsOptional.
            var all = NewService().GetHolidays(new HolidayRequest { allHolidays = 1 });
            var fromToday = NewService().GetHolidays(new HolidayRequest { allHolidays = 0 });

            Assert.Contains(all.normalHolidays, h => h.name == past);
            Assert.DoesNotContain(fromToday.normalHolidays, h => h.name == past);
            Assert.Contains(fromToday.optionalHolidays, h => h.name == optional);
            Assert.DoesNotContain(fromToday.normalHolidays, h => h.name == optional);
        }

        [Fact]
        public void GetLeaveDetailsGivesManagersCompOffsAndAppliedOverAllottedPerType()
        {
            int managerId = TestData.CreateEmployee("Manager");
            int empId = TestData.CreateEmployee("Employee");
            var unitOfWork = new UnitOfWork();
            var sickLeave = new LeaveType { Name = "Sick " + empId };
            unitOfWork.LeaveTypeRepository.Insert(sickLeave);
            unitOfWork.EmployeeManagerMapRepository.Insert(new EmployeeManagerMap { EmployeeId = empId, ManagerId = managerId });
            unitOfWork.CompensatoryOffDetailRepository.Insert(new CompensatoryOffDetail { AllocatedTo = empId, Description = "Saturday release" });
            unitOfWork.CompensatoryOffDetailRepository.Insert(new CompensatoryOffDetail { AllocatedTo = empId, Description = "Sunday release" });
            unitOfWork.Save();
            // The allocation needs the leave type's generated id, so it is inserted only after the
            // first Save.
            unitOfWork.LeaveAllocationRepository.Insert(new LeaveAllocation { LeaveTypeId = sickLeave.LeaveTypeId, Count = 12 });
            unitOfWork.Save();
            NewService().ApplyLeave(NewLeave(empId, managerId, sickLeave.LeaveTypeId, DateTime.Today));
            NewService().ApplyLeave(NewLeave(empId, managerId, 7, DateTime.Today));

            // The summary lists the employee's managers from the map rows and the comp offs
            // allocated to the employee.
            var details = NewService().GetLeaveDetails(new BaseRequest { LoggedInEmpId = empId });

            Assert.Equal("Manager " + managerId, Assert.Single(details.managers).name);
            Assert.Equal(new[] { "Saturday release", "Sunday release" }, details.compOffs.Select(c => c.label).OrderBy(l => l));
            // applied reads as used over allotted: one sick leave against an allocation of 12
            // gives "1/12".
            Assert.Equal("1/12", Assert.Single(details.leaveCount, l => l.leaveTypeId == sickLeave.LeaveTypeId).applied);
            // Type 7 has no allocation inserted here, and one leave of it is expected as "1/2".
            Assert.Equal("1/2", Assert.Single(details.leaveCount, l => l.leaveTypeId == 7).applied);
        }

        [Fact]
        public void ApplyLeaveStoresAPendingLeave()
        {
            int managerId = TestData.CreateEmployee("Manager");
            int empId = TestData.CreateEmployee("Employee");

            Assert.True(NewService().ApplyLeave(NewLeave(empId, managerId, 7, new DateTime(2026, 3, 2, 10, 30, 0))));

            LeaveDetail leave = Assert.Single(new UnitOfWork().LeaveDetailRepository.GetMany(l => l.EmployeeId == empId));
            // The stored start drops the 10:30 time to midnight, and the end falls on 4 March at
            // the time shown. The status is 1 and the approver is the given manager.
            Assert.Equal(new object[] { 1, managerId, new DateTime(2026, 3, 2), new DateTime(2026, 3, 4, 23, 23, 59), "Family" },
                new object[] { leave.LeaveStatusId, leave.ApproverId, leave.StartDate, leave.EndDate, leave.Description });
        }

        [Fact]
        public void CancelApproveAndRejectSetTheStatusOfTheLeave()
        {
            int managerId = TestData.CreateEmployee("Manager");
            int empId = TestData.CreateEmployee("Employee");
            int cancelled = ApplyAndGetId(empId, managerId);
            int approved = ApplyAndGetId(empId, managerId);
            int rejected = ApplyAndGetId(empId, managerId);

            Assert.True(NewService().CancelLeave(new CancelLeaveRequest { LoggedInEmpId = empId, leaveAppliedID = cancelled }));
            Assert.True(NewService().ApproveLeave(new CancelLeaveRequest { LoggedInEmpId = managerId, leaveAppliedID = approved }));
            Assert.True(NewService().RejectLeave(new CancelLeaveRequest { LoggedInEmpId = managerId, leaveAppliedID = rejected }));

            // Each call sets its own leave's status. The other two leaves do not change.
            Assert.Equal(new[] { 4, 2, 3 }, new[] { StatusOf(cancelled), StatusOf(approved), StatusOf(rejected) });
        }

        [Fact]
        public void AnUnknownLeaveIdAnswersFalse()
        {
            // No leave has id -1, so all three calls return false rather than throwing.
            var request = new CancelLeaveRequest { LoggedInEmpId = 1, leaveAppliedID = -1 };

            Assert.False(NewService().CancelLeave(request));
            Assert.False(NewService().ApproveLeave(request));
            Assert.False(NewService().RejectLeave(request));
        }

        [Fact]
        public void GetLeaveHistoryGivesTheOwnLeavesNewestFirstWithTheApproversName()
        {
            int managerId = TestData.CreateEmployee("Manager");
            int empId = TestData.CreateEmployee("Employee");
            NewService().ApplyLeave(NewLeave(empId, managerId, 7, new DateTime(2026, 1, 5)));
            NewService().ApplyLeave(NewLeave(empId, managerId, 7, new DateTime(2026, 2, 9)));
            // This leave belongs to another employee and must not appear in the first employee's
            // history.
            NewService().ApplyLeave(NewLeave(TestData.CreateEmployee("Other"), managerId, 7, new DateTime(2026, 2, 9)));

            var firstPage = NewService().GetLeaveHistory(new Page { LoggedInEmpId = empId, pageNumber = 1, pageSize = 1 });

            var leave = Assert.Single(firstPage.history);
            Assert.True(firstPage.hasMorePages);
            // The February leave comes first, with dates 9 to 11 Feb counted as 3 days. It shows
            // the approver's name, and type 7 appears as "Comp Off".
            Assert.Equal(new object[] { "09 Feb 2026 - 11 Feb 2026", 3, "Manager " + managerId, "Comp Off" },
                new object[] { leave.dates, leave.days, leave.manager, leave.type });
        }

        [Fact]
        public void GetEmployeeLeavesGivesTheLeavesThatTheManagerApprovesWithTheEmployeesName()
        {
            int managerId = TestData.CreateEmployee("Manager");
            int empId = TestData.CreateEmployee("Employee");
            NewService().ApplyLeave(NewLeave(empId, managerId, 7, DateTime.Today));
            // The second leave goes to another manager, so the first manager sees only one leave.
            NewService().ApplyLeave(NewLeave(empId, TestData.CreateEmployee("Other manager"), 7, DateTime.Today));

            var leaves = NewService().GetEmployeeLeaves(new Page { LoggedInEmpId = managerId, pageNumber = 1, pageSize = 10 });

            // The manager's view names the employee who applied rather than the approver.
            Assert.Equal("Employee " + empId, Assert.Single(leaves.history).name);
        }
    }
}
