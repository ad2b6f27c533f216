using System;
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Features.LoadSave;
using Code.Lib;
using Entitas;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveGameTests : IDisposable
    {
        public SaveGameTests()
        {
            Sim.ClearPrefs();
            // SaveTheGame hands its follow-up to the dispatcher, which needs a live instance.
            if (UnityEngine.Object.FindObjectOfType<UnityMainThreadDispatcher>() == null)
            {
                new GameObject("Dispatcher").AddComponent<UnityMainThreadDispatcher>();
            }
        }

        public void Dispose()
        {
            Sim.ClearPrefs();
        }

        /// <summary>
        /// Every entity as the sorted JSON of its components, without the ones a load rebases
        /// (game time and timers).
        /// </summary>
        static List<string> Snapshot(IEnumerable<Entity> _entities)
        {
            return _entities
                .Select(_e => _e.GetComponents().Where(_c => !(_c is View || _c is CurrentTime || _c is Timestamp)))
                .Select(_c => StringSerializationApi.Serialize(_c.Cast<object>().ToArray(), true))
                .OrderBy(_s => _s, StringComparer.Ordinal)
                .ToList();
        }

        static Sim SavedWoodcutterGame()
        {
            var sim = new Sim(true);
            sim.Build(BuildingType.Settlement, -3, 0);
            sim.Build(BuildingType.Woodcutter, -3, 0);
            sim.Run(6);
            sim.SetAmount(sim.Village, ResourceType.Food, 5);
            Assert.True(GameSaveSystem.Save(sim.Contexts));
            Assert.True(SaveGameTools.HasSaveGame());
            return sim;
        }

        [Fact]
        public void SavedGameLoadsBackWithTheSameComponents()
        {
            var saved = SavedWoodcutterGame();
            var woodcutter = saved.Cell(-3, 0);
            var cycleLeft = woodcutter.timestamp.Time - saved.Contexts.game.currentTime.Time;

            // The new run finds the save: setup is skipped and the load system rebuilds the game.
            var loaded = new Sim(true);

            Assert.Equal(Snapshot(saved.Contexts.game.GetEntities()), Snapshot(loaded.Contexts.game.GetEntities()));
            Assert.Equal(Snapshot(saved.Contexts.gameMetaState.GetEntities()), Snapshot(loaded.Contexts.gameMetaState.GetEntities()));
            Assert.False(loaded.Contexts.gameMetaState.saveGameInfo.Dirty);
            // The grids are rebuilt around the loaded cells, and the running cycle keeps its rest.
            var cell = loaded.Cell(-3, 0);
            Assert.Equal(BuildingType.Woodcutter, cell.building.Data);
            Assert.Equal(cycleLeft - 0.1f, cell.timestamp.Time - loaded.Contexts.game.currentTime.Time, 3);
            var wood = loaded.Amount(cell, ResourceType.Wood);
            loaded.Run(cell.resourceProducer.CycleTime);
            Assert.True(loaded.Amount(cell, ResourceType.Wood) > wood);
        }

        [Fact]
        public void EditedSaveIsTamperedAndASaveWithoutHashIsNot()
        {
            SavedWoodcutterGame();
            var json = CompressionUtil.DecompressFromBase64(PlayerPrefs.GetString("save"));
            var edited = json.Replace("\"Amount\":[5,", "\"Amount\":[500,");
            Assert.NotEqual(json, edited);

            PlayerPrefs.SetString("save", CompressionUtil.CompressToBase64(edited));
            var tampered = new Sim(true);
            Assert.Equal(500, tampered.Amount(tampered.Village, ResourceType.Food));
            Assert.True(tampered.Contexts.gameMetaState.saveGameInfo.Dirty);

            // Saved again with a valid hash, the game keeps its mark.
            GameSaveSystem.Save(tampered.Contexts);
            Assert.True(new Sim(true).Contexts.gameMetaState.saveGameInfo.Dirty);

            // Saves from before the hash have no "!###!" suffix and count as clean.
            var unhashed = edited.Substring(0, edited.LastIndexOf("!###!", StringComparison.Ordinal));
            PlayerPrefs.SetString("save", CompressionUtil.CompressToBase64(unhashed));
            var old = new Sim(true);
            Assert.Equal(500, old.Amount(old.Village, ResourceType.Food));
            Assert.False(old.Contexts.gameMetaState.saveGameInfo.Dirty);

            // Saves with an empty meta state section load all the same.
            var withoutMeta = System.Text.Json.Nodes.JsonNode.Parse(unhashed).AsObject();
            withoutMeta["GameMetaState"] = null;
            PlayerPrefs.SetString("save", CompressionUtil.CompressToBase64(withoutMeta.ToJsonString()));
            var older = new Sim(true);
            Assert.Equal(500, older.Amount(older.Village, ResourceType.Food));
        }
    }
}
