/*
 * Reads, updates and queries employee records through the shared unitOfWork repositories, turning
 * stored master-data IDs into display names or mapped DTOs for callers. Lookup by ID, free-text
 * search and the ID-based and name-based filters each wrap their results in a response object
 * holding a list. Update edits the stored entity and saves it inside a transaction scope. Filter,
 * FilterTest and Search share one static AutoMapper instance for converting entities to DTOs.
 * Authenticate returns an employee ID for matching credentials, and FilterOptions returns master
 * lists chosen by a case-insensitive option name.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.DBContext;
using IxtelinEntities.Entities.Response;
using WelnoRen.IServices;
using WelnoRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using IxtelinEntities.Entities.Request;
using System.Transactions;

namespace WelnoRen.Services
{
    public partial class HRISService : IHRISService
    {
        /// <summary>
        /// Built once per process from Utils.AutoMapperConfig and shared by every instance. Filter,
        /// FilterTest and Search depend on it holding maps from Employee to ResponseEmployee and to
        /// RequestEmployee.
        /// </summary>
        private static readonly IMapper mapper = new MapperConfiguration(x => Utils.AutoMapperConfig(x)).CreateMapper();

        /// <summary>
        /// Returns null when no employee has this ID. Otherwise it resolves each of the eight
        /// master IDs with a separate repository lookup and returns one ResponseEmployee inside a
        /// single-item list.
        /// </summary>
        public HRISResponse GetById(int id)
        {
            try
            {
                Employee emp = unitOfWork.EmployeeRepository.GetById(id);
                if (emp == null)
                {
                    return null;
                }

                // A master row that is not found gives an empty string for that name instead of
                // failing. For example, an employee whose MasterSkillsId has no matching row gets
                // Skills = "".
                MasterDesignation designation = unitOfWork.MasterDesignationRepository.GetFirst(x => x.MasterDesignationId == emp.MasterDesignationId);
                MasterDepartment department = unitOfWork.MasterDepartmentRepository.GetFirst(x => x.MasterDepartmentId == emp.MasterDepartmentId);
                MasterEmployementType employementType = unitOfWork.MasterEmployementTypeRepository.GetFirst(x => x.MasterEmployementTypeId == emp.MasterEmployementTypeId);
                MasterUserRole userRole = unitOfWork.MasterUserRoleRepository.GetFirst(x => x.MasterUserRoleId == emp.MasterUserRoleId);
                MasterEmployementStatus employementStatus = unitOfWork.MasterEmployementStatusRepository.GetFirst(x => x.MasterEmployementStatusId == emp.MasterEmployementStatusId);
                MasterBillingStatus billingStatus = unitOfWork.MasterBillingStatusRepository.GetFirst(x => x.MasterBillingStatusId == emp.MasterBillingStatusId);
                MasterExperience experience = unitOfWork.MasterExperienceRepository.GetFirst(x => x.MasterExperienceId == emp.MasterExperienceId);
                MasterSkills skills = unitOfWork.MasterSkillsRepository.GetFirst(x => x.MasterSkillsId == emp.MasterSkillsId);


                ResponseEmployee res = new ResponseEmployee()
                {
                    EmpId = emp.EmpId,
                    EmpCode = emp.EmpCode,
                    Name = emp.Name,
                    Email = emp.Email,
                    ContactNumber = emp.ContactNumber,
                    EmployeeImage = emp.EmployeeImage,
                    JoiningDate = emp.JoiningDate,
                    DOB = emp.DOB,
                    LeavingDate = emp.LeavingDate,
                    PersonnelSubarea = emp.PersonnelSubarea,
                    OrganizationalUnit = emp.OrganizationalUnit,
                    OrganizationalKey = emp.OrganizationalKey,
                    Position = emp.Position,
                    CostCenter = emp.CostCenter,
                    Street2 = emp.Street2,
                    Street3 = emp.Street3,
                    State = emp.State,
                    Nationality = emp.Nationality,
                    Gender = emp.Gender,
                    Designation = (designation == null) ? "" : designation.Name,
                    Department = (department == null) ? "" : department.Name,
                    EmployementType = (employementType == null) ? "" : employementType.Name,
                    EmployementStatus = (employementStatus == null) ? "" : employementStatus.Name,
                    UserRole = (userRole == null) ? "" : userRole.Name,
                    BillingStatus = (billingStatus == null) ? "" : billingStatus.Name,
                    Experience = (experience == null) ? "" : experience.Name,
                    Skills = (skills == null) ? "" : skills.Name
                };

                if (res != null)
                {
                    // The single result goes into a list, so callers get the same HRISResponse
                    // shape that Search and FilterTest return.
                    HRISResponse response = new HRISResponse();
                    response.employeeList = new List<ResponseEmployee>();
                    response.employeeList.Add(res);

                    return response;
                }

                return null;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns whatever the repository yields for the ID, as a raw entity with no master-name
        /// resolution.
        /// </summary>
        public Employee GetByIdTest(int id)
        {
            try
            {
                return unitOfWork.EmployeeRepository.GetById(id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies the request to the stored employee and returns the saved entity. It returns null
        /// when the request is null or when no employee has the ID.
        /// </summary>
        public Employee Update(int id, RequestEmployee employee)
        {
            try
            {
                if (employee != null)
                {
                    // The read, the save and Complete all run in one ambient transaction. If an
                    // exception escapes before Complete, disposing the scope rolls back any work
                    // enlisted in it.
                    using (TransactionScope scope = new TransactionScope())
                    {
                        Employee emp = unitOfWork.EmployeeRepository.GetById(id);

                        if (emp != null)
                        {
                            // Guarded fields keep their stored value when the request leaves them
                            // unset. An EmpCode or master ID of 0 or less, or an empty Name or
                            // Email, changes nothing; for example, a request with EmpCode 0 keeps
                            // the existing code.
                            emp.EmpCode = (employee.EmpCode>0) ? employee.EmpCode: emp.EmpCode;
                            emp.Name = (!String.IsNullOrEmpty(employee.Name)) ? employee.Name : emp.Name;
                            emp.Email = (!String.IsNullOrEmpty(employee.Email)) ? employee.Email : emp.Email;
                            // Unguarded fields are copied exactly as sent. This applies here and
                            // to the organisation, address and personal fields below, so a null
                            // value in the request clears the stored value.
                            emp.ContactNumber = employee.ContactNumber;
                            emp.EmployeeImage = employee.EmployeeImage;
                            emp.MasterDepartmentId = (employee.MasterDepartmentId>0)? employee.MasterDepartmentId: emp.MasterDepartmentId;
                            emp.MasterEmployementTypeId = (employee.MasterEmployementTypeId > 0) ? employee.MasterEmployementTypeId : emp.MasterEmployementTypeId;
                            emp.MasterDesignationId = (employee.MasterDesignationId >0)? employee.MasterDesignationId : emp.MasterDesignationId;
                            emp.MasterUserRoleId = (employee.MasterUserRoleId >0) ? employee.MasterUserRoleId : emp.MasterUserRoleId;
                            emp.MasterEmployementStatusId = (employee.MasterEmployementStatusId >0)? employee.MasterEmployementStatusId: emp.MasterEmployementStatusId;
                            // A date counts as unset when its text form is empty. A null nullable
                            // date prints as empty text, so an omitted JoiningDate, DOB or
                            // LeavingDate keeps the stored date.
                            emp.JoiningDate = (!String.IsNullOrEmpty(employee.JoiningDate.ToString())) ? employee.JoiningDate : emp.JoiningDate;
                            emp.DOB= (!String.IsNullOrEmpty(employee.DOB.ToString())) ? employee.DOB : emp.DOB;
                            emp.LeavingDate= (!String.IsNullOrEmpty(employee.LeavingDate.ToString())) ? employee.LeavingDate : emp.LeavingDate;
                            emp.PersonnelSubarea = employee.PersonnelSubarea;
                            emp.OrganizationalUnit = employee.OrganizationalUnit;
                            emp.OrganizationalKey = employee.OrganizationalKey;
                            emp.Position = employee.Position;
                            emp.CostCenter = employee.CostCenter;
                            emp.Street2 = employee.Street2;
                            emp.Street3 = employee.Street3;
                            emp.State = employee.State;
                            emp.Nationality = employee.Nationality;
                            emp.Gender = employee.Gender;
                            // A missing or non-positive UpdatedBy keeps the previous editor.
                            // UpdatedDate is stamped with local server time on every update that
                            // reaches this point.
                            emp.UpdatedBy = (employee.UpdatedBy > 0) ? employee.UpdatedBy : emp.UpdatedBy;
                            emp.UpdatedDate = DateTime.Now;

                            // Save must follow Update and come before Complete. When the ID is
                            // unknown, the method returns without calling Complete, so the scope
                            // ends uncommitted.
                            unitOfWork.EmployeeRepository.Update(emp);
                            unitOfWork.Save();
                            scope.Complete();
                            return emp;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Resolves department, designation and status by their display names, then filters
        /// employees. It returns null unless at least one of the three names matches a master row.
        /// </summary>
        public HRISResponse FilterTest(ResponseEmployee employee)
        {
            try
            {
                if (employee == null)
                {
                    return null;
                }

                MasterDepartment department = unitOfWork.MasterDepartmentRepository.GetFirst(x => x.Name==employee.Department);
                MasterDesignation designation = unitOfWork.MasterDesignationRepository.GetFirst(x => x.Name==employee.Designation);
                MasterEmployementStatus employeeStatus = unitOfWork.MasterEmployementStatusRepository.GetFirst(x => x.Name==employee.EmployementStatus);

                if (department!=null || designation!=null || employeeStatus!=null)
                {
                    // Each criterion compares the column either with the resolved or supplied
                    // value or with itself. For example, if only Department "HR" resolves, the
                    // query is constrained by that department, plus Name and JoiningDate when
                    // those are given.
                    List<Employee> filterList = unitOfWork.EmployeeRepository.GetMany(x => x.Name == ((!String.IsNullOrEmpty(employee.Name)) ? employee.Name : x.Name)                                                        
                                                         && x.MasterDesignationId == ((designation != null) ? designation.MasterDesignationId : x.MasterDesignationId)
                                                        && x.MasterDepartmentId == ((department != null) ? department.MasterDepartmentId: x.MasterDepartmentId )
                                                         && x.MasterEmployementStatusId == ((employeeStatus != null) ? employeeStatus.MasterEmployementStatusId : x.MasterEmployementStatusId)
                                                         && x.JoiningDate == ((!String.IsNullOrEmpty(employee.JoiningDate.ToString())) ? employee.JoiningDate : x.JoiningDate)).ToList<Employee>();

                    if (filterList!=null)
                    {
                        List<ResponseEmployee> filterEmployeeList = mapper.Map<List<Employee>, List<ResponseEmployee>>(filterList);

                        HRISResponse filterResponse = new HRISResponse();
                        filterResponse.employeeList = filterEmployeeList;

                        return filterResponse;
                    }
                }
                return null;                

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Filters by the request's master IDs and joining date, working on IDs directly, unlike
        /// FilterTest's name lookups. The results are returned as RequestEmployee DTOs inside a
        /// ResponseFilter.
        /// </summary>
        public ResponseFilter Filter(RequestEmployee employee)
        {
            try
            {
                if (employee == null)
                {
                    return null;
                }
                // A null request field makes its column compare with itself instead of with a
                // request value. For example, setting only MasterDepartmentId = 3 selects
                // employees by department 3 alone.
                List<Employee> filterList = unitOfWork.EmployeeRepository.GetMany(x =>
                                                         x.MasterDesignationId == ((employee.MasterDesignationId!=null) ? employee.MasterDesignationId: x.MasterDesignationId)                                                    
                                                        && x.MasterDepartmentId == ((employee.MasterDepartmentId !=null)? employee.MasterDepartmentId : x.MasterDepartmentId)
                                                         && x.MasterEmployementStatusId == ((employee.MasterEmployementStatusId!=null) ? employee.MasterEmployementStatusId : x.MasterEmployementStatusId)
                                                         && x.JoiningDate == ((employee.JoiningDate!=null) ? employee.JoiningDate : x.JoiningDate)).ToList<Employee>();

                if (filterList == null)
                {
                    return null;
                }
                List<RequestEmployee> filterEmployeeList = mapper.Map<List<Employee>, List<RequestEmployee>>(filterList);

                return new ResponseFilter() { 
                    employeeList = filterEmployeeList};

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the matching employee's EmpId, or 0 when no row matches or the match has a
        /// non-positive ID. The user name is compared case-insensitively and the password exactly.
        /// </summary>
        public int Authenticate(string userName, string password)
        {
            if(!String.IsNullOrEmpty(userName) ||  !String.IsNullOrEmpty(password))
            {
                Employee  employee = unitOfWork.EmployeeRepository.GetFirst(x => string.Equals(x.UserName, userName, StringComparison.OrdinalIgnoreCase) 
                && x.Password == password);

                if(employee != null && employee.EmpId>0)
                {
                    return employee.EmpId;
                }                
            }
            return 0;
        }

        public HRISResponse Search(string searchTerm)
        {
            try
            {
                // A null or empty term returns null instead of listing every employee.
                if (!String.IsNullOrEmpty(searchTerm))
                {
                    // TryParse leaves empCode at 0 when the term is not a number. So "ann" matches
                    // names containing "ann" in any case and also rows whose EmpCode is 0, while
                    // "42" matches EmpCode 42 or names containing "42".
                    int empCode = 0;
                    int.TryParse(searchTerm, out empCode);

                    List<Employee> filterList = unitOfWork.EmployeeRepository.GetMany(x => x.EmpCode == empCode || x.Name.ToLower().Contains(searchTerm.ToLower())).ToList<Employee>();

                    if (filterList != null)
                    {
                        List<ResponseEmployee> filterEmployeeList = mapper.Map<List<Employee>, List<ResponseEmployee>>(filterList);

                        HRISResponse filterResponse = new HRISResponse();
                        filterResponse.employeeList = filterEmployeeList;

                        return filterResponse;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills only the list named by filterOptionName, compared case-insensitively with the enum
        /// member names, or all four lists for "all". An unrecognised name returns an options
        /// object with no list assigned, while a null or empty name returns null.
        /// </summary>
        public ResponseFilterOption FilterOptions(string filterOptionName)
        {
            try
            {
                if (String.IsNullOrEmpty(filterOptionName))
                {
                    return null;
                }

                ResponseFilterOption options = new ResponseFilterOption();

                if (filterOptionName.ToLower().Equals(Utils.enumFilterOptions.designation.ToString().ToLower()))
                {
                    options.designation = unitOfWork.MasterDesignationRepository.GetAll().ToList();
                }
                else if (filterOptionName.ToLower().Equals(Utils.enumFilterOptions.department.ToString().ToLower()))
                {
                    options.department = unitOfWork.MasterDepartmentRepository.GetAll().ToList();
                }
                else if (filterOptionName.ToLower().Equals(Utils.enumFilterOptions.userRoles.ToString().ToLower()))
                {
                    options.userRole = unitOfWork.MasterUserRoleRepository.GetAll().ToList();
                }
                else if (filterOptionName.ToLower().Equals(Utils.enumFilterOptions.skills.ToString().ToLower()))
                {
                    options.skill = unitOfWork.MasterSkillsRepository.GetAll().ToList();
                }
                else if (filterOptionName.ToLower().Equals(Utils.enumFilterOptions.all.ToString().ToLower()))
                {
                    // The "all" option issues four separate full reads of the master tables.
                    options.designation = unitOfWork.MasterDesignationRepository.GetAll().ToList();
                    options.department = unitOfWork.MasterDepartmentRepository.GetAll().ToList();
                    options.userRole = unitOfWork.MasterUserRoleRepository.GetAll().ToList();
                    options.skill = unitOfWork.MasterSkillsRepository.GetAll().ToList();
                }

                return options;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
