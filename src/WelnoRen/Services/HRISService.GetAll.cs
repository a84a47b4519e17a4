/*
 * Builds a paged list of employees for display, with each employee's lookup codes replaced by
 * readable names. The method loads every employee and eight master lookup tables through the
 * class's unitOfWork field, then left-joins them in memory into flat ResponseEmployee rows. It
 * then cuts one page from those rows according to the Page request and reports whether more pages
 * follow.
 */
using IxtelinDataModel;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Response;
using WelnoRen.IServices;
using System;
using System.Linq;

namespace WelnoRen.Services
{
    public partial class HRISService : IHRISService
    {
        public HRISResponse GetAll(Page request)
        {
            try
            {
                // Each ToList pulls the whole table into memory, so the joins and paging below run
                // as LINQ to Objects over lists rather than as one database query.
                var employee = unitOfWork.EmployeeRepository.GetAll().ToList();
                var designation = unitOfWork.MasterDesignationRepository.GetAll().ToList();
                var department = unitOfWork.MasterDepartmentRepository.GetAll().ToList();
                var employementType = unitOfWork.MasterEmployementTypeRepository.GetAll().ToList();
                var userRole = unitOfWork.MasterUserRoleRepository.GetAll().ToList();
                var employementStatus = unitOfWork.MasterEmployementStatusRepository.GetAll().ToList();
                var billingStatus = unitOfWork.MasterBillingStatusRepository.GetAll().ToList();
                var experience = unitOfWork.MasterExperienceRepository.GetAll().ToList();               
                var skills = unitOfWork.MasterSkillsRepository.GetAll().ToList();
                // Each join-into followed by DefaultIfEmpty is a left outer join, so an employee
                // with no matching lookup row is kept with that range variable set to null. If a
                // lookup list holds two rows with the same id, the employee appears once per
                // match, and these repeats multiply across the joins.
                var query = (from emp in employee
                             join designations in designation on emp.MasterDesignationId equals designations.MasterDesignationId
                             into resultDesignation
                             from des in resultDesignation.DefaultIfEmpty()
                             join deptID in department on emp.MasterDepartmentId equals deptID.MasterDepartmentId
                             into resultDepartment
                             from dt in resultDepartment.DefaultIfEmpty()
                             join etID in employementType on emp.MasterEmployementTypeId equals etID.MasterEmployementTypeId
                             into resultET
                             from et in resultET.DefaultIfEmpty()
                             join userRoleID in userRole on emp.MasterUserRoleId equals userRoleID.MasterUserRoleId
                             into resultUR
                             from ur in resultUR.DefaultIfEmpty()
                             join employmentStatusID in employementStatus on emp.MasterEmployementStatusId equals employmentStatusID.MasterEmployementStatusId
                             into resultES
                             from es in resultES.DefaultIfEmpty()
                             join billingStatusID in billingStatus on emp.MasterBillingStatusId equals billingStatusID.MasterBillingStatusId
                             into resultBS
                             from bs in resultBS.DefaultIfEmpty()
                             join experienceID in experience on emp.MasterExperienceId equals experienceID.MasterExperienceId
                             into resultExp
                             from exp in resultExp.DefaultIfEmpty()
                             join skillsID in skills on emp.MasterSkillsId equals skillsID.MasterSkillsId
                             into resultSkills
                             from skill in resultSkills.DefaultIfEmpty()
                             select new ResponseEmployee()
                             {
                                 // The lookup names are filled further down in the same way: a
                                 // null lookup becomes an empty string rather than null, while the
                                 // nullable employee fields use ?. and can stay null.
                                 EmpId = emp == null ? 0 : emp.EmpId,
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
                if (query != null)
                {
                    HRISResponse hrisResponse = new HRISResponse();
                    int totalPages = 0;
                    // Page numbers count from 1. A pageNumber of zero or less skips paging and
                    // returns every joined row.
                    if (request.pageNumber > 0)
                    {
                        // Example: with pageSize 10 and pageNumber 3, the first 20 rows are
                        // skipped and rows 21 to 30 are taken. A last page that runs short simply
                        // returns fewer rows.
                        hrisResponse.employeeList = query.Skip(request.pageSize * (request.pageNumber - 1)).Take(request.pageSize).ToList();
                        // This value is the zero-based index of the last page, not a page count.
                        // With 25 rows and pageSize 10, (25-1)/10 gives 2, so pages 1 to 3 exist.
                        // With 0 rows, integer division truncates -1/10 to 0. A pageSize of 0
                        // throws DivideByZeroException here.
                        totalPages = ((query.Count() - 1) / request.pageSize);
                        // With 25 rows and pageSize 10, page 2 gives 1 < 2, which is true, and
                        // page 3 gives 2 < 2, which is false, so only the last page reports no
                        // more pages.
                        hrisResponse.hasMorePages = (request.pageNumber - 1) < totalPages;
                    }
                    else
                    {
                        // In unpaged mode the full joined list is returned as it is, and
                        // hasMorePages stays false.
                        hrisResponse.employeeList = query;
                        totalPages = query.Count();
                        hrisResponse.hasMorePages = false;
                    }
                    return hrisResponse;
                }
                return null;
            }
            catch (Exception ex)
            {
                // Any exception raised while loading, joining or paging reaches the caller. No
                // partial response is returned.
                throw ex;
            }
        }
    }
}
