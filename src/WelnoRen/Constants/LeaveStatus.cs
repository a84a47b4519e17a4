/*
 * Values start at 1, so default(LeaveStatus), which is 0, names no member.
 */
namespace WelnoRen.Constants
{
    public enum LeaveStatus
    {
        Pending = 1,
        Approved = 2,
        Rejected = 3,
        Cancelled = 4
    }
}
