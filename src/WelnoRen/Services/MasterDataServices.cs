/*
 * Serves the master reference lists by reading each table through the unit of work passed to the
 * constructor. Every getter calls its repository's GetAll and turns the result into a List with
 * ToList, so a deferred query runs inside the call rather than when the caller enumerates. Any
 * exception is caught and thrown again to the caller. There is no filtering or ordering here.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using WelnoRen.IServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelnoRen.Services
{
    public class MasterDataServices : IMasterDataServices
    {
        /// <summary>
        /// Holds the UnitOfWork the caller supplied. This class neither creates nor disposes it, so
        /// its lifetime belongs to whoever built the service.
        /// </summary>
        private UnitOfWork unitOfWork;

        public MasterDataServices(UnitOfWork _unitOfWork)
        {
            this.unitOfWork = _unitOfWork;
        }

        public IList<MasterBillingStatus> GetAllBillingStatus()
        {
            try
            {
                // ToList copies the repository result into a new list here. The IList handed back
                // does not depend on the repository after the call returns.
                return this.unitOfWork.MasterBillingStatusRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public IList<MasterDepartment> GetAllMasterDepartment()
        {
            try
            {
                return this.unitOfWork.MasterDepartmentRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public IList<MasterDesignation> GetAllMasterDesignation()
        {
            try
            {
                return this.unitOfWork.MasterDesignationRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public IList<MasterEmployementStatus> GetAllMasterEmployementStatus()
        {
            try
            {
                return this.unitOfWork.MasterEmployementStatusRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public IList<MasterEmployementType> GetAllMasterEmployementType()
        {
            try
            {
                // This follows the same pattern as the other getters: one repository read,
                // returned in full in the order the repository yields it.
                return this.unitOfWork.MasterEmployementTypeRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public IList<MasterExperience> GetAllMasterExperience()
        {
            try
            {
                return this.unitOfWork.MasterExperienceRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public IList<MasterSkills> GetAllMasterSkills()
        {
            try
            {
                return this.unitOfWork.MasterSkillsRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public IList<MasterUserRole> GetAllMasterUserRole()
        {
            try
            {
                // An empty repository result gives an empty list rather than null.
                return this.unitOfWork.MasterUserRoleRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
