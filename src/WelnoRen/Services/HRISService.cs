/*
 * Creates and deletes employee records through one shared unit of work, wrapping each change in an
 * ambient TransactionScope. Create copies a request onto a new Employee entity and saves it.
 * Delete first checks that the id exists, then removes the matching rows. Any exception is
 * rethrown, so the scope is disposed without Complete and the transaction rolls back.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using WelnoRen.IServices;
using System;
using System.Transactions;

namespace WelnoRen.Services
{
    public partial class HRISService : IHRISService
    {
        #region --Constructor Creation
        /// <summary>
        /// Given by the caller and used by both methods, so their inserts, deletes and saves all go
        /// through the same unit of work.
        /// </summary>
        private UnitOfWork unitOfWork;

        public HRISService(UnitOfWork _unitOfWork) 
        {
            unitOfWork = _unitOfWork;
        }
        #endregion
        /// <summary>
        /// Returns 0 for a null request; otherwise it returns the EmpId the caller supplied, not a
        /// value read back after the save.
        /// </summary>
        public int Create(RequestEmployee employee)
        {
            try
            {
                if (employee != null)
                {
                    // Save runs before Complete, so if Save throws, disposing the scope rolls back
                    // the insert.
                    using (var scope = new TransactionScope())
                    {
                        // CreatedDate and UpdatedDate both get local DateTime.Now, taken a moment
                        // apart, so a new record shows as updated when it is created.
                        var employeeDetails = new Employee()
                        {
                            EmpId = employee.EmpId,
                            EmpCode = employee.EmpCode,
                            Name = employee.Name,
                            Email = employee.Email,
                            ContactNumber = employee.ContactNumber,
                            EmployeeImage = employee.EmployeeImage,
                            MasterDepartmentId = employee.MasterDepartmentId,
                            MasterEmployementTypeId = employee.MasterEmployementTypeId,
                            MasterDesignationId = employee.MasterDesignationId,
                            MasterUserRoleId = employee.MasterUserRoleId,
                            MasterEmployementStatusId = employee.MasterEmployementStatusId,
                            JoiningDate = employee.JoiningDate,
                            DOB = employee.DOB,
                            LeavingDate = employee.LeavingDate,
                            PersonnelSubarea = employee.PersonnelSubarea,
                            OrganizationalUnit = employee.OrganizationalUnit,
                            OrganizationalKey = employee.OrganizationalKey,
                            Position = employee.Position,
                            CostCenter = employee.CostCenter,
                            Street2 = employee.Street2,
                            Street3 = employee.Street3,
                            State = employee.State,
                            Nationality = employee.Nationality,
                            Gender = employee.Gender,
                            CreatedBy = employee.CreatedBy,
                            CreatedDate = DateTime.Now,
                            UpdatedBy = employee.UpdatedBy,
                            UpdatedDate = DateTime.Now
                        };
                        
                        unitOfWork.EmployeeRepository.Insert(employeeDetails);
                        unitOfWork.Save();
                        scope.Complete();

                        return employee.EmpId;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool Delete(int id)
        {
            try
            {
                using (var scope = new TransactionScope())
                {
                    // When the id is not found, it returns inside the scope without calling
                    // Complete; nothing has been changed, so the rollback is harmless.
                    if (unitOfWork.EmployeeRepository.GetById(id) == null)
                    {
                        return false;
                    }

                    // The delete matches by EmpId rather than by the loaded entity, so it removes
                    // every row whose EmpId equals id.
                    unitOfWork.EmployeeRepository.DeleteByCondition(x => x.EmpId == id);
                    unitOfWork.Save();
                    scope.Complete();

                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
