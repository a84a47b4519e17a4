using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Response;

namespace WelnoRen.IServices
{
    public interface IHRISService
    {
        /// <summary>
        /// Method to get all emplooyee
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        HRISResponse GetAll(Page request);

        /// <summary>
        /// Method to get single employee
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        HRISResponse GetById(int id);

        /// <summary>
        /// Method to create new employee
        /// </summary>
        /// <param name="employee"></param>
        /// <returns></returns>
        int Create(RequestEmployee employee);

        /// <summary>
        /// Method to update employee
        /// </summary>
        /// <param name="employee"></param>
        /// <returns></returns>
        Employee Update(int id, RequestEmployee employee);

        /// <summary>
        /// Method to delete employee
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        bool Delete(int id);

        /// <summary>
        /// Method to Filter Employee
        /// </summary>
        /// <param name="employee"></param>
        /// <returns></returns>
        ResponseFilter Filter(RequestEmployee employee);

        /// <summary>
        /// Method to authenticate login
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        int Authenticate(string userName, string password);

        /// <summary>
        /// Method to search employee
        /// </summary>
        /// <param name="searchTerm"></param>
        /// <returns></returns>
        HRISResponse Search(string searchTerm);

        HRISResponse GetByManagerId(Page request);

        ResponseFilterOption FilterOptions(string filterOptionName);

    }
}
