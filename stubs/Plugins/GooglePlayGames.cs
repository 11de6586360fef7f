// Stand-in for the Google Play Games plug-in: the game's scripts name its namespaces and call
// nothing in them.
namespace GooglePlayGames
{
}

namespace GooglePlayGames.BasicApi
{
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
}
