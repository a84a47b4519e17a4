using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using WelnoRen.Services;
using Xunit;

namespace WelnoRen.Tests
{
    public class HRISServiceTests
    {
        [Fact]
        public void CreateThenGetByIdJoinsTheDesignationName()
        {
            var unitOfWork = new UnitOfWork();
            var designation = new MasterDesignation { Name = "Architect" };
            unitOfWork.MasterDesignationRepository.Insert(designation);
            unitOfWork.Save();

            int empId = TestData.CreateEmployee("Meera", designation.MasterDesignationId);

            var employee = Assert.Single(new HRISService(new UnitOfWork()).GetById(empId).employeeList);
            Assert.Equal(empId, employee.EmpId);
            Assert.Equal("Meera " + empId, employee.Name);
            Assert.Equal("Architect", employee.Designation);
        }
    }
}
