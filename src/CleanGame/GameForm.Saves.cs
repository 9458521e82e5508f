using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Maps;

namespace CleanGame
{
    /// <summary>
    /// Saving and loading the game in memory slots and file slots (&lt;slot&gt;.sav in the user's
    /// application data folder).
    /// </summary>
    public partial class GameForm
    {
        /// <summary>
        /// What a save holds: the loaded maps, which is current and which the overlay, and the
        /// value of every counter by name.
        /// </summary>
        [Serializable]
        private class SavedGame
        {
            public List<MapBase> Maps = new List<MapBase>();
            public MapBase CurrentMap;
            public MapBase OverlayMap;
            public Dictionary<string, int> Counters = new Dictionary<string, int>();
        }

        /// <summary>
        /// The memory slots' saves, kept serialized so each is a copy.
        /// </summary>
        private Dictionary<int, byte[]> m_MemorySlots = new Dictionary<int, byte[]>();

        private static string SavePath(int slot)
        {
            return Path.Combine(Application.UserAppDataPath, slot + ".sav");
        }

        private static PropertyInfo[] CounterProperties
        {
            get { return typeof(Counter).GetProperties(BindingFlags.Public | BindingFlags.Static); }
        }

        /// <summary>
        /// Saves the game. The save screen is left out: a save made on it records as current the
        /// map the screen returns to, so loading it puts the player back there.
        /// </summary>
        public void SaveGame(int slot, bool inMemory)
        {
            SavedGame game = new SavedGame();
            foreach (MapBase map in m_Maps.Values)
            {
                if (!(map is SaveOrLoadGame_Map))
                    game.Maps.Add(map);
            }
            game.CurrentMap = m_CurrentMap is SaveOrLoadGame_Map ? m_CurrentMap.PreviousMap : m_CurrentMap;
            game.OverlayMap = m_OverlayMap;
            foreach (PropertyInfo property in CounterProperties)
                game.Counters[property.Name] = ((Counter)property.GetValue(null)).CurrentValue;
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, game);
                if (inMemory)
                    m_MemorySlots[slot] = stream.ToArray();
                else
                    File.WriteAllBytes(SavePath(slot), stream.ToArray());
            }
        }

        /// <summary>
        /// Puts back the maps, the current map, the overlay and the counters of a save, if the
        /// slot holds one.
        /// </summary>
        public void LoadGame(int slot, bool inMemory)
        {
            if (!SaveExists(slot, inMemory))
                return;
            SavedGame game;
            using (MemoryStream stream = new MemoryStream(inMemory ? m_MemorySlots[slot] : File.ReadAllBytes(SavePath(slot))))
                game = (SavedGame)new BinaryFormatter().Deserialize(stream);
            m_Maps.Clear();
            foreach (MapBase map in game.Maps)
            {
                m_Maps[map.GetType()] = map;
                map.AttachDisplay(m_Display);
                foreach (FieldInfo field in map.GetType().GetFields())
                {
                    LayerBase layer = field.GetValue(map) as LayerBase;
                    if (layer != null)
                    {
                        foreach (SpriteBase sprite in layer.m_Sprites)
                            BuildSpriteStates(sprite.GetType());
                    }
                }
            }
            m_CurrentMap = game.CurrentMap;
            m_OverlayMap = game.OverlayMap;
            // Keys held while loading (the one that chose the load) read as released until they
            // are, so the restored game does not take them for new presses.
            m_KeysHeldSinceLoad = m_KeyState;
            foreach (PropertyInfo property in CounterProperties)
            {
                int value;
                if (game.Counters.TryGetValue(property.Name, out value))
                    ((Counter)property.GetValue(null)).CurrentValue = value;
            }
        }

        public bool SaveExists(int slot, bool inMemory)
        {
            return inMemory ? m_MemorySlots.ContainsKey(slot) : File.Exists(SavePath(slot));
        }

        public void DeleteSave(int slot, bool inMemory)
        {
            if (inMemory)
                m_MemorySlots.Remove(slot);
            else
                File.Delete(SavePath(slot));
        }

        /// <summary>
        /// Builds a sprite class's shared states (its static m_SpriteStates, filled by its static
        /// InitializeStates) if no sprite of it was constructed in this run.
        /// </summary>
        private void BuildSpriteStates(Type spriteType)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            FieldInfo states = spriteType.GetField("m_SpriteStates", flags);
            if (states != null && states.GetValue(null) == null)
                spriteType.GetMethod("InitializeStates", flags).Invoke(null, new object[] { m_Display });
        }
    }
}
