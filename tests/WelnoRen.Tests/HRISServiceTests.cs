/*
 * xUnit tests for HRISService, the employee service. Each test builds its own employees and master
 * rows through UnitOfWork and TestData, then picks results out by id or by unique names. They
 * cover create and lookup with joined master-list names, partial update, delete, filtering by ids
 * and by names, search by code or name, login, a manager's team with paging, and the filter-option
 * lists. Several tests check the hasMorePages flag, including a last page that is exactly full.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Response;
using System;
using System.Linq;
using System.Threading.Tasks;
using WelnoRen.Services;
using Xunit;

namespace WelnoRen.Tests
{
    public class HRISServiceTests
    {
        private static HRISService NewService()
        {
            return new HRISService(new UnitOfWork());
        }

        /// <summary>
        /// The designation id is read after Save, once the store has assigned it.
        /// </summary>
        private static int CreateDesignation(string name)
        {
            var unitOfWork = new UnitOfWork();
            var designation = new MasterDesignation { Name = name };
            unitOfWork.MasterDesignationRepository.Insert(designation);
            unitOfWork.Save();
            return designation.MasterDesignationId;
        }

        /// <summary>
        /// Adds one map row per employee, all under the same manager, and saves them in a single
        /// Save.
        /// </summary>
        private static void MapToManager(int managerId, params int[] employeeIds)
        {
            var unitOfWork = new UnitOfWork();
            foreach (int employeeId in employeeIds)
            {
                unitOfWork.EmployeeManagerMapRepository.Insert(new EmployeeManagerMap { EmployeeId = employeeId, ManagerId = managerId });
            }
            unitOfWork.Save();
        }

        [Fact]
        public void CreateThenGetByIdJoinsTheDesignationNameAndNullForAnUnknownId()
        {
            var request = TestData.NewEmployee("Meera");
            request.MasterDesignationId = CreateDesignation("Architect");

            // Create returns the new employee's id, which the lookups below use.
            int empId = NewService().Create(request);

            // GetById wraps its single match in employeeList. Designation holds the joined name
            // rather than the id.
            var employee = Assert.Single(NewService().GetById(empId).employeeList);
            Assert.Equal(request.EmpId, employee.EmpId);
            Assert.Equal(request.Name, employee.Name);
            Assert.Equal("Architect", employee.Designation);
            // An id with no employee returns null rather than an empty list.
            Assert.Null(NewService().GetById(-1));
        }

        [Fact]
        public void GetAllJoinsTheNameOfEveryMasterList()
        {
            // One UnitOfWork inserts a row into each of seven master lists and saves them
            // together, so every id is known before the employee is created.
            var unitOfWork = new UnitOfWork();
            var department = new MasterDepartment { Name = "Delivery" };
            var employementType = new MasterEmployementType { Name = "Permanent" };
            var userRole = new MasterUserRole { Name = "Admin" };
            var employementStatus = new MasterEmployementStatus { Name = "Active" };
            var billingStatus = new MasterBillingStatus { Name = "Billable" };
            var experience = new MasterExperience { Name = "5 years" };
            var skills = new MasterSkills { Name = "C#" };
            unitOfWork.MasterDepartmentRepository.Insert(department);
            unitOfWork.MasterEmployementTypeRepository.Insert(employementType);
            unitOfWork.MasterUserRoleRepository.Insert(userRole);
            unitOfWork.MasterEmployementStatusRepository.Insert(employementStatus);
            unitOfWork.MasterBillingStatusRepository.Insert(billingStatus);
            unitOfWork.MasterExperienceRepository.Insert(experience);
            unitOfWork.MasterSkillsRepository.Insert(skills);
            unitOfWork.Save();
            var request = TestData.NewEmployee("Kiran");
            request.MasterDesignationId = CreateDesignation("Lead");
            request.MasterDepartmentId = department.MasterDepartmentId;
            request.MasterEmployementTypeId = employementType.MasterEmployementTypeId;
            request.MasterUserRoleId = userRole.MasterUserRoleId;
            request.MasterEmployementStatusId = employementStatus.MasterEmployementStatusId;
            // Billing status, experience and skills are set afterwards on the stored entity. The
            // Save on the same UnitOfWork that loaded it writes those changes.
            int empId = NewService().Create(request);
            var stored = unitOfWork.EmployeeRepository.GetById(empId);
            stored.MasterBillingStatusId = billingStatus.MasterBillingStatusId;
            stored.MasterExperienceId = experience.MasterExperienceId;
            stored.MasterSkillsId = skills.MasterSkillsId;
            unitOfWork.Save();

            // An empty Page has no number or size. This test and the paging test below use it as
            // the full list.
            var employee = Assert.Single(NewService().GetAll(new Page()).employeeList, e => e.EmpId == empId);

            // The expected names line up with the properties in the same order, one per master
            // list.
            Assert.Equal(new[] { "Lead", "Delivery", "Permanent", "Active", "Admin", "Billable", "5 years", "C#" },
                new[] { employee.Designation, employee.Department, employee.EmployementType, employee.EmployementStatus, employee.UserRole, employee.BillingStatus, employee.Experience, employee.Skills });
        }

        [Fact]
        public void GetByIdTestGivesTheEntity()
        {
            int empId = TestData.CreateEmployee("Farah");

            // GetByIdTest returns the entity itself rather than a response wrapper.
            Employee employee = NewService().GetByIdTest(empId);

            // The expected name is the name given to TestData followed by a space and the id.
            Assert.Equal("Farah " + empId, employee.Name);
        }

        [Fact]
        public void UpdateChangesTheGivenFieldsAndKeepsTheOthers()
        {
            var request = TestData.NewEmployee("Old");
            request.Email = "old@example.com";
            request.MasterDesignationId = CreateDesignation("Analyst");
            int empId = NewService().Create(request);

            // Only Name and State are set. Null strings and a zero EmpCode in the request must
            // leave the stored values alone.
            Employee updated = NewService().Update(empId, new RequestEmployee { Name = "New", State = "Goa" });

            Assert.Equal("New", updated.Name);
            Employee stored = NewService().GetByIdTest(empId);
            // Email, EmpCode and designation keep their created values, while Name and State
            // change.
            Assert.Equal(new object[] { "New", "Goa", "old@example.com", request.EmpCode, request.MasterDesignationId },
                new object[] { stored.Name, stored.State, stored.Email, stored.EmpCode, stored.MasterDesignationId });
        }

        [Fact]
        public void UpdateOfAnUnknownIdAnswersNull()
        {
            // An unknown id returns null instead of creating a row.
            Assert.Null(NewService().Update(-1, new RequestEmployee { Name = "Nobody" }));
        }

        [Fact]
        public void DeleteRemovesTheEmployeeAndAnswersFalseWhenThereIsNone()
        {
            int empId = TestData.CreateEmployee("Leaving");

            // The first delete returns true. After it the employee is gone, and a second delete of
            // the same id returns false.
            Assert.True(NewService().Delete(empId));

            Assert.Null(NewService().GetByIdTest(empId));
            Assert.False(NewService().Delete(empId));
        }

        [Fact]
        public void FilterMatchesTheGivenFieldsAndAnyValueForANullOne()
        {
            int designationId = CreateDesignation("Filter designation");
            var first = TestData.NewEmployee("First");
            first.MasterDesignationId = designationId;
            first.JoiningDate = new DateTime(2020, 1, 1);
            var second = TestData.NewEmployee("Second");
            second.MasterDesignationId = designationId;
            second.JoiningDate = new DateTime(2021, 6, 1);
            NewService().Create(first);
            NewService().Create(second);

            // Null fields in the request match any value. Designation alone finds both employees,
            // and adding the 1 June 2021 joining date leaves only Second.
            var byDesignation = NewService().Filter(new RequestEmployee { MasterDesignationId = designationId });
            var byDesignationAndDate = NewService().Filter(new RequestEmployee { MasterDesignationId = designationId, JoiningDate = new DateTime(2021, 6, 1) });

            Assert.Equal(new[] { first.Name, second.Name }, byDesignation.employeeList.Select(e => e.Name).OrderBy(n => n));
            Assert.Equal(second.Name, Assert.Single(byDesignationAndDate.employeeList).Name);
            // One hundred parallel calls must each find exactly the two employees.
            Parallel.For(0, 100, i => Assert.Equal(2, NewService().Filter(new RequestEmployee { MasterDesignationId = designationId }).employeeList.Count));
        }

        [Fact]
        public void FilterTestMatchesByTheNamesOfTheMasterListsAndTheEmployeeName()
        {
            // A GUID in the name keeps other runs' employees out of this designation, so the count
            // stays 2.
            string designationName = "Filter test " + Guid.NewGuid();
            int designationId = CreateDesignation(designationName);
            var first = TestData.NewEmployee("Ana");
            first.MasterDesignationId = designationId;
            var second = TestData.NewEmployee("Bea");
            second.MasterDesignationId = designationId;
            NewService().Create(first);
            NewService().Create(second);

            // FilterTest matches on names in a ResponseEmployee rather than on ids. A null Name
            // matches any employee.
            var byDesignation = NewService().FilterTest(new ResponseEmployee { Designation = designationName });
            var byDesignationAndName = NewService().FilterTest(new ResponseEmployee { Designation = designationName, Name = second.Name });

            Assert.Equal(2, byDesignation.employeeList.Count);
            Assert.Equal(second.EmpId, Assert.Single(byDesignationAndName.employeeList).EmpId);
        }

        [Fact]
        public void SearchFindsByEmployeeCodeOrPartOfTheNameInAnyCase()
        {
            var request = TestData.NewEmployee("Zephyrine");
            NewService().Create(request);

            // Dropping the first two letters and upper-casing the rest means a match needs a
            // case-insensitive search within the name. The same employee is also found by the text
            // of its EmpCode.
            var byName = NewService().Search(request.Name.Substring(2).ToUpper());
            var byCode = NewService().Search(request.EmpCode.ToString());

            Assert.Equal(request.EmpId, Assert.Single(byName.employeeList).EmpId);
            Assert.Equal(request.EmpId, Assert.Single(byCode.employeeList).EmpId);
            // An empty search term returns null rather than an empty result.
            Assert.Null(NewService().Search(""));
        }

        [Fact]
        public void AuthenticateAnswersTheEmpIdAndZeroForAWrongPasswordBesideAnEmployeeWithoutUserName()
        {
            // An employee with no user name exists beside the login, so Authenticate must skip
            // such rows while comparing names.
            TestData.CreateEmployee("No user name");
            int empId = TestData.CreateEmployeeWithLogin("secret");

            // The user name is upper-cased here and lower-cased below, so the match ignores case.
            // A wrong password returns 0.
            Assert.Equal(empId, NewService().Authenticate("LOGIN" + empId, "secret"));
            Assert.Equal(0, NewService().Authenticate("login" + empId, "wrong"));
        }

        [Fact]
        public void GetByManagerIdGivesTheTeamPageByPage()
        {
            int managerId = TestData.CreateEmployee("Manager");
            int[] team = { TestData.CreateEmployee("Team"), TestData.CreateEmployee("Team"), TestData.CreateEmployee("Team") };
            MapToManager(managerId, team);

            // Three team members with a page size of 2: page 1 holds 2 and has more pages, and
            // page 2 holds 1 and has none.
            var firstPage = NewService().GetByManagerId(new Page { LoggedInEmpId = managerId, pageNumber = 1, pageSize = 2 });
            var lastPage = NewService().GetByManagerId(new Page { LoggedInEmpId = managerId, pageNumber = 2, pageSize = 2 });
            // A Page with no number or size returns the whole team.
            var all = NewService().GetByManagerId(new Page { LoggedInEmpId = managerId });

            Assert.Equal(2, firstPage.employeeList.Count);
            Assert.True(firstPage.hasMorePages);
            Assert.Single(lastPage.employeeList);
            Assert.False(lastPage.hasMorePages);
            Assert.Equal(team, all.employeeList.Select(e => e.EmpId).OrderBy(id => id));
        }

        [Fact]
        public void LastPageHasNoMorePagesWhenTheCountIsAMultipleOfThePageSize()
        {
            int managerId = TestData.CreateEmployee("Manager");
            int employeeId = TestData.CreateEmployee("Employee");
            // The employee and two others report to the manager, so the team has three members.
            MapToManager(managerId, employeeId, TestData.CreateEmployee("Employee"), TestData.CreateEmployee("Employee"));
            var leaveService = new LeaveService(new UnitOfWork());
            // Two leaves from one employee to one manager give both leave lists exactly two rows.
            leaveService.ApplyLeave(new LeaveRequest { LoggedInEmpId = employeeId, leaveTypeId = 7, managerId = managerId, startDate = DateTime.Today, endDate = DateTime.Today });
            leaveService.ApplyLeave(new LeaveRequest { LoggedInEmpId = employeeId, leaveTypeId = 7, managerId = managerId, startDate = DateTime.Today, endDate = DateTime.Today });
            int count = NewService().GetAll(new Page()).employeeList.Count;

            // With the page size equal to the full count, page 1 holds every employee, so no
            // further page may be reported.
            Assert.False(NewService().GetAll(new Page { pageNumber = 1, pageSize = count }).hasMorePages);
            Assert.False(NewService().GetByManagerId(new Page { LoggedInEmpId = managerId, pageNumber = 2, pageSize = 2 }).hasMorePages);
            // Two leaves with a page size of 2 fill page 1 exactly, both in the employee's history
            // and in the manager's view.
            Assert.False(new LeaveService(new UnitOfWork()).GetLeaveHistory(new Page { LoggedInEmpId = employeeId, pageNumber = 1, pageSize = 2 }).hasMorePages);
            Assert.False(new LeaveService(new UnitOfWork()).GetEmployeeLeaves(new Page { LoggedInEmpId = managerId, pageNumber = 1, pageSize = 2 }).hasMorePages);
        }

        [Fact]
        public void FilterOptionsFillsTheNamedListsAndNullForNoName()
        {
            CreateDesignation("Option");

            // A list name fills only that list. "all" fills every list, and an empty name returns
            // null.
            var designations = NewService().FilterOptions("Designation");
            var all = NewService().FilterOptions("all");

            Assert.NotEmpty(designations.designation);
            Assert.Null(designations.department);
            Assert.All(new object[] { all.designation, all.department, all.userRole, all.skill }, Assert.NotNull);
            Assert.Null(NewService().FilterOptions(""));
        }
    }
}
