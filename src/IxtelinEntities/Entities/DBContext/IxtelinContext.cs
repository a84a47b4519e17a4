/*
 * Defines the EF Core context that maps every entity to a PostgreSQL database through Npgsql. Each
 * DbSet here matches a repository exposed by UnitOfWork. The connection string is read from
 * application configuration when the context is first configured, and one convention sets how
 * DateTime columns are typed.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Configuration;

namespace IxtelinEntities.Entities.DBContext
{
    public class IxtelinContext : DbContext
    {
        public DbSet<Employee> Employee { get; set; }
        public DbSet<EmployeeManagerMap> EmployeeManagerMap { get; set; }
        public DbSet<MasterDesignation> MasterDesignation { get; set; }
        public DbSet<MasterDepartment> MasterDepartment { get; set; }
        public DbSet<MasterEmployementType> MasterEmployementType { get; set; }
        public DbSet<MasterUserRole> MasterUserRole { get; set; }
        public DbSet<MasterEmployementStatus> MasterEmployementStatus { get; set; }
        public DbSet<MasterBillingStatus> MasterBillingStatus { get; set; }
        public DbSet<MasterExperience> MasterExperience { get; set; }
        public DbSet<MasterSkills> MasterSkills { get; set; }
        public DbSet<Office> Office { get; set; }
        public DbSet<WifiRouter> WifiRouter { get; set; }
        public DbSet<Device> Device { get; set; }
        public DbSet<Attendance> Attendance { get; set; }
        public DbSet<Holiday> Holiday { get; set; }
        public DbSet<LeaveType> LeaveType { get; set; }
        public DbSet<LeaveAllocation> LeaveAllocation { get; set; }
        public DbSet<CompensatoryOffDetail> CompensatoryOffDetail { get; set; }
        public DbSet<LeaveDetail> LeaveDetail { get; set; }
        public DbSet<Login> Login { get; set; }
        public DbSet<User> User { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Runs on the context's first use, not in the constructor. If the configuration has no
            // "IxtelinContext" entry, ConnectionStrings returns null and reading ConnectionString
            // throws NullReferenceException.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["IxtelinContext"].ConnectionString);
        }

        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // Npgsql otherwise maps DateTime to timestamp with time zone, which accepts only
            // UTC-kind values. Mapping it to timestamp without time zone stores the value as
            // given, so local values such as DateTime.Today can be saved.
            configurationBuilder.Properties<DateTime>().HaveColumnType("timestamp without time zone");
        }
    }
}
