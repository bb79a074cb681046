using CaldeRex;

// Does a game script's part: logs through LogSystem with a named object as context.
var player = new UnityEngine.Object { name = "Player" };
LogSystem.Message(LogCategory.Gameplay, "spawned", player);
LogSystem.Warning(LogCategory.Audio, "clip missing", player);
LogSystem.Error(LogCategory.Loading, "level not found");

LogSystem.RemoveCategoryFromMask(LogCategory.Physics);
LogSystem.Message(LogCategory.Physics, "dropped: Physics is masked out");

LogSystem.Assert(LogCategory.Gameplay, player.name == "Enemy", "expected the enemy", player);

try
{
	throw new System.InvalidOperationException("save slot is locked");
}
catch (System.Exception e)
{
	LogSystem.Exception(LogCategory.SaveGame, e, player);
}
