/*
 * xUnit tests for the login token service, the Utils helpers, user authentication and the
 * master-list service. Tokens are read straight from the Login table after each call, so the tests
 * check what was stored: the expiry window, the longer expiry after a valid check, and the rows
 * left after kill and delete. The remaining tests check name and password matching, the paging
 * helper and that each of the eight master lists returns a newly inserted row.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using System;
using System.Collections.Generic;
using System.Linq;
using WelnoRen.Common;
using WelnoRen.Services;
using Xunit;

namespace WelnoRen.Tests
{
    public class LoginUserAndMasterDataTests
    {
        private static LoginServices NewLoginServices()
        {
            return new LoginServices(new UnitOfWork());
        }

        /// <summary>
        /// Returns the first stored row with this token, or null once it has been removed.
        /// </summary>
        private static Login StoredToken(string token)
        {
            return new UnitOfWork().LoginRepository.GetFirst(t => t.Token == token);
        }

        [Fact]
        public void GenerateTokenStoresATokenThatExpiresAuthTokenExpirySecondsLater()
        {
            int empId = TestData.CreateEmployee("Token");

            Login login = NewLoginServices().GenerateToken(empId);

            Login stored = StoredToken(login.Token);
            Assert.Equal(empId, stored.EmpId);
            // Expiry lies 900 seconds after issue. The range allows one extra second.
            Assert.InRange((stored.ExpiresOn - stored.IssuedOn).TotalSeconds, 900, 901);
        }

        [Fact]
        public void ValidateTokenIsTrueForALiveTokenOfThatUserAndMovesItsExpiryOn()
        {
            int empId = TestData.CreateEmployee("Token");
            Login login = NewLoginServices().GenerateToken(empId);
            DateTime expiresOn = StoredToken(login.Token).ExpiresOn;

            // A valid check also pushes the stored expiry later.
            Assert.True(NewLoginServices().ValidateToken(login.Token, empId));

            Assert.True(StoredToken(login.Token).ExpiresOn > expiresOn);
            // The same token fails for a different user, and an unknown token fails too.
            Assert.False(NewLoginServices().ValidateToken(login.Token, empId + 1));
            Assert.False(NewLoginServices().ValidateToken(Guid.NewGuid().ToString(), empId));
        }

        [Fact]
        public void AnExpiredTokenIsNotValid()
        {
            int empId = TestData.CreateEmployee("Token");
            var unitOfWork = new UnitOfWork();
            // The token is inserted directly with an expiry an hour in the past and IsLoginStatus
            // true, so only the expiry can make it invalid.
            unitOfWork.LoginRepository.Insert(new Login { EmpId = empId, Token = "expired-" + empId, IssuedOn = DateTime.Now.AddHours(-2), ExpiresOn = DateTime.Now.AddHours(-1), IsLoginStatus = true });
            unitOfWork.Save();

            Assert.False(NewLoginServices().ValidateToken("expired-" + empId, empId));
        }

        [Fact]
        public void KillRemovesTheToken()
        {
            int empId = TestData.CreateEmployee("Token");
            Login login = NewLoginServices().GenerateToken(empId);

            // Kill returns true and removes the row, so the lookup below finds nothing.
            Assert.True(NewLoginServices().Kill(login.Token));

            Assert.Null(StoredToken(login.Token));
        }

        [Fact]
        public void DeleteByUserIdRemovesEveryTokenOfThatUser()
        {
            int empId = TestData.CreateEmployee("Token");
            NewLoginServices().GenerateToken(empId);
            NewLoginServices().GenerateToken(empId);
            // A token of another employee must survive the delete below.
            Login other = NewLoginServices().GenerateToken(TestData.CreateEmployee("Token"));

            Assert.True(NewLoginServices().DeleteByUserId(empId));

            Assert.Empty(new UnitOfWork().LoginRepository.GetMany(t => t.EmpId == empId));
            Assert.NotNull(StoredToken(other.Token));
        }

        [Fact]
        public void GetUserIdGivesTheEmpIdOfTheUserNameAndZeroForAnUnknownName()
        {
            int empId = TestData.CreateEmployeeWithLogin("secret");

            // The name is upper-cased here and still found, so the lookup ignores case. An unknown
            // name returns 0.
            Assert.Equal(empId, NewLoginServices().GetUserId("LOGIN" + empId));
            Assert.Equal(0, NewLoginServices().GetUserId("nobody-" + Guid.NewGuid()));
        }

        [Fact]
        public void IsValidLoginAnswersTrueOnlyForTheRightPassword()
        {
            int empId = TestData.CreateEmployeeWithLogin("secret");

            // IsValidLogin is static and checks the same employee's name and password. Only the
            // right password passes.
            Assert.True(Utils.IsValidLogin("login" + empId, "secret"));
            Assert.False(Utils.IsValidLogin("login" + empId, "wrong"));
        }

        [Fact]
        public void PaginationResponseGivesThePageOrTheWholeList()
        {
            var list = new List<int> { 1, 2, 3, 4, 5 };

            // Page 2 with a size of 2 skips 2 items and takes the next 2, giving 3 and 4 from 1 to
            // 5. An empty Page returns the whole list.
            Assert.Equal(new[] { 3, 4 }, new Utils().PaginationResponse(new Page { pageNumber = 2, pageSize = 2 }, list));
            Assert.Equal(list, new Utils().PaginationResponse(new Page(), list));
        }

        [Fact]
        public void UserServicesAuthenticateAnswersTheUserIdOrZero()
        {
            var unitOfWork = new UnitOfWork();
            // A GUID keeps the user name unique, so Authenticate finds this user alone.
            var user = new User { UserName = "user-" + Guid.NewGuid(), Password = "secret" };
            unitOfWork.UserRepository.Insert(user);
            unitOfWork.Save();

            // The right password returns the generated UserId, and a wrong one returns 0.
            Assert.Equal(user.UserId, new UserServices(new UnitOfWork()).Authenticate(user.UserName, "secret"));
            Assert.Equal(0, new UserServices(new UnitOfWork()).Authenticate(user.UserName, "wrong"));
        }

        [Fact]
        public void MasterDataServicesGiveTheEightLists()
        {
            // One shared unique name is inserted into all eight master lists in one Save.
            string name = "Master " + Guid.NewGuid();
            var unitOfWork = new UnitOfWork();
            unitOfWork.MasterBillingStatusRepository.Insert(new MasterBillingStatus { Name = name });
            unitOfWork.MasterDepartmentRepository.Insert(new MasterDepartment { Name = name });
            unitOfWork.MasterDesignationRepository.Insert(new MasterDesignation { Name = name });
            unitOfWork.MasterEmployementStatusRepository.Insert(new MasterEmployementStatus { Name = name });
            unitOfWork.MasterEmployementTypeRepository.Insert(new MasterEmployementType { Name = name });
            unitOfWork.MasterExperienceRepository.Insert(new MasterExperience { Name = name });
            unitOfWork.MasterSkillsRepository.Insert(new MasterSkills { Name = name });
            unitOfWork.MasterUserRoleRepository.Insert(new MasterUserRole { Name = name });
            unitOfWork.Save();
            var service = new MasterDataServices(new UnitOfWork());

            // One name sequence per list, in the same order as the inserts above.
            var names = new[]
            {
                service.GetAllBillingStatus().Select(x => x.Name),
                service.GetAllMasterDepartment().Select(x => x.Name),
                service.GetAllMasterDesignation().Select(x => x.Name),
                service.GetAllMasterEmployementStatus().Select(x => x.Name),
                service.GetAllMasterEmployementType().Select(x => x.Name),
                service.GetAllMasterExperience().Select(x => x.Name),
                service.GetAllMasterSkills().Select(x => x.Name),
                service.GetAllMasterUserRole().Select(x => x.Name)
            };

            // Every list must contain the name inserted into it.
            Assert.All(names, list => Assert.Contains(name, list));
        }
    }
}
