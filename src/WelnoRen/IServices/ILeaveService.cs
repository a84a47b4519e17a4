namespace WelnoRen.IServices
{
    using IxtelinEntities.Entities;
    using IxtelinEntities.Entities.Request;
    using IxtelinEntities.Entities.Response;

    public interface ILeaveService
    {
        /// <summary>
        /// This method is to get the list of Holidays
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        HolidayResponse GetHolidays(HolidayRequest request);

        /// <summary>
        /// This method is to get leave details of the specific employee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        LeaveResponse GetLeaveDetails(BaseRequest request);

        /// <summary>
        /// This method is to to apply leave for an employee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        bool ApplyLeave(LeaveRequest request);

        /// <summary>
        /// This method is to to canccel leave leave for an employee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        bool CancelLeave(CancelLeaveRequest request);

        /// <summary>
        /// Get the history of leave for the specific employee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        LeaveHistoryResponse GetLeaveHistory(Page request);

        /// <summary>
        /// Get the list of leaves applied by employees reporting to a manager along with managers leaves
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        LeaveHistoryResponse GetEmployeeLeaves(Page request);

        /// <summary>
        /// Approve the leave applied by the employee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        bool ApproveLeave(CancelLeaveRequest request);

        /// <summary>
        /// Rejects the leave applied by the employee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        bool RejectLeave(CancelLeaveRequest request);
    }
}
