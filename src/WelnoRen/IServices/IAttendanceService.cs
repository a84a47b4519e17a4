namespace WelnoRen.IServices
{
    using IxtelinEntities.Entities;
    using IxtelinEntities.Entities.Request;
    using IxtelinEntities.Entities.Response;
    using System.Collections.Generic;

    /// <summary>
    /// Interface contains methods related to Attendance
    /// </summary>
    public interface IAttendanceService
    {
        /// <summary>
        /// Inserts the attendance of an employee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        bool InsertAttendance(AttendanceRequest request);

        /// <summary>
        /// Gets the attendance of an employee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        AttendanceResponse GetAttendance(BaseRequest request);

        /// <summary>
        /// Gets the list of WiFi Routers configured
        /// </summary>
        /// <returns></returns>
        List<WifiRouter> GetRouterDetails();
    }
}
