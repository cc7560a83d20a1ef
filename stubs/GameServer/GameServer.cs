// Stand-in for the game's online server (K1 server): server-action rows, PvP players, lists, rewards and backups.
public static class GameServer
{
}
