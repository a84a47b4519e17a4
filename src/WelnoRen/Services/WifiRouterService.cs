/*
 * Reads and writes WiFi router rows through the unit of work's router repository and converts
 * entities to response objects with one AutoMapper mapper. Insert refuses a MAC address and BSSID
 * pair that is already stored. Update loads a row by id and overwrites only the fields the request
 * fills. UpdateByCondition rebuilds whole entities from a list of requests and writes them in one
 * transaction. Writes call Save inside a TransactionScope, so a failure before Complete leaves
 * nothing committed.
 */
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request.WifiRouter;
using IxtelinEntities.Entities.Response.WifiRouter;
using WelnoRen.IServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using AutoMapper;

namespace WelnoRen.Services
{
    public class WifiRouterService : IWifiRouterService
    {
        private UnitOfWork unitOfWork;
        /// <summary>
        /// Built once and shared by all instances, it knows only the WifiRouter to
        /// WifiRouterResponse map, so other type pairs passed to Map fail.
        /// </summary>
        private static readonly IMapper mapper = new MapperConfiguration(cfg =>
        {
            cfg.CreateMap<WifiRouter, WifiRouterResponse>();
        }).CreateMapper();

        public WifiRouterService(UnitOfWork _unitOfWork)
        {
            this.unitOfWork = _unitOfWork;
        }

