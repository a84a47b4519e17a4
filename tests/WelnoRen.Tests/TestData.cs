using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities.Request;
using System.Linq;
using WelnoRen.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelnoRen.Tests
{
    /// <summary>
    /// Makes employees with ids that the shared test database does not hold yet.
    /// </summary>
    public static class TestData
    {
        /// <summary>
        /// Starts from the highest EmpId already stored, or 0 on an empty database, so the first
        /// new id is 1 past it. The unguarded increment depends on tests running one at a time, as
        /// the assembly attribute above sets.
        /// </summary>
        private static int lastEmpId = new HRISService(new UnitOfWork()).GetAll(new Page()).employeeList.Select(e => e.EmpId).DefaultIfEmpty().Max();

        public static RequestEmployee NewEmployee(string name)
        {
            lastEmpId++;
            // EmpCode and the name suffix both reuse the new id, so assertions can rebuild the
            // name, for example "Manager " + id.
            return new RequestEmployee { EmpId = lastEmpId, EmpCode = lastEmpId, Name = name + " " + lastEmpId };
        }

        public static int CreateEmployee(string name)
        {
            return new HRISService(new UnitOfWork()).Create(NewEmployee(name));
        }

        /// <summary>
        /// Creates an employee whose UserName is "login" followed by its EmpId.
        /// </summary>
        public static int CreateEmployeeWithLogin(string password)
        {
            int empId = CreateEmployee("Login");
            var unitOfWork = new UnitOfWork();
            // The employee is loaded and saved through the same unit of work, so the fields
            // changed here are the ones saved.
            var employee = unitOfWork.EmployeeRepository.GetById(empId);
            employee.UserName = "login" + empId;
            employee.Password = password;
            unitOfWork.Save();
            return empId;
        }
    }
}
