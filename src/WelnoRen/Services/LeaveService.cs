/*
 * Serves holiday and leave data for the logged-in employee through one shared unit of work.
 * Holidays are listed and split into normal and optional. Leave balances are built as
 * applied/allotted counts per leave type. Leave history is paged either for the employee's own
 * requests or for requests that name them as approver. Applying inserts a pending leave record,
 * while cancelling, approving or rejecting changes the status of an existing one, and each write
 * is committed only by the Save call that follows its Insert or Update.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Response;
using WelnoRen.Constants;
using WelnoRen.IServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelnoRen.Services
{
    public class LeaveService : ILeaveService
    {
        /// <summary>
        /// Shared by every method; reads and writes go through its repositories, and pending
        /// inserts and updates are committed only when Save is called.
        /// </summary>
        private UnitOfWork unitOfWork;

        public LeaveService(UnitOfWork _unitOfWork)
        {
            unitOfWork = _unitOfWork;
        }

        public HolidayResponse GetHolidays(HolidayRequest request)
        {
            try
            {
                // An allHolidays value of 1 returns every holiday, 0 returns only holidays dated
                // today or later, and any other value returns none. The query is deferred, so it
                // is enumerated again for each of the two lists built below.
                IEnumerable<HolidayModel> holidays = unitOfWork.HolidayRepository.GetAll()
                    .Where(x => request.allHolidays == 1
                    || (request.allHolidays == 0
                        && x.HolidayDate >= DateTime.Today))
                    .Select(x => new HolidayModel
                    {
                        date = x.HolidayDate,
                        name = x.Name,
                        isOptional = x.IsOptional
                    });

                HolidayResponse response = new HolidayResponse()
                {
                    normalHolidays = holidays.Where(x => x.isOptional == false).ToList(),
                    optionalHolidays = holidays.Where(x => x.isOptional == true).ToList()
                };

                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps each employee-to-manager row for empId to that manager's id and name through the
        /// Manager navigation property; an employee with no mapping gets an empty list.
        /// </summary>
        private List<Manager> GetManagers(int empId)
        {
            unitOfWork.EmployeeRepository.GetAll();
            unitOfWork.MasterDesignationRepository.GetAll();

            return unitOfWork.EmployeeManagerMapRepository.GetMany(x => x.EmployeeId == empId)
                .Select(map => new Manager
                {
                    mId = map.Manager.EmpId,
                    name = map.Manager.Name
                }).ToList();
        }

        public LeaveResponse GetLeaveDetails(BaseRequest request)
        {
            try
            {
                // The applied counts below group all of the employee's leave records by leave
                // type, whatever their status, so a type with two cancelled records still counts
                // 2.
                LeaveResponse response = new LeaveResponse();

                //Get all leave types
                IEnumerable<LeaveType> leaveTypes = unitOfWork.LeaveTypeRepository.GetAll();

                //Get alloted leaves
                var leaveAllocation = unitOfWork.LeaveAllocationRepository.GetAll().ToList();

                //Get Compensatory off
                var compOffList = unitOfWork.CompensatoryOffDetailRepository.GetAll();

                //Get applied leaves
                var leaveDetail = unitOfWork.LeaveDetailRepository
                    .GetMany(x => x.EmployeeId == request.LoggedInEmpId).GroupBy(p => p.LeaveTypeId, p => p.EmployeeId, (key, g) => new { LeaveTypeId = key, Count = g.Count() });

                // The same manager list is also attached to the leave history response.
                response.managers = GetManagers(request.LoggedInEmpId);

                // Only comp-off entries allocated to the logged-in employee become selectable
                // entries.
                response.compOffs = compOffList.Where(co => co.AllocatedTo == request.LoggedInEmpId)
                    .Select(co => new CompOff
                    {
                        compOffId = co.CompensatoryOffDetailsId,
                        label = co.Description
                    }).ToList();

                // Adds an allocation row for leave type 7 whose count is the number of comp-off
                // entries just listed. The row goes only into the in-memory list and is never
                // inserted into a repository.
                leaveAllocation.Add(new LeaveAllocation { LeaveTypeId = 7, Count = response.compOffs.Count });

                // Two left outer joins via DefaultIfEmpty keep every leave type, even one with no
                // records or no allocation, and a missing side counts as 0. Example: 2 applied
                // records and an allocation of 12 give "2/12", and no allocation gives "2/0". A
                // type with several allocation rows yields one entry per row.
                response.leaveCount = leaveTypes.SelectMany(lt => leaveDetail
                .Where(x => x.LeaveTypeId == lt.LeaveTypeId)
                .DefaultIfEmpty(), (lt, ld) => new { lt, ld })
                    .SelectMany(a => leaveAllocation
                    .Where(x => x.LeaveTypeId == a.lt.LeaveTypeId)
                    .DefaultIfEmpty(), (a, la) => new Leave
                    {
                        leaveTypeId = a.lt.LeaveTypeId,
                        label = a.lt.Name,
                        applied = string.Format("{0}/{1}", (a.ld != null ? a.ld.Count : 0), (la != null ? la.Count : 0))
                    }).ToList();

                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool ApplyLeave(LeaveRequest request)
        {
            try
            {
                // A default (minimum) start or end date is stored as null. Otherwise the start
                // keeps only its date at midnight and the end is set to 23:23:59 on its date. The
                // record always starts as Pending, with the requester as creator and updater.
                LeaveDetail leaveDetail = new LeaveDetail()
                {
                    LeaveTypeId = request.leaveTypeId,
                    StartDate = request.startDate <= DateTime.MinValue ? (DateTime?)null : new DateTime(request.startDate.Year, request.startDate.Month, request.startDate.Day),
                    EndDate = request.endDate <= DateTime.MinValue ? (DateTime?)null : new DateTime(request.endDate.Year, request.endDate.Month, request.endDate.Day, 23, 23, 59),
                    StartSessionId = request.startSession,
                    EndSessionId = request.endSession,
                    Description = request.reason,
                    ApproverId = request.managerId,
                    EmployeeId = request.LoggedInEmpId,
                    AllocatedLeaveId = request.compoffId,
                    LeaveStatusId = (int)LeaveStatus.Pending,
                    CreatedBy = request.LoggedInEmpId,
                    CreatedDate = DateTime.Now,
                    UpdatedBy = request.LoggedInEmpId,
                    UpdatedDate = DateTime.Now
                };

                // Insert only stages the record; Save writes it, and a failure there propagates
                // out as an exception.
                unitOfWork.LeaveDetailRepository.Insert(leaveDetail);
                unitOfWork.Save();

                // Never returns false; any failure reaches the caller as an exception.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool CancelLeave(CancelLeaveRequest request)
        {
            bool response = false;

            try
            {
                // An unknown leaveAppliedID returns false without writing anything. Otherwise the
                // status becomes Cancelled, the update stamp is set to the caller and the current
                // time, and the change is saved.
                LeaveDetail leaveDetail = unitOfWork.LeaveDetailRepository.GetById(request.leaveAppliedID);
                if (leaveDetail != null)
                {
                    leaveDetail.LeaveStatusId = (int)LeaveStatus.Cancelled;
                    leaveDetail.UpdatedBy = request.LoggedInEmpId;
                    leaveDetail.UpdatedDate = DateTime.Now;
                   
                    unitOfWork.LeaveDetailRepository.Update(leaveDetail);
                    unitOfWork.Save();

                    response = true;
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool ApproveLeave(CancelLeaveRequest request)
        {
            bool response = false;

            try
            {
                // Same flow as cancelling, but the status becomes Approved.
                LeaveDetail leaveDetail = unitOfWork.LeaveDetailRepository.GetById(request.leaveAppliedID);
                if (leaveDetail != null)
                {
                    leaveDetail.LeaveStatusId = (int)LeaveStatus.Approved;
                    leaveDetail.UpdatedBy = request.LoggedInEmpId;
                    leaveDetail.UpdatedDate = DateTime.Now;

                    unitOfWork.LeaveDetailRepository.Update(leaveDetail);
                    unitOfWork.Save();

                    response = true;
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool RejectLeave(CancelLeaveRequest request)
        {
            bool response = false;

            try
            {
                // Same flow as cancelling, but the status becomes Rejected.
                LeaveDetail leaveDetail = unitOfWork.LeaveDetailRepository.GetById(request.leaveAppliedID);
                if (leaveDetail != null)
                {
                    leaveDetail.LeaveStatusId = (int)LeaveStatus.Rejected;
                    leaveDetail.UpdatedBy = request.LoggedInEmpId;
                    leaveDetail.UpdatedDate = DateTime.Now;
                  
                    unitOfWork.LeaveDetailRepository.Update(leaveDetail);
                    unitOfWork.Save();

                    response = true;
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public LeaveHistoryResponse GetLeaveHistory(Page request)
        {
            try
            {
                LeaveHistoryResponse response = new LeaveHistoryResponse()
                {
                    managers = GetManagers(request.LoggedInEmpId)
                };

                // Loads all of the employee's leave records so that the paging check below can
                // count them.
                List<LeaveDetail> leaveDetail = unitOfWork.LeaveDetailRepository
                    .GetMany(x => x.EmployeeId == request.LoggedInEmpId).ToList();

                var leaveType = unitOfWork.LeaveTypeRepository.GetAll().ToList();

                // The inner join drops records whose leave type id has no match. Days is the
                // end-to-start span rounded: a leave starting at midnight and ending at 23:23:59
                // two days later spans about 2.97 days, which gives 3. A null date prints as empty
                // text and makes days null. Results are newest first, and page N skips
                // (N-1)*pageSize rows.
                response.history = leaveDetail.Join(leaveType, ld => ld.LeaveTypeId, lt => lt.LeaveTypeId,
                    (ld, lt) => new LeaveHistory
                    {
                        leaveId = ld.LeaveDetailId,
                        appliedOn = ld.CreatedDate,
                        approvalStatus = ld.LeaveStatusId,
                        dates = string.Format("{0:dd MMM yyyy} - {1:dd MMM yyyy}", ld.StartDate, ld.EndDate),
                        days = ld.EndDate != null && ld.StartDate != null ? (int?)Math.Round((ld.EndDate - ld.StartDate).Value.TotalDays) : null,
                        manager = ld.Approver.Name,
                        reason = ld.Description,
                        type = lt.Name
                    }).OrderByDescending(y => y.appliedOn).Skip(request.pageSize * (request.pageNumber - 1))
                    .Take(request.pageSize).ToList();

                // Computes the index of the last page from the record count. Example: 25 records
                // with pageSize 10 give (24)/10 = 2, so page 2 has more pages and page 3 does not.
                // With no records, -1/10 truncates to 0, so page 1 has none. A pageSize of 0
                // throws DivideByZeroException.
                int totalpages = (leaveDetail.Count - 1) / request.pageSize;
                response.hasMorePages = (request.pageNumber - 1) < totalpages;

                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public LeaveHistoryResponse GetEmployeeLeaves(Page request)
        {
            try
            {
                LeaveHistoryResponse response = new LeaveHistoryResponse();

                // Used to attach the name of the employee who applied to each record.
                var employees = unitOfWork.EmployeeRepository.GetAll();

                // Selects records where the logged-in employee is the approver, rather than the
                // applicant.
                List<LeaveDetail> leaveDetail = unitOfWork.LeaveDetailRepository
                    .GetMany(x => x.ApproverId == request.LoggedInEmpId).ToList();

                List<LeaveType> leaveType = unitOfWork.LeaveTypeRepository.GetAll().ToList();

                // Two inner joins, one on leave type and one on applicant, drop any record without
                // a match in either table. Sorting, day counting and date text follow the same
                // rules as the employee's own history.
                response.history = leaveDetail.Join(leaveType, ld => ld.LeaveTypeId, lt => lt.LeaveTypeId,
                    (ld, lt) => new { ld, lt })
                    .Join(employees, a => a.ld.EmployeeId, emp => emp.EmpId, (a, emp) => new LeaveHistory
                    {
                        leaveId = a.ld.LeaveDetailId,
                        appliedOn = a.ld.CreatedDate,
                        approvalStatus = a.ld.LeaveStatusId,
                        dates = string.Format("{0:dd MMM yyyy} - {1:dd MMM yyyy}", a.ld.StartDate, a.ld.EndDate),
                        days = a.ld.EndDate != null && a.ld.StartDate != null ? (int?)Math.Round((a.ld.EndDate - a.ld.StartDate).Value.TotalDays) : null,
                        reason = a.ld.Description,
                        type = a.lt.Name,
                        name = emp.Name
                    }).OrderByDescending(x => x.appliedOn).Skip(request.pageSize * (request.pageNumber - 1))
                    .Take(request.pageSize).ToList();

                // The page count uses the number of records before the joins, so records dropped
                // by a join still count toward hasMorePages.
                int totalpages = (leaveDetail.Count - 1) / request.pageSize;
                response.hasMorePages = (request.pageNumber - 1) < totalpages;

                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
