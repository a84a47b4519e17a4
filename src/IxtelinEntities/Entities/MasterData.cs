/*
 * Lookup tables, each holding only an id and a name. ResponseFilterOption returns four of these
 * lists as they are.
 */
namespace IxtelinEntities.Entities
{
    /// <summary>
    /// The key MasterDesignationId is class name plus Id, so EF Core finds it without [Key]. All
    /// eight classes in this file follow that pattern.
    /// </summary>
    public class MasterDesignation
    {
        public int MasterDesignationId { get; set; }
        public string Name { get; set; }
    }

    public class MasterDepartment
    {
        public int MasterDepartmentId { get; set; }
        public string Name { get; set; }
    }

    public class MasterEmployementType
    {
        public int MasterEmployementTypeId { get; set; }
        public string Name { get; set; }
    }

    public class MasterUserRole
    {
        public int MasterUserRoleId { get; set; }
        public string Name { get; set; }
    }

    public class MasterEmployementStatus
    {
        public int MasterEmployementStatusId { get; set; }
        public string Name { get; set; }
    }

    public class MasterBillingStatus
    {
        public int MasterBillingStatusId { get; set; }
        public string Name { get; set; }
    }

    public class MasterExperience
    {
        public int MasterExperienceId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The plural class name matches MasterSkillsId, so the convention finds the key here, unlike
    /// CompensatoryOffDetail.
    /// </summary>
    public class MasterSkills
    {
        public int MasterSkillsId { get; set; }
        public string Name { get; set; }
    }
}
