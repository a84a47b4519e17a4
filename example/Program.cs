/*
 * Runs the data layer and both services end to end against one database. A single UnitOfWork is
 * built and passed to HRISService and LeaveService, so both services use one database context. The
 * program creates a manager and an employee, reads each one back, and lists the first page of
 * employees. It then applies a leave for the new employee with the manager named as approver, and
 * prints that employee's leave history.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities.Request;
using System;
using System.Linq;
using WelnoRen.Services;

namespace Example
{
    public class Program
    {
        public static void Main()
        {
            var unitOfWork = new UnitOfWork();
            var hrisService = new HRISService(unitOfWork);
            var leaveService = new LeaveService(unitOfWork);

            // DefaultIfEmpty makes Max return 0 when there are no employees, so the first run
            // starts at 1. If the highest EmpId is 41, the new ids are 42 and 43.
            int nextId = hrisService.GetAll(new Page()).employeeList.Select(e => e.EmpId).DefaultIfEmpty().Max() + 1;
            int managerId = hrisService.Create(new RequestEmployee { EmpId = nextId, EmpCode = nextId, Name = "Asha Manager " + nextId });
            int employeeId = hrisService.Create(new RequestEmployee { EmpId = nextId + 1, EmpCode = nextId + 1, Name = "Ravi Employee " + (nextId + 1) });
            Console.WriteLine("Create: manager {0}, employee {1}", managerId, employeeId);
            foreach (int id in new[] { managerId, employeeId })
            {
                // Indexing [0] throws if GetById returns an empty employee list.
                var created = hrisService.GetById(id).employeeList[0];
                Console.WriteLine("GetById({0}): {1}, code {2}", id, created.Name, created.EmpCode);
            }

            var page = hrisService.GetAll(new Page { pageNumber = 1, pageSize = 10 });
            Console.WriteLine("GetAll page 1 ({0} employees, hasMorePages {1}):", page.employeeList.Count, page.hasMorePages);
            foreach (var employee in page.employeeList)
            {
                Console.WriteLine("  {0} {1}", employee.EmpId, employee.Name);
            }

            // The leave runs from tomorrow to the day after, with the first created employee as
            // managerId.
            bool applied = leaveService.ApplyLeave(new LeaveRequest
            {
                LoggedInEmpId = employeeId,
                leaveTypeId = 7,
                managerId = managerId,
                startDate = DateTime.Today.AddDays(1),
                endDate = DateTime.Today.AddDays(2),
                reason = "Comp-off for weekend release"
            });
            Console.WriteLine("ApplyLeave: {0}", applied);

            // LoggedInEmpId picks whose history is read, so this lists the employee's own leaves,
            // including the one just applied.
            var history = leaveService.GetLeaveHistory(new Page { LoggedInEmpId = employeeId, pageNumber = 1, pageSize = 10 });
            Console.WriteLine("GetLeaveHistory of {0}:", employeeId);
            foreach (var leave in history.history)
            {
                Console.WriteLine("  leave {0}: {1}, {2} ({3} days), status {4}, manager {5}, reason {6}",
                    leave.leaveId, leave.type, leave.dates, leave.days, leave.approvalStatus, leave.manager, leave.reason);
            }
        }
    }
}
