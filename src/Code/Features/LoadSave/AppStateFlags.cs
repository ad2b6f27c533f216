using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features.LoadSave
{
    /// <summary>
    /// Developer mode: saves are marked as such and analytics are not sent.
    /// </summary>
    [AppState]
    [Unique]
    public class DungeonMaster : IComponent
    {
    }

    /// <summary>
    /// Set while a save is written; the frozen features skip their systems meanwhile.
    /// </summary>
    [AppState]
    [Unique]
    public class FreezeSimForSaving : IComponent
    {
    }

    /// <summary>
    /// Set while a game is set up or loaded; saving waits, and its removal creates the quests.
    /// </summary>
    [AppState]
    [Unique]
    public class GameIsSettingUp : IComponent
    {
    }
}
