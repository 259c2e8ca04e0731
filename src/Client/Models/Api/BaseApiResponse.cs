/*
 * Empty base class for API response types.
 */
namespace Client.Models.Api;

public class BaseApiResponse
{
}
