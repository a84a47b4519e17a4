/*
 * Issues, checks and removes login tokens stored through the unit of work's login repository.
 * GetUserId turns a user name into an employee id, and GenerateToken saves a new token row for
 * that id. ValidateToken accepts a token only when it matches the id and has not expired, then
 * pushes its expiry forward. Kill and DeleteByUserId remove token rows. The expiry length in
 * seconds comes from the AuthTokenExpiry application setting, read on each call, and each write
 * runs Save inside its own TransactionScope.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using WelnoRen.Common;
using WelnoRen.IServices;
using System;
using System.Configuration;
using System.Linq;
using System.Transactions;

namespace WelnoRen.Services
{
    public class LoginServices : ILoginServices
    {
        private UnitOfWork _unitOfWork;

        public LoginServices(UnitOfWork unitOfWork)
        {
            this._unitOfWork = unitOfWork;
        }

        public int GetUserId(string uname)
        {
            try
            {
                // The user name is compared ignoring case, so "Alice" and "ALICE" find the same
                // employee; 0 is returned when no employee has that name.
                Employee employee = _unitOfWork.EmployeeRepository.GetFirst(x => string.Equals(x.UserName, uname, StringComparison.OrdinalIgnoreCase));
                return employee != null ? employee.EmpId : 0;

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public bool DeleteByUserId(int empId)
        {
            try
            {
                // Ids of zero or below skip the delete, but the check below still runs, so the
                // result is true whenever no login row carries that id.
                if (empId > 0)
                {
                    using (TransactionScope tr = new TransactionScope())
                    {
                        this._unitOfWork.LoginRepository.DeleteByCondition(x => x.EmpId == empId);
                        this._unitOfWork.Save();
                        tr.Complete();
                    }
                }
                return !_unitOfWork.LoginRepository.GetMany(x => x.EmpId == empId).Any();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public Login GenerateToken(int userId)
        {
            try
            {
                if (userId > 0)
                {
                    string tokenId = Guid.NewGuid().ToString();
                    DateTime issuedOn = DateTime.Now;
                    // A missing setting makes the token expire at the moment it is issued, so
                    // ValidateToken rejects it at once; with a setting of 900 the token expires 15
                    // minutes after issue.
                    DateTime expiresOn = ConfigurationManager.AppSettings[Utils.enumWebConfigAppSettings.AuthTokenExpiry.ToString()] == null ? DateTime.Now : DateTime.Now.AddSeconds(Convert.ToDouble(ConfigurationManager.AppSettings[Utils.enumWebConfigAppSettings.AuthTokenExpiry.ToString()]));

                    var authToken = new Login()
                    {
                        EmpId = userId,
                        Token = tokenId,
                        IssuedOn = issuedOn,
                        ExpiresOn = expiresOn,
                        IsLoginStatus = true
                    };
                    using (TransactionScope tr = new TransactionScope())
                    {
                        _unitOfWork.LoginRepository.Insert(authToken);
                        _unitOfWork.Save();
                        tr.Complete();
                    }
                    // ValidateToken later needs both this token string and the employee id.
                    return authToken;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public bool Kill(string tokenId)
        {
            try
            {
                using (TransactionScope tr = new TransactionScope())
                {
                    this._unitOfWork.LoginRepository.DeleteByCondition(t => t.Token == tokenId);
                    this._unitOfWork.Save();
                    tr.Complete();
                }

                // True when no row with this token remains after the delete, which includes a
                // token that never existed.
                return !this._unitOfWork.LoginRepository.GetMany(t => t.Token == tokenId).Any();

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        public bool ValidateToken(string tokenId, int userId)
        {
            try
            {
                // A token passes only if its token string, employee id and an expiry later than
                // now all match one row.
                var authTokenResult = _unitOfWork.LoginRepository.GetFirst(t => t.Token == tokenId && t.EmpId == userId && t.ExpiresOn > DateTime.Now);

                if (authTokenResult == null)
                {
                    return false;
                }

                using (TransactionScope tr = new TransactionScope())
                {
                    string expiryvalue = ConfigurationManager.AppSettings[Utils.enumWebConfigAppSettings.AuthTokenExpiry.ToString()];

                    // Each successful check resets the expiry to now plus the setting, so with 900
                    // a token stays valid as long as it is checked at least every 15 minutes; a
                    // missing setting converts to 0 and makes the token expire immediately.
                    authTokenResult.ExpiresOn = DateTime.Now.AddSeconds(Convert.ToDouble(expiryvalue));
                    _unitOfWork.LoginRepository.Update(authTokenResult);
                    _unitOfWork.Save();
                    tr.Complete();
                    return true;

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

    }
}
