/*
 * Declares eight getters. Each returns a list of one master entity: billing status, department,
 * designation, employment status, employment type, experience, skills or user role.
 */
using IxtelinEntities.Entities;
using System.Collections.Generic;

namespace WelnoRen.IServices
{
    public interface IMasterDataServices
    {
        IList<MasterBillingStatus> GetAllBillingStatus();

        IList<MasterDepartment> GetAllMasterDepartment();

        IList<MasterDesignation> GetAllMasterDesignation();

        IList<MasterEmployementStatus> GetAllMasterEmployementStatus();

        IList<MasterEmployementType> GetAllMasterEmployementType();

        IList<MasterExperience> GetAllMasterExperience();

        IList<MasterSkills> GetAllMasterSkills();

        IList<MasterUserRole> GetAllMasterUserRole();
    }
}
