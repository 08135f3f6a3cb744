/*
 * Declares authentication, first-time detection and access to the current user.
 */
namespace MedStaffBusiness
{
    using MedStaff.Domain;

    public interface IAuthentication
    {
        bool Authenticate();

        bool IsFirstTime();

        User CurrentUser { get; set; }
    }
}
