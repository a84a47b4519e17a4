/*
 * xUnit tests for the attendance and Wi-Fi router services. Each step uses a fresh service and
 * UnitOfWork, so each assertion reads saved rows rather than entities still held by an earlier
 * unit. Helpers create offices, build routers with a random 12-character MAC, and record check-ins
 * through the attendance service. The tests cover how attendance finds the employee and the
 * office, how a day's check-ins and check-outs collapse into one row, and what router insert,
 * update, batch update and MAC lookup return.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Request.WifiRouter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelnoRen.Services;
using Xunit;

namespace WelnoRen.Tests
{
    public class AttendanceAndWifiRouterTests
    {
        /// <summary>
        /// A new UnitOfWork per service call keeps each call's reads separate from the changes
        /// another call has already saved.
        /// </summary>
        private static AttendanceService NewAttendanceService()
        {
            return new AttendanceService(new UnitOfWork());
        }

        private static WifiRouterService NewRouterService()
        {
            return new WifiRouterService(new UnitOfWork());
        }

        private static WifiRouterRequest NewRouter(int officeId)
        {
            // The "N" format gives 32 hex digits with no dashes, and the first 12 become the MAC.
            // The same value is reused in the name and BSSID, so routers from other tests or runs
            // do not clash.
            string mac = Guid.NewGuid().ToString("N").Substring(0, 12);
            return new WifiRouterRequest { WifiRouterName = "Router " + mac, MacAddress = mac, BSSID = "bssid-" + mac, OfficeId = officeId };
        }

        /// <summary>
        /// The office is saved before it is returned, because callers read its OfficeId to attach
        /// routers.
        /// </summary>
        private static Office CreateOffice(string name)
        {
            var unitOfWork = new UnitOfWork();
            var office = new Office { Name = name };
            unitOfWork.OfficeRepository.Insert(office);
            unitOfWork.Save();
            return office;
        }

        /// <summary>
        /// Either time may be null, so one call can record only a check-in or only a check-out for
        /// the router with that MAC.
        /// </summary>
        private static void CheckIn(int empId, string mac, DateTime? checkInTime, DateTime? checkOutTime)
        {
            NewAttendanceService().InsertAttendance(new AttendanceRequest { EmpId = empId, WifiMacAddress = mac, CheckInTime = checkInTime, CheckOutTime = checkOutTime });
        }

        [Fact]
        public void InsertAttendanceFindsTheEmployeeByDeviceAndTheOfficeByTheRoutersMac()
        {
            Office office = CreateOffice("Pune");
            var router = NewRouter(office.OfficeId);
            NewRouterService().Insert(router);
            int empId = TestData.CreateEmployee("Device owner");
            var unitOfWork = new UnitOfWork();
            // Links a device code to the employee, so the first attendance below can name the
            // employee by DeviceId alone, without EmpId.
            unitOfWork.DeviceRepository.Insert(new Device { DeviceCode = "device-" + empId, EmpId = empId });
            unitOfWork.Save();

            Assert.True(NewAttendanceService().InsertAttendance(new AttendanceRequest { DeviceId = "device-" + empId, WifiMacAddress = router.MacAddress, CheckInTime = new DateTime(2026, 5, 4, 9, 0, 0) }));
            // A MAC that matches no router still counts as success. The final assertion expects
            // this row's office to be 1.
            Assert.True(NewAttendanceService().InsertAttendance(new AttendanceRequest { EmpId = empId, WifiMacAddress = "unknown", CheckInTime = new DateTime(2026, 5, 5, 9, 0, 0) }));

            // Ordering by check-in time puts the 4 May row (known router) before the 5 May row
            // (unknown MAC). So the expected offices are the router's office, then 1.
            var offices = new UnitOfWork().AttendanceRepository.GetMany(a => a.EmployeeId == empId).OrderBy(a => a.CheckInTime).Select(a => a.OfficeId);
            Assert.Equal(new[] { office.OfficeId, 1 }, offices);
        }

        [Fact]
        public void GetAttendanceKeepsTheFirstCheckInAndTheLastCheckOutOfADay()
        {
            Office office = CreateOffice("Chennai");
            var router = NewRouter(office.OfficeId);
            NewRouterService().Insert(router);
            int empId = TestData.CreateEmployee("Attendee");
            // April 1 gets check-ins at 10:00 and 9:00 and check-outs at 18:30 and 17:00, all out
            // of order. April 2 gets a single check-in.
            CheckIn(empId, router.MacAddress, new DateTime(2026, 4, 1, 10, 0, 0), null);
            CheckIn(empId, router.MacAddress, new DateTime(2026, 4, 1, 9, 0, 0), null);
            CheckIn(empId, router.MacAddress, null, new DateTime(2026, 4, 1, 18, 30, 0));
            CheckIn(empId, router.MacAddress, null, new DateTime(2026, 4, 1, 17, 0, 0));
            CheckIn(empId, router.MacAddress, new DateTime(2026, 4, 2, 9, 0, 0), null);

            var attendances = NewAttendanceService().GetAttendance(new BaseRequest { LoggedInEmpId = empId }).attendances.OrderBy(a => a.Date).ToList();

            Assert.Equal(2, attendances.Count);
            var first = attendances[0];
            // The first day keeps the earliest check-in (9:00), the latest check-out (18:30) and
            // the office name found through the router. From 9:00 to 18:30 is 9.5 hours, and the
            // expected Shift is 9.
            Assert.Equal(new object[] { new DateTime(2026, 4, 1), "Chennai", new DateTime(2026, 4, 1, 9, 0, 0), new DateTime(2026, 4, 1, 18, 30, 0), 9, empId },
                new object[] { first.Date, first.Office, first.CheckInTime, first.CheckOutTime, first.Shift, first.EmployeeId });
            // April 2 has no check-out, so no shift is expected for it.
            Assert.Null(attendances[1].Shift);
        }

        [Fact]
        public void GetRouterDetailsGivesTheRouters()
        {
            var router = NewRouter(1);
            int id = NewRouterService().Insert(router);

            // Exactly one router in the attendance service's list must carry the new id, and its
            // MAC must match.
            Assert.Equal(router.MacAddress, Assert.Single(NewAttendanceService().GetRouterDetails(), r => r.WifiRouterId == id).MacAddress);
        }

        [Fact]
        public void InsertAnswersTheNewIdAndZeroForARepeatedRouter()
        {
            // Office id 0 is passed, yet the read-back below expects OfficeId 1.
            var router = NewRouter(0);

            int id = NewRouterService().Insert(router);

            Assert.True(id > 0);
            // A second insert of the same request, with the same MAC, returns 0 instead of
            // creating a new id.
            Assert.Equal(0, NewRouterService().Insert(router));
            Assert.Equal(1, new UnitOfWork().WifiRouterRepository.GetById(id).OfficeId);
        }

        [Fact]
        public void GetAllGivesTheRouters()
        {
            var router = NewRouter(1);
            int id = NewRouterService().Insert(router);

            Assert.Equal(router.WifiRouterName, Assert.Single(NewRouterService().GetAll(), r => r.WifiRouterId == id).WifiRouterName);
            // One hundred parallel reads, each through its own service and UnitOfWork, must all
            // see the inserted router.
            Parallel.For(0, 100, i => Assert.Contains(NewRouterService().GetAll(), r => r.WifiRouterId == id));
        }

        [Fact]
        public void UpdateAnswersTheRouterAsSavedAndNullForAnUnknownId()
        {
            int id = NewRouterService().Insert(NewRouter(1));

            // Only the name and the approval flag are given. The returned object must reflect the
            // saved values.
            var updated = NewRouterService().Update(new WifiRouterRequest { WifiRouterId = id, WifiRouterName = "Renamed", IsApproved = true });

            Assert.Equal(new object[] { id, "Renamed", true }, new object[] { updated.WifiRouterId, updated.WifiRouterName, updated.IsApproved });
            Assert.Equal("Renamed", new UnitOfWork().WifiRouterRepository.GetById(id).WifiRouterName);
            // An id with no router returns null instead of an object.
            Assert.Null(NewRouterService().Update(new WifiRouterRequest { WifiRouterId = -1 }));
        }

        [Fact]
        public void UpdateByConditionSavesEachRouterOfTheListAndAddsOneWithoutAnId()
        {
            var first = NewRouter(1);
            var second = NewRouter(1);
            first.WifiRouterId = NewRouterService().Insert(first);
            second.WifiRouterId = NewRouterService().Insert(second);
            first.IsApproved = true;
            second.IsApproved = true;
            var added = NewRouter(1);
            // Counted before the batch call, so the assertion can require exactly one new row.
            int countBefore = new UnitOfWork().WifiRouterRepository.GetAll().Count();

            // first and second carry the ids from Insert and are updated in place. added has
            // WifiRouterId 0 and is inserted.
            NewRouterService().UpdateByCondition(new List<WifiRouterRequest> { first, second, added });

            var unitOfWork = new UnitOfWork();
            Assert.Equal(countBefore + 1, unitOfWork.WifiRouterRepository.GetAll().Count());
            Assert.NotNull(unitOfWork.WifiRouterRepository.GetFirst(r => r.MacAddress == added.MacAddress));
            Assert.True(unitOfWork.WifiRouterRepository.GetById(first.WifiRouterId).IsApproved);
            Assert.True(unitOfWork.WifiRouterRepository.GetById(second.WifiRouterId).IsApproved);
        }

        [Fact]
        public void GetByMACIDFindsTheRoutersWithThatMacAddressAndBSSID()
        {
            var router = NewRouter(1);
            int id = NewRouterService().Insert(router);

            // The MAC is padded with spaces, so the lookup must trim before comparing. The BSSID
            // must match too.
            var found = NewRouterService().GetByMACID(new WifiRouterRequest { MacAddress = " " + router.MacAddress + " ", BSSID = router.BSSID });

            Assert.Equal(id, Assert.Single(found).WifiRouterId);
        }
    }
}
