// Namespaces the client scripts import; none of their types is used.
namespace ServersideGameCode.ServerMessages.RequestsWithResponses
{
}

namespace ServersideGameCode.ServerMessages.ServerResults
{
}

namespace ServersideGameCode.Mission
{
}
