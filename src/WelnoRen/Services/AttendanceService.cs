/*
 * Records and reads employee attendance through a shared unit of work. InsertAttendance works out
 * the employee from the request or from the registered device, and the office from the Wi-Fi
 * router's MAC address, then saves one attendance row. GetAttendance groups the logged-in
 * employee's rows by calendar day and joins each day with its office to build one summary per day.
 * GetRouterDetails returns every stored Wi-Fi router.
 */
using IxtelinDataModel.UnitOfWork;
using System;
using System.Linq;
using System.Collections.Generic;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Response;
using WelnoRen.IServices;

namespace WelnoRen.Services
{
    public class AttendanceService : IAttendanceService
    {
        private UnitOfWork unitOfWork;
        public AttendanceService(UnitOfWork _unitOfWork)
        {
            unitOfWork = _unitOfWork;
        }
        public bool InsertAttendance(AttendanceRequest request)
        {
            try
            {
                int empid = 0;
                // The router whose MAC matches the request decides the office; when no router
                // matches, the office id falls back to 1.
                var wifi = unitOfWork.WifiRouterRepository.GetMany(x => x.MacAddress == request.WifiMacAddress).FirstOrDefault();
                // An explicit EmpId in the request wins; otherwise the employee is the one linked
                // to the device code.
                if(request.EmpId != null)
                {
                    empid = request.EmpId.Value;
                }
                else
                {
                    var dev = unitOfWork.DeviceRepository.GetMany(x => x.DeviceCode == request.DeviceId).FirstOrDefault();
                    empid = dev.EmpId.Value;
                }
                // The resolved employee is stored as owner, creator and updater, and both audit
                // dates use local time; check-in and check-out are copied as sent.
                Attendance att = new Attendance
                {
                    EmployeeId = empid,
                    OfficeId = wifi != null ? wifi.OfficeId : 1,
                    CheckInTime = request.CheckInTime,
                    CheckOutTime = request.CheckOutTime,
                    CreatedBy = empid,
                    CreatedDate = DateTime.Now,
                    UpdatedBy = empid,
                    UpdatedDate = DateTime.Now
                };
                unitOfWork.AttendanceRepository.Insert(att);
                // True is returned only after Save has committed the insert; any exception is
                // rethrown to the caller.
                unitOfWork.Save();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public AttendanceResponse GetAttendance(BaseRequest request)
        {
            AttendanceResponse response = new AttendanceResponse();
            try
            {
                var office = unitOfWork.OfficeRepository.GetAll();
                // Each row is keyed by the date of its check-in, or of its check-out when check-in
                // is null. Per day, the earliest non-null check-in and the latest check-out are
                // kept, with employee and office taken from the group's first row; rows at 09:00
                // in and 18:30 out on one day become one entry.
                var attendances = unitOfWork.AttendanceRepository.GetMany(x => x.EmployeeId == request.LoggedInEmpId).Select(x => new {EmpId = x.EmployeeId, OfficeId = x.OfficeId,Date=x.CheckInTime != null ?new DateTime(x.CheckInTime.Value.Year, x.CheckInTime.Value.Month, x.CheckInTime.Value.Day) : new DateTime(x.CheckOutTime.Value.Year,x.CheckOutTime.Value.Month,x.CheckOutTime.Value.Day), CheckInTime = x.CheckInTime, CheckOutTime = x.CheckOutTime }).GroupBy(a => a.Date).Select(grp => new {Date = grp.Key, values = grp.ToList(),CheckInTime=grp.OrderBy(x=>x.CheckInTime).Where(x=>x.CheckInTime!=null).Select(x=>x.CheckInTime).FirstOrDefault(),CheckOutTime=grp.OrderByDescending(x=>x.CheckOutTime).FirstOrDefault().CheckOutTime,EmpId=grp.FirstOrDefault().EmpId,OfficeId=grp.FirstOrDefault().OfficeId}).ToList();
                // The inner join drops any day whose office id has no office. Shift is the Hours
                // part of out minus in, so 09:00 to 18:30 gives 9.
                response.attendances = attendances.Join(office, att => att.OfficeId, off => off.OfficeId, (att, off) => new AttendanceDto
                {
                    Date = att.Date,
                    Office = off.Name,
                    CheckInTime = att.CheckInTime,
                    CheckOutTime = att.CheckOutTime,
                    Shift = att.CheckOutTime != null && att.CheckInTime != null ? (att.CheckOutTime.Value - att.CheckInTime.Value).Hours : (int?)null,
                    EmployeeId=att.EmpId
                }).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }
        public List<WifiRouter> GetRouterDetails()
        {
            List<WifiRouter> lstWifiRouter = new List<WifiRouter>();
            try
            {
                // ToList loads all routers at once.
                lstWifiRouter = unitOfWork.WifiRouterRepository.GetAll().ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstWifiRouter;
        }
    }
}
