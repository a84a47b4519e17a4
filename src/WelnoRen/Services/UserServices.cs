/*
 * Checks a user name and password against the user repository by exact equality of both, and
 * returns the matching user's id, or 0 when no row matches or its id is not positive.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using WelnoRen.IServices;

namespace WelnoRen.Services
{
    public class UserServices : IUserServices
    {
        private UnitOfWork unitOfWork;
        public UserServices(UnitOfWork _unitOfWork)
        {
            this.unitOfWork = _unitOfWork;
        }

        public int Authenticate(string userName, string password)
        {
            User user = unitOfWork.UserRepository.GetFirst(x => x.UserName == userName && x.Password == password);
            if (user != null && user.UserId > 0)
            {
                return user.UserId;
            }
            return 0;
        }

    }
}
