/*
 * Static helpers check a login and register AutoMapper maps from Employee to the request and
 * response types. An instance helper slices a list into one page.
 */
using AutoMapper;
using IxtelinDataModel.UnitOfWork;
using IxtelinEntities.Entities;
using IxtelinEntities.Entities.Request;
using IxtelinEntities.Entities.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using WelnoRen.Services;

namespace WelnoRen.Common
{
    public class Utils
    {
        public enum enumFilterOptions { all, designation, department, userRoles, skills }

        public enum enumWebConfigAppSettings { AuthTokenExpiry }

        public static bool IsValidLogin(string uname, string pass)
        {
            // Each call builds a new HRISService over a new UnitOfWork. The login counts as valid
            // when Authenticate returns a number above zero.
            return new HRISService(new UnitOfWork()).Authenticate(uname, pass) > 0;
        }

        public static void AutoMapperConfig(IMapperConfigurationExpression cfg)
        {
            try
            {
                cfg.CreateMap<Employee, RequestEmployee>();
                cfg.CreateMap<Employee, ResponseEmployee>();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<T> PaginationResponse<T>(Page request, List<T> entity)
        {
            // Page numbers start at 1, so pageSize 10 with pageNumber 3 skips 20 items and takes
            // 10. A pageNumber of 0 or less returns the whole list unchanged.
            return request.pageNumber > 0 ? entity.Skip(request.pageSize * (request.pageNumber - 1)).Take(request.pageSize).ToList() : entity;
        }

    }
}
