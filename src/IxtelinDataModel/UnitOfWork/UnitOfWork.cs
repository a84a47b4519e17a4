/*
 * Gives callers one database context and typed repositories over it. Every repository property
 * builds a new GenericRepository on each access, but all of them wrap the same IxtelinContext.
 * Changes staged through any repository are therefore pending on one context, and a single Save
 * writes them together.
 */
using IxtelinDataModel.GenericRepository;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.DBContext;

namespace IxtelinDataModel.UnitOfWork
{
    public class UnitOfWork
    {
        /// <summary>
        /// Created once per UnitOfWork and kept for its whole lifetime. Every repository and every
        /// Save call goes through this instance, so tracked entities are shared across
        /// repositories.
        /// </summary>
        private IxtelinContext context = new IxtelinContext();

        /// <summary>
        /// Each read of this property returns a fresh repository. That is cheap because the
        /// constructor only fetches the context's DbSet, and two instances obtained this way see
        /// the same tracked data.
        /// </summary>
        public GenericRepository<Employee> EmployeeRepository => new GenericRepository<Employee>(context);
        public GenericRepository<EmployeeManagerMap> EmployeeManagerMapRepository => new GenericRepository<EmployeeManagerMap>(context);
        public GenericRepository<MasterDesignation> MasterDesignationRepository => new GenericRepository<MasterDesignation>(context);
        public GenericRepository<MasterDepartment> MasterDepartmentRepository => new GenericRepository<MasterDepartment>(context);
        public GenericRepository<MasterEmployementType> MasterEmployementTypeRepository => new GenericRepository<MasterEmployementType>(context);
        public GenericRepository<MasterUserRole> MasterUserRoleRepository => new GenericRepository<MasterUserRole>(context);
        public GenericRepository<MasterEmployementStatus> MasterEmployementStatusRepository => new GenericRepository<MasterEmployementStatus>(context);
        public GenericRepository<MasterBillingStatus> MasterBillingStatusRepository => new GenericRepository<MasterBillingStatus>(context);
        public GenericRepository<MasterExperience> MasterExperienceRepository => new GenericRepository<MasterExperience>(context);
        public GenericRepository<MasterSkills> MasterSkillsRepository => new GenericRepository<MasterSkills>(context);
        public GenericRepository<Office> OfficeRepository => new GenericRepository<Office>(context);
        public GenericRepository<WifiRouter> WifiRouterRepository => new GenericRepository<WifiRouter>(context);
        public GenericRepository<Device> DeviceRepository => new GenericRepository<Device>(context);
        public GenericRepository<Attendance> AttendanceRepository => new GenericRepository<Attendance>(context);
        public GenericRepository<Holiday> HolidayRepository => new GenericRepository<Holiday>(context);
        public GenericRepository<LeaveType> LeaveTypeRepository => new GenericRepository<LeaveType>(context);
        public GenericRepository<LeaveAllocation> LeaveAllocationRepository => new GenericRepository<LeaveAllocation>(context);
        public GenericRepository<CompensatoryOffDetail> CompensatoryOffDetailRepository => new GenericRepository<CompensatoryOffDetail>(context);
        public GenericRepository<LeaveDetail> LeaveDetailRepository => new GenericRepository<LeaveDetail>(context);
        public GenericRepository<Login> LoginRepository => new GenericRepository<Login>(context);
        public GenericRepository<User> UserRepository => new GenericRepository<User>(context);

        /// <summary>
        /// Until this runs, Insert, Update and Delete calls exist only in the context's change
        /// tracker. For example, inserting an Employee and an EmployeeManagerMap and then calling
        /// Save writes both in one SaveChanges. If SaveChanges throws, the staged changes stay
        /// tracked on the context.
        /// </summary>
        public void Save()
        {
            context.SaveChanges();
        }
    }
}
