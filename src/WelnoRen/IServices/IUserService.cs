/*
 * Declares one method that turns a user name and password into an int.
 */
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Response;

namespace WelnoRen.IServices
{
    public interface IUserServices
    {
        int Authenticate(string userName, string password);
    }
}
