/*
 * Employee listing outputs. HRISResponse pairs a page of ResponseEmployee rows with a hasMorePages
 * flag. ResponseEmployee gives master-table values as display strings instead of ids.
 * ResponseFilter returns employees in the RequestEmployee input shape, and ResponseFilterOption
 * returns master entity lists as they are.
 */
using IxtelinEntities.Entities.Request;
using System;
using System.Collections.Generic;

namespace IxtelinEntities.Entities.Response
{
    public class HRISResponse
    {
        public List<ResponseEmployee> employeeList { get; set; }
        /// <summary>
        /// Program prints this flag next to the count of rows returned for page 1.
        /// </summary>
        public bool hasMorePages { get; set; }
    }

    public class ResponseEmployee
    {
        public int EmpId { get; set; }
        /// <summary>
        /// Nullable here, while RequestEmployee.EmpCode is a plain int.
        /// </summary>
        public int? EmpCode { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string ContactNumber { get; set; }
        public string EmployeeImage { get; set; }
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
        /// This and the string fields below hold names from the Master* tables, where
        /// RequestEmployee carries nullable ids.
        /// </summary>
        public string Designation { get; set; }
        public string Department { get; set; }
        public string EmployementType { get; set; }
        public string EmployementStatus { get; set; }
        public string UserRole { get; set; }
        public string BillingStatus { get; set; }
        public string Experience { get; set; }
        public string Skills { get; set; }
    }

    public class ResponseFilter
    {
        /// <summary>
        /// Reuses the request type, so its rows carry master ids, not the names used by
        /// ResponseEmployee.
        /// </summary>
        public List<RequestEmployee> employeeList { get; set; }
    }

    public class ResponseFilterOption
    {
        /// <summary>
        /// Master entities are returned directly, each with only its id and Name.
        /// </summary>
        public List<MasterDesignation> designation { get; set; }
        public List<MasterDepartment> department { get; set; }
        public List<MasterUserRole> userRole { get; set; }
        public List<MasterSkills> skill { get; set; }
    }
}
