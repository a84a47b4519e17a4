/*
 * Defines two entity shapes for the data layer. An employee record has a caller-supplied integer
 * key, nullable ids into master lists, dates, address and organisation fields, login fields and
 * audit stamps. A separate mapping row links an employee id to a manager id and can load the
 * manager's full Employee record.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IxtelinEntities.Entities
{
    public class Employee
    {
        /// <summary>
        /// DatabaseGeneratedOption.None means the store never assigns EmpId, so every insert must
        /// set a unique value itself. The tests read back the same EmpId that the request carried.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EmpId { get; set; }
        public int EmpCode { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string ContactNumber { get; set; }
        public string EmployeeImage { get; set; }
        /// <summary>
        /// Each nullable Master...Id points at a row in one master list, and null means unset. The
        /// services turn these ids into names in their results, such as Designation or Department.
        /// </summary>
        public int? MasterDepartmentId { get; set; }
        public int? MasterEmployementTypeId { get; set; }
        public int? MasterDesignationId { get; set; }
        public int? MasterUserRoleId { get; set; }
        public int? MasterEmployementStatusId { get; set; }
        public int? MasterBillingStatusId { get; set; }
        public int? MasterExperienceId { get; set; }
        public int? MasterSkillsId { get; set; }
        public DateTime? JoiningDate { get; set; }
        public DateTime? DOB { get; set; }
        public DateTime? LeavingDate { get; set; }
        public string PersonnelSubarea { get; set; }
        public string OrganizationalUnit { get; set; }
        public string OrganizationalKey { get; set; }
        public string Position { get; set; }
        public string CostCenter { get; set; }
        public string Street2 { get; set; }
        public string Street3 { get; set; }
        public string State { get; set; }
        public string Nationality { get; set; }
        public string Gender { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int UpdatedBy { get; set; }
        public DateTime UpdatedDate { get; set; }
    }

    /// <summary>
    /// One row per employee-to-manager link. The tests read an employee's team by finding every row
    /// with a given ManagerId.
    /// </summary>
    public class EmployeeManagerMap
    {
        public int EmployeeManagerMapId { get; set; }
        public int EmployeeId { get; set; }
        public int ManagerId { get; set; }

        /// <summary>
        /// The attribute ties Manager to ManagerId, so the navigation loads the Employee whose key
        /// equals ManagerId. EmployeeId has no navigation of its own.
        /// </summary>
        [ForeignKey("ManagerId")]
        public virtual Employee Manager { get; set; }
    }
}
