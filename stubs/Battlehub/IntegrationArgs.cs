// Stands in for Battlehub's integration arguments (Battlehub.Integration), the type that IntegrationHandler names.
namespace Battlehub.Integration
{
    public class IntegrationArgs { }
}