        /// <summary>
        /// Method to return list of wifi routers
        /// </summary>
        /// <returns></returns>
        public IList<WifiRouterResponse> GetAll()
        {
            try
            {
                // ToList runs the query before mapping, so the mapper works on loaded entities.
                var routers = unitOfWork.WifiRouterRepository.GetAll().ToList();
                var response = mapper.Map<List<WifiRouter>, List<WifiRouterResponse>>(routers);
                return response;

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Method to get the routers with the matching MAC address and BSSID
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IEnumerable<WifiRouterResponse> GetByMACID(WifiRouterRequest request)
        {
            try
            {
                // A null or empty MAC address or BSSID becomes an empty string, so it only matches
                // rows whose value is empty.
                var macAddress = !string.IsNullOrEmpty(request.MacAddress) ? request.MacAddress.Trim() : string.Empty;
                var bssid = !string.IsNullOrEmpty(request.BSSID) ? request.BSSID.Trim() : string.Empty;

                var response = unitOfWork.WifiRouterRepository.GetMany(x => x.MacAddress.Trim().Equals(macAddress) && x.BSSID.Equals(bssid));
                return mapper.Map<IEnumerable<WifiRouter>, IEnumerable<WifiRouterResponse>>(response);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Method to insert new record for Wifi Router
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public int Insert(WifiRouterRequest request)
        {
            try
            {
                if (request != null)
                {
                    // The duplicate check trims values on both sides, so " AB:CD " and "AB:CD"
                    // count as the same router. A match returns 0 and inserts nothing, the same
                    // result as a null request.
                    var requestMacAddress = (request.MacAddress ?? string.Empty).Trim();
                    var requestBssid = (request.BSSID ?? string.Empty).Trim();
                    var wifiResponse = unitOfWork.WifiRouterRepository.GetFirst(x => x.MacAddress.Trim().Equals(requestMacAddress) && x.BSSID.Trim().Equals(requestBssid));
                    if (wifiResponse != null)
                    {
                        return 0;
                    }
                    using (TransactionScope ts = new TransactionScope())
                    {
                        // The row keeps the untrimmed request strings. A missing name, BSSID or
                        // MAC becomes an empty string, and an OfficeId, CreatedBy or UpdatedBy of
                        // zero or below becomes 1.
                        var wifirouter = new WifiRouter()
                        {
                            WifiRouterName = request != null && !string.IsNullOrEmpty(request.WifiRouterName) ? request.WifiRouterName : string.Empty,
                            BSSID = request != null && !string.IsNullOrEmpty(request.BSSID) ? request.BSSID : string.Empty,
                            MacAddress = request != null && !string.IsNullOrEmpty(request.MacAddress) ? request.MacAddress : string.Empty,
                            OfficeId = request != null && request.OfficeId > 0 ? request.OfficeId : 1,
                            IsApproved = request.IsApproved,
                            CreatedBy = request != null && request.CreatedBy > 0 ? request.CreatedBy : 1,
                            CreatedDate = DateTime.Now,
                            UpdatedBy = request != null && request.UpdatedBy > 0 ? request.UpdatedBy : 1,
                            UpdatedDate = DateTime.Now
                        };

                        unitOfWork.WifiRouterRepository.Insert(wifirouter);
                        unitOfWork.Save();
                        ts.Complete();

                        // The id is read from the entity after Save, so the caller gets the key as
                        // it stands once the row is saved.
                        return wifirouter.WifiRouterId;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// Method to update wifi router
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public WifiRouterResponse Update(WifiRouterRequest request)
        {
            try
            {
                if (request != null)
                {
                    // A missing row or a null request returns null without any write.
                    var wifirouter = unitOfWork.WifiRouterRepository.GetById(request.WifiRouterId);

                    using (TransactionScope ts = new TransactionScope())
                    {
                        if (null != wifirouter)
                        {
                            // Empty strings and non-positive numbers keep the stored value, while
                            // IsApproved is always taken from the request. For example, a request
                            // with id 5, an empty MAC, OfficeId 0 and IsApproved false keeps row
                            // 5's MAC and office but sets IsApproved to false. CreatedBy and
                            // CreatedDate are not touched.
                            wifirouter.BSSID = request != null && !string.IsNullOrEmpty(request.BSSID) ? request.BSSID : wifirouter.BSSID;
                            wifirouter.IsApproved = request != null ? request.IsApproved : wifirouter.IsApproved;
                            wifirouter.MacAddress = request != null && !string.IsNullOrEmpty(request.MacAddress) ? request.MacAddress : wifirouter.MacAddress;
                            wifirouter.OfficeId = request != null && request.OfficeId > 0 ? request.OfficeId : wifirouter.OfficeId;
                            wifirouter.UpdatedBy = request != null && request.UpdatedBy > 0 ? request.UpdatedBy : wifirouter.UpdatedBy;
                            wifirouter.UpdatedDate = DateTime.Now;
                            wifirouter.WifiRouterId = request != null && request.WifiRouterId > 0 ? request.WifiRouterId : wifirouter.WifiRouterId;
                            wifirouter.WifiRouterName = request != null && !string.IsNullOrEmpty(request.WifiRouterName) ? request.WifiRouterName : wifirouter.WifiRouterName;

                            unitOfWork.WifiRouterRepository.Update(wifirouter);
                            unitOfWork.Save();
                            ts.Complete();
                            // The response is mapped from the saved entity, so it shows the merged
                            // values rather than the raw request.
                            return mapper.Map<WifiRouter, WifiRouterResponse>(wifirouter);
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// Method to update full data or single property data based on condition from list
        /// </summary>
        /// <param name="request"></param>
        public void UpdateByCondition(List<WifiRouterRequest> request)
        {
            try
            {
                if (null != request)
                {
                    // Each request becomes a new entity rather than a loaded row, so every column
                    // is taken from the request, CreatedBy and CreatedDate included. Null strings
                    // are passed on as null. Only an OfficeId or UpdatedBy of exactly 0 is
                    // replaced by 1, while negative values pass through.
                    List<WifiRouter> wifirouters = request.ConvertAll<WifiRouter>(x => new WifiRouter()
                    {
                        BSSID = x.BSSID,
                        CreatedBy = x.CreatedBy,
                        CreatedDate = x.CreatedDate,
                        IsApproved = x.IsApproved,
                        MacAddress = x.MacAddress,
                        OfficeId = x.OfficeId == 0 ? 1 : x.OfficeId,
                        UpdatedBy = x.UpdatedBy == 0 ? 1 : x.UpdatedBy,
                        UpdatedDate = DateTime.Now,
                        WifiRouterId = x.WifiRouterId,
                        WifiRouterName = x.WifiRouterName
                    });
                    // All updates share one scope: Save runs per item, but if any item throws,
                    // Complete is never reached and none of this call's saves commit. A null or
                    // empty list writes nothing.
                    using (TransactionScope ts = new TransactionScope())
                    {
                        foreach (var item in wifirouters)
                        {
                            unitOfWork.WifiRouterRepository.Update(item);
                            unitOfWork.Save();
                        }
                        ts.Complete();
                    }

                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

    }
}
