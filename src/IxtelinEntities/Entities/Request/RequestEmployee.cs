/*
 * Employee input data. EmpId, EmpCode, CreatedBy and UpdatedBy are non-nullable ints that default
 * to 0. Master-table ids and dates are nullable, so they can be omitted.
 */
using System;

namespace IxtelinEntities.Entities.Request
{
    public class RequestEmployee
    {
        public int EmpId { get; set; }
        public int EmpCode { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string ContactNumber { get; set; }
        public string EmployeeImage { get; set; }
        /// <summary>
        /// These nullable ids refer to the Master* lookup tables. ResponseEmployee returns them as
        /// names, not ids.
        /// </summary>
        public int? MasterDepartmentId { get; set; }
        public int? MasterEmployementTypeId { get; set; }
        public int? MasterDesignationId { get; set; }
        public int? MasterUserRoleId { get; set; }
        public int? MasterEmployementStatusId { get; set; }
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
        /// <summary>
        /// Program leaves both at 0, since it sets only EmpId, EmpCode and Name.
        /// </summary>
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
    }
}
