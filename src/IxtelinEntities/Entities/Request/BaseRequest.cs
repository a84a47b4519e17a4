/*
 * LoggedInEmpId is a non-nullable int, so it is 0 when a caller leaves it unset.
 */
namespace IxtelinEntities.Entities.Request
{
    public class BaseRequest
    {
        public int LoggedInEmpId { get; set; }
    }

    /// <summary>
    /// Page adds pageNumber and pageSize, which also default to 0 when left unset.
    /// </summary>
    public class Page : BaseRequest
    {
        public int pageNumber { get; set; }
        public int pageSize { get; set; }
    }
}
