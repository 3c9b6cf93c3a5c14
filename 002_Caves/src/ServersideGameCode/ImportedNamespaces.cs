// Namespaces the client scripts import; no type of them is used yet.
namespace ServersideGameCode.ServerMessages.RequestsWithResponses
{
}

namespace ServersideGameCode.ServerMessages.ServerResults
{
}

namespace ServersideGameCode.Mission
{
}
