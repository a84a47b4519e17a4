/*
 * Returns the employees mapped to the logged-in manager, with their master-data names resolved,
 * optionally as one page. It loads each needed table into memory, keeps only employees that have a
 * manager-map row for the requesting manager, and left-joins each master table so an unmatched id
 * becomes an empty string instead of dropping the employee. The combined list is then sliced by
 * the page number and size on the request. Exceptions are passed on to the caller.
 */
using System;
using System.Linq;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Response;
using System.Transactions;
using WelnoRen.IServices;

namespace WelnoRen.Services
{
    public partial class HRISService : IHRISService
    {
        public HRISResponse GetByManagerId(Page request)
        {
            try
            {
                // Every employee and master table is fully read into a list here, so the joins
                // below run as LINQ to Objects in memory rather than in the database.
                var employee = unitOfWork.EmployeeRepository.GetAll().ToList();
                // Only map rows whose ManagerId equals the requesting employee's id are kept;
                // these rows decide which employees appear in the result.
                var employeeManagerMap = unitOfWork.EmployeeManagerMapRepository.GetMany(x => x.ManagerId == request.LoggedInEmpId).ToList();
                var designations = unitOfWork.MasterDesignationRepository.GetAll().ToList();
                var departments = unitOfWork.MasterDepartmentRepository.GetAll().ToList();
                var employementTypes = unitOfWork.MasterEmployementTypeRepository.GetAll().ToList();
                var userRoles = unitOfWork.MasterUserRoleRepository.GetAll().ToList();
                var employementStatuses = unitOfWork.MasterEmployementStatusRepository.GetAll().ToList();
                var billingStatuses = unitOfWork.MasterBillingStatusRepository.GetAll().ToList();
                var experiences = unitOfWork.MasterExperienceRepository.GetAll().ToList();
                var skillsList = unitOfWork.MasterSkillsRepository.GetAll().ToList();

                // The join with the map is an inner join: an employee with no matching map row is
                // excluded, and each matching map row yields its own output row. The later joins
                // use group-join plus DefaultIfEmpty, making them left joins: a missing master id
                // gives a null range variable, and a master table with several rows sharing an id
                // multiplies the output rows.
                var responseEmployee = (from emp in employee
                                        join mgrMap in employeeManagerMap
                                              on emp.EmpId equals mgrMap.EmployeeId
                                        join designation
                                              in designations
                                              on emp.MasterDesignationId equals designation.MasterDesignationId into resultDesignation
                                        from des in resultDesignation.DefaultIfEmpty()
                                        join department
                                              in departments
                                              on emp.MasterDepartmentId equals department.MasterDepartmentId into resultDepartment
                                        from dt in resultDepartment.DefaultIfEmpty()
                                        join empType
                                              in employementTypes
                                              on emp.MasterEmployementTypeId equals empType.MasterEmployementTypeId into resultET
                                        from et in resultET.DefaultIfEmpty()
                                        join userRole
                                              in userRoles
                                              on emp.MasterUserRoleId equals userRole.MasterUserRoleId into resultUR
                                        from ur in resultUR.DefaultIfEmpty()
                                        join employmentStatus
                                              in employementStatuses
                                              on emp.MasterEmployementStatusId equals employmentStatus.MasterEmployementStatusId into resultES
                                        from es in resultES.DefaultIfEmpty()
                                        join billingStatus
                                              in billingStatuses
                                              on emp.MasterBillingStatusId equals billingStatus.MasterBillingStatusId into resultBS
                                        from bs in resultBS.DefaultIfEmpty()
                                        join experience
                                              in experiences
                                              on emp.MasterExperienceId equals experience.MasterExperienceId into resultExp
                                        from exp in resultExp.DefaultIfEmpty()
                                        join skills
                                              in skillsList
                                              on emp.MasterSkillsId equals skills.MasterSkillsId into resultSkills
                                        from skill in resultSkills.DefaultIfEmpty()
                                        select new ResponseEmployee
                                        {
                                            // Null range variables from the left joins are turned
                                            // into 0 or string.Empty below, so the response never
                                            // carries null master names.
                                            EmpId = emp?.EmpId ?? 0,
                                            EmpCode = emp?.EmpCode,
                                            Name = emp?.Name,
                                            Email = emp?.Email,
                                            ContactNumber = emp?.ContactNumber,
                                            EmployeeImage = emp?.EmployeeImage,
                                            JoiningDate = emp?.JoiningDate,
                                            DOB = emp?.DOB,
                                            LeavingDate = emp?.LeavingDate,
                                            PersonnelSubarea = emp == null ? string.Empty : emp.PersonnelSubarea,
                                            OrganizationalUnit = emp == null ? string.Empty : emp.OrganizationalUnit,
                                            OrganizationalKey = emp == null ? string.Empty : emp.OrganizationalKey,
                                            Position = emp == null ? string.Empty : emp.Position,
                                            CostCenter = emp == null ? string.Empty : emp.CostCenter,
                                            Street2 = emp == null ? string.Empty : emp.Street2,
                                            Street3 = emp == null ? string.Empty : emp.Street3,
                                            State = emp == null ? string.Empty : emp.State,
                                            Nationality = emp == null ? string.Empty : emp.Nationality,
                                            Gender = emp == null ? string.Empty : emp.Gender,
                                            Designation = des == null ? string.Empty : des.Name,
                                            Department = dt == null ? string.Empty : dt.Name,
                                            EmployementType = et == null ? string.Empty : et.Name,
                                            EmployementStatus = es == null ? string.Empty : es.Name,
                                            UserRole = ur == null ? string.Empty : ur.Name,
                                            BillingStatus = bs == null ? string.Empty : bs.Name,
                                            Experience = exp == null ? string.Empty : exp.Name,
                                            Skills = skill == null ? string.Empty : skill.Name,
                                        }).ToList();
                // ToList always returns a list, so an employee-less result still produces a
                // response whose list is empty.
                if (responseEmployee != null)
                {
                    HRISResponse response = new HRISResponse();
                    var totalPages = 0;
                    // A positive pageNumber is treated as 1-based paging; zero or a negative value
                    // returns the whole list.
                    if (request.pageNumber > 0)
                    {
                        // With pageSize 10 and pageNumber 3, Skip(10 * 2) drops 20 rows and Take
                        // keeps rows 21 to 30. A page past the end gives an empty list.
                        response.employeeList = responseEmployee.Skip(request.pageSize * (request.pageNumber - 1)).Take(request.pageSize).ToList();
                        // This is the zero-based index of the last page, not a page count: 25 rows
                        // with pageSize 10 gives (25 - 1) / 10 = 2. A pageSize of 0 here throws
                        // DivideByZeroException, which reaches the caller.
                        totalPages = (responseEmployee.Count - 1) / request.pageSize;
                        // Compares the zero-based index of the requested page with the last index.
                        // For 25 rows and pageSize 10, page 2 gives 1 < 2, true, and page 3 gives
                        // 2 < 2, false. With no rows and pageSize above 1, (0 - 1) / pageSize
                        // truncates to 0, so page 1 reports false.
                        response.hasMorePages = request.pageNumber - 1 < totalPages;
                    }
                    else
                    {
                        // The full joined list is returned unpaged, and hasMorePages is false.
                        response.employeeList = responseEmployee;
                        totalPages = responseEmployee.Count;
                        response.hasMorePages = false;
                    }
                    return response;
                }
                return null;
            }
            catch (Exception ex)
            {

                // Any failure from the repositories or the query is thrown again to the caller. No
                // partial response is returned.
                throw ex;
            }
        }
    }
}
