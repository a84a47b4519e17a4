/*
 * Declares how a user name maps to an id, plus token generation, token validation against a user
 * id, Kill by token id and deletion by user id.
 */
using IxtelinEntities.Entities;

namespace WelnoRen.IServices
{
    public interface ILoginServices
    {
        int GetUserId(string uname);

        Login GenerateToken(int userId);

        bool ValidateToken(string tokenId, int userId);

        bool Kill(string tokenId);

        bool DeleteByUserId(int userId);
    }
}
