using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request.WifiRouter;
using IxtelinEntities.Entities.Response.WifiRouter;
using System.Collections.Generic;

namespace WelnoRen.IServices
{
    /// <summary>
    /// Wifi Router interface to decalre all methods
    /// </summary>
    public interface IWifiRouterService
    {
        int Insert(WifiRouterRequest request);

        /// <summary>
        /// Method to get all wifi routers
        /// </summary>
        /// <returns></returns>
        IList<WifiRouterResponse> GetAll();

        /// <summary>
        /// Method to update Wifi router using primary key 
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        WifiRouterResponse  Update(WifiRouterRequest request);

        /// <summary>
        /// Method to update based on conditions
        /// </summary>
        /// <param name="request"></param>
        void UpdateByCondition(List<WifiRouterRequest> request);

        /// <summary>
        /// Method to get router details by mac id 
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        IEnumerable<WifiRouterResponse> GetByMACID(WifiRouterRequest request);
    }
}
